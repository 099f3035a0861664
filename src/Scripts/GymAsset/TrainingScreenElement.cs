/*
 * Shared base for the clickable grid entries on the training screen, extending GridItem with name,
 * portrait, time-cost and glow widgets. Subclasses fill these widgets in their own Init, register
 * a reset callback through SetResetAction, and override SomethingToCollect and GetSortingValue.
 * SetState restyles the widgets for the selected, normal, limited or inactive state, then forces a
 * white glow when SomethingToCollect reports a finished activity, and finally passes the state on
 * to GridItem. The reset callback receives false when an activity repeats and true after a
 * successful early recovery.
 */
using UnityEngine;
using System;

using Assets.Scripts.Helper;

/// <summary>
/// This is the base class for picking lesson, fighters and trainers.
/// Firstly we create a grid of all available choices and make them clickable
/// by settings their value. Each subclass will have one or more target data
/// that we get from the back and a particular behaviour.
/// </summary>
public class TrainingScreenElement : GridItem {

    [SerializeField]
    public GameObject tutorialTween;

    [SerializeField]
    protected UISprite bgOverlay;
    [SerializeField]
    protected UISprite glow;
    [SerializeField]
    protected UILabel nameLabel;
    [SerializeField]
    protected UITexture portrait;
    [SerializeField]
    protected UILabel timeCost;
    [SerializeField]
    private Animator anim;

    public CompabilityTabs tabs;
    protected string myValueName;
    public byte myValueId;
    protected Color originalGlow;
    protected bool selected;

    /// <summary>
    /// Receives this element and a flag that is true after an early recovery and false after a
    /// repeated training; it stays null for subclasses that never call SetResetAction.
    /// </summary>
    protected Action<TrainingScreenElement, bool> ResetElementsCaller;

    private TutorialHighlight highlight;



    /// <summary>
    /// Each element gets its own tabs instance in Awake, so tabs is already non-null by the time a
    /// subclass Init or a comparison uses it.
    /// </summary>
    private void Awake()
    {
        tabs = new CompabilityTabs();
    }
    
    /// <summary>
    /// Only ever switches the Animator on; it never switches it off.
    /// </summary>
    public void InitAnimator(){
        if(!anim.enabled){
            anim.enabled = true;
        }
    }

    protected void SetResetAction(Action<TrainingScreenElement, bool> clickAction){
        ResetElementsCaller = clickAction;
    }

    public string GetValueName(){
        return myValueName;
    }

    public byte GetValueId(){
        return myValueId;
    }

    public bool IsSelected(){
        return selected;
    }

    public virtual int GetSortingValue(){
        return 0;
    }

    /// <summary>
    /// If this item has a set status to view at the moment, returns true if there is a ready
    /// special training.
    /// </summary>
    /// <returns></returns>
    public virtual bool ReadyToCollect(){
        // Looks only on this GameObject; without a StatusUpdateWidgetBase the element never counts
        // as ready to collect.
        if(GetComponent<StatusUpdateWidgetBase>() != null
            && (GetComponent<StatusUpdateWidgetBase>().GetStatus() == StatusUpdateWidgetBase.Status.READYTOCOLLECT)){
            return true;
        }
        return false;
    }

    protected virtual void TrainingRepeated(){
        //reinit the elements
        if(ResetElementsCaller != null){
            ResetElementsCaller((TrainingScreenElement)this, false);
        }
    }

    public override void SetState (State theState)
    {
        // Each call first resets to a common baseline (glow off, first child sprite fully opaque
        // at depth 2, not selected), so styling from a previous state does not carry over.
        glow.enabled = false;
        GetComponentInChildren<UISprite>().alpha = 1f;
        GetComponentInChildren<UISprite>().depth = 2;
        selected = false;
        switch(theState){
            case State.selected: {
                selected = true;
                bgOverlay.enabled = true;
                bgOverlay.color = Color.white;
                nameLabel.color = UIstandardColors.DarkGray();
                if(timeCost != null){
                    timeCost.color = UIstandardColors.DarkGray();
                }
                glow.color = Color.white;
                glow.enabled = true;
                break;
            }
            case State.normal: {
                bgOverlay.enabled = false;
                nameLabel.color = Color.white;
                if(timeCost != null){
                    timeCost.color = UIstandardColors.ReddishGray();
                }
                glow.color = new Color32(130, 193, 223, 255);
                glow.enabled = true;
                break;
            }
            case State.limited: {
                // Limited and inactive entries push the first child sprite back to depth 0, grey
                // it out and blank the time cost.
                bgOverlay.enabled = false;
                nameLabel.color = UIstandardColors.LightGray();
                GetComponentInChildren<UISprite>().color = UIstandardColors.LightGray();
                GetComponentInChildren<UISprite>().depth = 0;
                timeCost.text = string.Empty;
                glow.enabled = false;
                glow.color = new Color32(130, 193, 223, 255);
                break;
            }
            case State.inactive: {
                bgOverlay.enabled = false;
                glow.enabled = false;
                if(timeCost != null){
                    timeCost.text = string.Empty;
                }
                nameLabel.color = UIstandardColors.LightGray();
                GetComponentInChildren<UISprite>().depth = 0;
                GetComponentInChildren<UISprite>().color = Color.gray;
                break;
            }
            default: {
                break;
            }
        }
        // A finished activity overrides the state's glow: for example, an inactive entry whose
        // training is complete still ends up with a white glow and its sprite at depth 2.
        if(SomethingToCollect()){
            glow.enabled = true;
            glow.color = Color.white;
            GetComponentInChildren<UISprite>().depth = 2;
        }
        base.SetState (theState);
    }

    protected void EarlyRecoverCallback(bool success){
        // Only a successful early recovery triggers the reset, and it passes true so the receiver
        // can tell it apart from a repeat.
        if(success && ResetElementsCaller != null){
            ResetElementsCaller((TrainingScreenElement)this, true);
        }
    }

    protected virtual bool SomethingToCollect (){
        return false;
    }

    #region Tutorial

    /// <summary>
    /// The highlight is created on the first activation around bgOverlay and is only toggled
    /// afterwards; deactivating before one exists does nothing.
    /// </summary>
    public void TutorialHighlight(bool _active){
        if(highlight != null){
            if (_active) {
                highlight.gameObject.SetActive(true);
            }
            else {
                highlight.gameObject.SetActive(false);
            }
        } else if(_active) {
            highlight = ScreenElementsHelper.GetWidgetHighlight(bgOverlay, 0, 0);
        }

        if(highlight != null) {
            highlight.GetComponent<UIPanel>().depth = 3;
        }
    }

    #endregion
}
