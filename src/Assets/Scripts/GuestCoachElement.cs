using Common.Models.StorageModels.GridStorageItems;
using UnityEngine;
using Obravel.Storage;

// One guest coach in the GuestCoachScreen grid; a click asks the screen to hire him.
public class GuestCoachElement : MonoBehaviour
{
    public byte guestCoachId;

    [SerializeField]
    private GameObject selectedMark;

    public GuestCoachGRSI guestCoach
    {
        get { return Storage.GetGrid<GuestCoachGSI>().Get(guestCoachId); }
    }

    public void Select()
    {
        selectedMark.SetActive(true);
    }

    public void Unselect()
    {
        selectedMark.SetActive(false);
    }

    void OnClick()
    {
        GetComponentInParent<GuestCoachScreen>().ActivateGuestCoach(guestCoachId);
    }
}
