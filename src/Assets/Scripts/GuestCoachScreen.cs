/*
 * Lists guest coaches for one fighter in a grid, highlights those the GuestCoachManager reports as
 * active and shows the active coach's name and skill bonus. While the manager reports a positive
 * cooldown for the fighter, a curtain covers the grid and a label counts down. A repeating
 * TickCheck, run once per second, updates that label, and when the cooldown reaches zero it hides
 * the curtain and cancels itself. Hiring asks for confirmation, sends HireGuestCoachOp, and
 * afterwards redraws the highlights and restarts the countdown.
 */
using Common.Models.StorageModels.GridStorageItems;
using System;
using UnityEngine;
using Obravel.Logger;
using Obravel.Storage;

public class GuestCoachScreen : GridScreen
{
    private GuestCoachGRSI selectedGuestCoach = null;

    [SerializeField]
    private UIPanel cdCurtain = null;

    [SerializeField]
    private UILabel cdLeftLabel;

    [SerializeField]
    private UILabel activeName;

    [SerializeField]
    private UILabel activeEffect;

    private long fighterId;

    public override void Init()
    {
        FillData();

        base.Init();
    }

    /// <summary>
    /// Any earlier ticker is cancelled before a new one starts, so switching fighters leaves one
    /// ticker running. The highlights are then redrawn.
    /// </summary>
    public void SetFighterId(long fighterId)
    {
        this.fighterId = fighterId;
        CancelInvoke("TickCheck");
        InvokeRepeating("TickCheck", 0f, 1f);
        SelectGuestCoach((GuestCoachGRSI)null);
    }

    /// <summary>
    /// Runs before base.Init. The curtain and ticker start only for a positive cooldown, while the
    /// label is always written.
    /// </summary>
    void FillData()
    {
        if (Cooldown() > 0)
        {
            SelectGuestCoach(AccountState.User.GetActiveGuestCoach());
            cdCurtain.gameObject.SetActive(true);
            InvokeRepeating("TickCheck", 0f, 1f);
            SelectGuestCoach((GuestCoachGRSI)null);
        }

        cdLeftLabel.text = Util.IntToTimeString(Cooldown());
    }

    private void TickCheck()
    {
        if (Cooldown() > 0)
        {
            cdCurtain.gameObject.SetActive(true);
            cdLeftLabel.text = Util.IntToTimeString(Cooldown());
        }
        else
        {
            cdCurtain.gameObject.SetActive(false);
            CancelInvoke("TickCheck");
        }
    }

    int Cooldown()
    {
        return Singleton<GuestCoachManager>.Instance.GetCoolDownForFighterGuestCoach(fighterId);
    }

    /// <summary>
    /// Looks the coach up by id in storage and passes it to the overload below.
    /// </summary>
    void SelectGuestCoach(byte activeGuestCoach)
    {
        SelectGuestCoach(Obravel.Storage.Storage.GetGrid<global::Common.Models.StorageModels.GridStorageItems.GuestCoachGSI>().Get(activeGuestCoach));
    }

    /// <summary>
    /// Each grid child is marked selected if its id appears in the manager's active list. The
    /// labels show the last active match, for example "&lt;skill&gt; increased by 10%".
    /// </summary>
    void SelectGuestCoach(GuestCoachGRSI activeGuestCoach)
    {
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            GuestCoachElement g = Grid.transform.GetChild(i).gameObject.GetComponent<GuestCoachElement>();
            if (Singleton<GuestCoachManager>.Instance.ActiveGuestCoachList.Find(p => p.guestCoachId == g.guestCoachId) != null)
            {
                g.Select();
                activeName.text = g.guestCoach.FirstName + " " + g.guestCoach.LastName;
                activeEffect.text = Obravel.Storage.Storage.GetGrid<global::Common.Models.StorageModels.GridStorageItems.SkillGSI>().Get(g.guestCoach.Skill).Name +
                    " increased by " + g.guestCoach.Efficiency + "%";
            }
            else
            {
                g.Unselect();
            }
        }
    }

    /// <summary>
    /// Already active coaches are ignored. Confirming shows a loading animation. Success hides it,
    /// redraws the highlights and starts the ticker. An error shows a popup and then redraws, and
    /// cancelling also redraws.
    /// </summary>
    public void ActivateGuestCoach(byte guestCoachId)
    {
        if (Singleton<GuestCoachManager>.Instance.ActiveGuestCoachList.Find(p => p.guestCoachId == guestCoachId) != null)
        {
            return;
        }
        selectedGuestCoach = Obravel.Storage.Storage.GetGrid<global::Common.Models.StorageModels.GridStorageItems.GuestCoachGSI>().Get(guestCoachId);
        SelectGuestCoach(selectedGuestCoach);

        Singleton<PopupSystem>.Instance.ShowConfirmationPopup(
            string.Format("Hire {0} as Guest Coach?",
            (selectedGuestCoach.Title.ToLower() + " " + selectedGuestCoach.FirstName + " " + selectedGuestCoach.LastName)),
            () =>
            {
                Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
                global::CustomNetwork.Operations.HireGuestCoachOp.SendRequest(
                    delegate (global::Common.Operations.RequestAndResponse.HireGuestCoachResponse response)
                    {
                        Singleton<PopupSystem>.Instance.HideLoadingAnimation();
                        SelectGuestCoach(selectedGuestCoach);
                        InvokeRepeating("TickCheck", 0f, 1f);
                    },
                    new global::Common.Operations.RequestAndResponse.HireGuestCoachRequest((byte)guestCoachId, fighterId),
                    (short errorCode) =>
                    {
                        OperationErrorHandler.SimpleMessageShowPopup(errorCode, () =>
                        {
                            SelectGuestCoach((GuestCoachGRSI)null);
                        }, 0f);
                    },
                    null);
            },
            () =>
            {
                SelectGuestCoach((GuestCoachGRSI)null);
            }, false, false);
    }

    public override void RefreshScreen()
    {
        NavigationPanelHelper.ChangeCrossPanelTitle("Guest coach");
        base.RefreshScreen();
    }
}
