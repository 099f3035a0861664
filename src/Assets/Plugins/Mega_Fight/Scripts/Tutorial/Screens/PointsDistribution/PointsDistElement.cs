/*
 * The row keeps no count of its own. Plus and minus only pass this row and +1 or -1 to the owner's
 * callback from Init, and the shown number changes only through UpdatePoints. At most one tutorial
 * frame is kept over the plus button, in plusHighlight.
 */
using System;
using UnityEngine;

// A skill row of the points distribution: name, points and plus/minus buttons.
public class PointsDistElement : MonoBehaviour
{
    [SerializeField]
    private UILabel skillNameLabel;
    [SerializeField]
    private UILabel pointsLabel;
    [SerializeField]
    private GameObject highlight;
    [SerializeField]
    private GameObject plusButton;

    private byte skillId;
    private Action<PointsDistElement, int> pressedAction;
    private TutorialHighlight plusHighlight;

    public void Init(byte skillId, int points, bool isAttribute, Action<PointsDistElement, int> pressedAction)
    {
        this.skillId = skillId;
        this.pressedAction = pressedAction;
        // The name is the ShortName of the skill grid row whose key is skillId.
        skillNameLabel.text = Obravel.Storage.Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.SkillGSI>().Get(skillId).ShortName;
        UpdatePoints(points);
        SetHighlight(false);
    }

    public byte GetSkill()
    {
        return skillId;
    }

    public void UpdatePoints(int points)
    {
        pointsLabel.text = points.ToString();
    }

    public void SetHighlight(bool active)
    {
        highlight.SetActive(active);
    }

    // Plus button handler
    public void OnPlus()
    {
        // Before Init sets a callback, presses do nothing.
        if (pressedAction != null)
            pressedAction(this, 1);
    }

    // Minus button handler
    public void OnMinus()
    {
        if (pressedAction != null)
            pressedAction(this, -1);
    }

    // Flashes a highlight over the plus button
    public void TutorialHighlight()
    {
        // Removing any old frame first keeps at most one frame.
        DeleteHighlight();
        plusHighlight = ScreenElementsHelper.GetWidgetHighlight(plusButton.GetComponent<UIWidget>());
    }

    public void DeleteHighlight()
    {
        if (plusHighlight != null)
        {
            Destroy(plusHighlight.gameObject);
            // Cleared so that later calls skip the destroy.
            plusHighlight = null;
        }
    }
}
