/*
 * Panel for one tactic discipline: a title and description from the TacticDisciplineGSI row for
 * its id, plus a fighter texture. Init must run first, because ResetDisciplineTexts looks the row
 * up by the stored id. UpdateLables lets callers show other text until the next reset.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

public class TacticsDiscipline : MonoBehaviour
{
    public UIGrid disciplineGrid;
    public OutcomeSliderGrid outcomeSliderGrid;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel descriptionLabel;
    [SerializeField]
    private UITexture fighterTexture;

    private byte disciplineId;

    public void Init(byte _disciplineId)
    {
        disciplineId = _disciplineId;
        ResetDisciplineTexts();
        ToggleText(false);
    }

    public void ResetDisciplineTexts()
    {
        TacticDisciplineGRSI discipline = Storage.GetGrid<TacticDisciplineGSI>().Get(disciplineId);
        // An id with no row leaves the labels showing their earlier text.
        if (discipline != null)
        {
            UpdateLables(discipline.Name, discipline.Description);
        }
    }

    public void UpdateLables(string title, string description)
    {
        titleLabel.text = title;
        descriptionLabel.text = description;
    }

    // shows the description text in place of the outcome sliders
    public void ToggleText(bool showText)
    {
        descriptionLabel.gameObject.SetActive(showText);
    }

    public void SetFighterTexture(Texture fighterRT)
    {
        fighterTexture.mainTexture = fighterRT;
    }
}
