/*
 * Runs a popup that unlocks one talent. Init loads the fighter's extra data and, on success, looks
 * up the talent in the given slot. It then fills the title and description from the talent grid
 * and sets up the badge as activated but locked. The badge calls LockClicked and TweenText.
 * AnimationDone marks the popup unlocked when the title tween finishes.
 */
using Common.Operations.DataTransferObjects;
using System;
using Obravel.Storage;
using UnityEngine;

public class TalentUnlocker : MonoBehaviour, AnimationListener {
    public UILabel title;
    public UILabel desc;

    public Popup_Talent tb;

    private System.Action callback;

    [SerializeField]
    private UILabel lockText;

    bool unlocked = false;
    public void Init(Assets.Scripts.User.FighterInfo fighter, int number, System.Action _callback) {
        Singleton<GymManager>.Instance.Gym.LoadSingleAdditionalDTO(fighter,
            delegate {
                // The callback is stored only on success, so after a load error Close never calls
                // it.
                callback = _callback;
                short id = fighter.Talents.Find(o => o.TalentSlot == (byte)number).TalentId;
                var gsi = Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.TalentGSI>().Get(id);

                title.text = gsi.Name;
                desc.text = gsi.Description;

                tb.Setup(id, true, true, gsi.TypeId);
            },
            delegate (short code) {
                OperationErrorHandler.SimpleMessageShowPopup(code, null);
            }
        );
    }
    public void LockClicked() {
        lockText.enabled = false;
    }

    public void AnimationDone() {
        unlocked = true;
    }

    public void TweenText() {
        title.GetComponent<UITweener>().Toggle();
        EventDelegate.Add(title.GetComponent<UITweener>().onFinished, AnimationDone);
    }

    public void Close() {
        // Before the title tween finishes, Close only skips ahead. A later call fires the callback
        // and destroys the popup.
        if(!unlocked) {
            title.GetComponent<UITweener>().duration = 0;
            title.GetComponent<UITweener>().delay = 0;
            tb.FastForward();
        } else {
            if(callback != null) {
                callback();
            }
            Destroy(gameObject);
        }
    }

    public void AnimationFinished(string _name) {

    }
}
