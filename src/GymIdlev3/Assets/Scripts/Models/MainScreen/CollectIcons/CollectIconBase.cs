/*
 * A world-space icon floating above a bought gym item that offers to collect popularity or a
 * finished training. Init and InitPopularity bind it to an item id, and the Gbi property looks up
 * the item lazily. SetType switches the mode. RefreshIcon shows or hides the icon based on
 * ReasonToShow. Clicks go through ListenToClick to TryCollect, which plays effects and sends a
 * popularity request or completes the training. collectCD blocks repeat taps, and
 * prestigeVisibilityCD stops the icon from reappearing until the server answers. While
 * changingState is true, show and hide do nothing. When a tutorial callback is set, a fixed
 * tutorial reward replaces normal collection.
 */
using UnityEngine;
using Obravel.Common;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;
using Assets.Scripts.Helper;
using Common.Operations.RequestAndResponse;
using UniRx;

public class CollectIconBase : MonoBehaviour, ColliderParent {

    protected const float UpdateStateTime = 5;

    [SerializeField]
    protected UIWidget showNode;
    [SerializeField]
    protected ParticleSystem fountain;
    [SerializeField]
    protected ParticleSystem smokeParts;
    [SerializeField]
    protected UILabel howMuch;
    [SerializeField]
    protected UISprite icon;
    [SerializeField]
    protected BoxCollider myCollider;
    [SerializeField]
    protected Animator streakFlash;
    [SerializeField]
    protected Animator iconAnimator;
    [SerializeField]
    GameObject trainingFX;
    [SerializeField]
    GameObject responseFX;
    /// <summary>
    /// Cached item; may be null until the Gbi property finds it.
    /// </summary>
    GymBoughtItem gbi;
    long bougthItemID;
    public CollectType myType;
    public System.Action collectTraining;
    /// <summary>
    /// While true, ShowObject and HideObject leave the icon as it is.
    /// </summary>
    protected bool changingState;
    bool hiddenByUI;
    /// <summary>
    /// Popularity must be strictly above this value for the icon to show.
    /// </summary>
    int collectTreshold;
    public bool justPlaced;
    protected bool collectCD;
    /// <summary>
    /// Set on a popularity collect and cleared when the generate request answers or fails. While
    /// set, UpdatePopularityState only re-shows the icon when forced.
    /// </summary>
    protected bool prestigeVisibilityCD;
    float updateTimer;
    /// <summary>
    /// When not null, TryCollect runs the tutorial path instead of the normal one.
    /// </summary>
    System.Action tutorialCollect;
    TutorialHighlight iconHighlight;

    bool firstUpdate = true;

    GymBoughtItem Gbi {
        // If the gym is not loaded, this returns null without logging. A missing id is logged and
        // looked up again on the next access.
        get {
            if (gbi == null && Singleton<GymManager>.Instance.Gym != null) {
                if (Singleton<GymManager>.Instance.Gym.Items.ContainsKey(bougthItemID)) {
                    gbi = Singleton<GymManager>.Instance.Gym.Items[bougthItemID];
                }
                else {
                    Obravel.Logger.Log.e("[CollectionIconBase] Can't find item with id - " + bougthItemID);
                    gbi = null;
                }
            }
            return gbi;
        }
    }

    //-----------------------------------------------------------------------------
    #region PublicMethods
    public void ChangingState(bool _changing) {
        changingState = _changing;
        // Switching the flag off refreshes the icon, so it catches up with any show or hide that
        // was skipped during the change.
        if (!changingState)
        {
            RefreshIcon();
        }
    }

    /// <summary>
    /// The item is bound before RefreshIcon so that ReasonToShow can see it, and before the
    /// placement and tween setup that read its model.
    /// </summary>
    public void Init(long _gbi, int _treshold, bool _justPlaced = false)
    {
        justPlaced = _justPlaced;
        collectTreshold = _treshold;
        SetGymItem(_gbi);

        RefreshIcon();
        
        MoveToMyItem();
        SetTweenPosition();
        if (showNode.GetComponent<ScaleToCamera>() != null)
        {
            showNode.GetComponent<ScaleToCamera>().theCamera = Singleton<GymDesignManager>.Instance.CameraManager.worldUIcam;
        }
    }
     void SetGymItem(long boughtItemID)
    {
        bougthItemID = boughtItemID;
        // Unlike the Gbi property, this looks up the item directly, so the gym must already be
        // loaded.
        gbi = Singleton<GymManager>.Instance.Gym.GetBoughtItem(boughtItemID);
    }

    public void MoveToMyItem()
    {
        transform.localScale = new Vector3(1, 1, 1);
        if (Gbi != null && Gbi.GymSceneItem != null)
        {
            transform.position = Gbi.GymSceneItem.modelParent.transform.position;
        }
    }

    public void InitPopularity(long boughtItemID)
    {
        SetGymItem(boughtItemID);
        SetType(CollectType.POPULARITY);
    }

    public bool Touchable { get; set; }

    public CollectType Icontype { get { return myType; } }

    public virtual void SetType(CollectType _type) {
        // Setting the current type again is a no-op, so effects and timers are not restarted.
        if(myType == _type) {
            return;
        }
        myType = _type;
        updateTimer = UpdateStateTime;
        // Gives each icon a slightly different bob duration.
        GetComponentInChildren<TweenPosition>().duration = Random.Range(0.77f, 0.83f);

        if (trainingFX != null)
        {
            trainingFX.SetActive(false);
        }
        // NONE and TRAINING both hide the icon. POPULARITY forces a refresh through
        // UpdatePopularityState, whose own SetType call returns early because the type is already
        // set.
        switch (_type) {
            case CollectType.NONE:
                HideObject();
                break;
            case CollectType.POPULARITY:
                icon.spriteName = "Popularity_Icon_Outline";
                icon.height = icon.width = 580;
                UpdatePopularityState(false, true);
                break;
            case CollectType.TRAINING:
                HideObject();
                break;
            case CollectType.TRAINING_FINISHED:
                RefreshIcon();
                icon.spriteName = "CollectTraining_Icon_Outline";
                trainingFX.SetActive(true);
                iconAnimator.SetInteger("iconState", 3);
                break;
        }
    }
    #endregion

    //-----------------------------------------------------------------------------
    #region PrivateMethods
    protected void HideObject() {
        // Uses the gbi field, so the bob tween is only stopped once the item is bound.
        if(!changingState) {
            this.icon.enabled = false;
            myCollider.enabled = false;
            if (gbi != null) {
                myCollider.GetComponent<TweenPosition>().enabled = false;
            }
        }
    }

    protected virtual void ShowObject() {
        if(!changingState) {
            // Clearing the "+N" label first keeps an old amount from showing when the icon
            // reappears.
            ResetLabel();
            icon.enabled = true;
            if (gbi != null) {
                iconAnimator.SetInteger("iconState", 1);
            }
            myCollider.GetComponent<TweenPosition>().enabled = true;
            myCollider.enabled = true;
        }
    }

    void SetTweenPosition() {
        float itemHeight = 0;
        if (Gbi != null && Gbi.GymSceneItem != null && Gbi.GymSceneItem.modelObject.GetComponent<MeshFilter>())
        {
            Bounds bounds = Gbi.GymSceneItem.modelObject.GetComponent<MeshFilter>().mesh.bounds;
            itemHeight = bounds.size.y;
        }

        // The bob range depends on the model's mesh height. For a height of 1.5, the tween runs
        // from y = 1100 to 1300. Without a mesh it runs from 800 to 1000.
        float height = itemHeight * 200 + 800;
        float offset = 200;
        
        myCollider.GetComponent<TweenPosition>().from = new Vector3(0, height, 0);
        myCollider.GetComponent<TweenPosition>().to = new Vector3(0, height + offset, 0);
    }

    public void ListenToClick() {
        // Clicks are ignored while the UI hides the node or the connection-lost popup is shown.
        if (!hiddenByUI && !Singleton<PopupSystem>.Instance.ConnectionLostShown)
        {
            TryCollect();
        }
    }

    public virtual void TryCollect() { 
        // The tutorial path always grants a fixed 10 popularity without a server request.
        // InverseLerp gives 110/1100 = 0.1, so 6 particles. The callback is cleared after use, so
        // it runs only once.
        if (tutorialCollect != null) {
            HideObject();
            PopFX();
            Obravel.Logger.Log.i("[CollectIconBase] Collecting popularity...");
            int collectedPop = 10;
            Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.POPULARITY);
            fountain.Emit((int)(60 * Mathf.InverseLerp(-100, 1000, collectedPop)));
            var screen = Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen;
            if (screen != null)
                screen.CurrencyCollectFX(CollectType.POPULARITY);
            howMuch.text = "+" + collectedPop;
            AnimateLabel();
            tutorialCollect();
            tutorialCollect = null;
            if (iconHighlight != null) {
                Destroy(iconHighlight.gameObject);
            }
        }
        else {
            if (!changingState && !collectCD) {
                switch (myType) {
                    case CollectType.POPULARITY:
                        // collectCD clears after one second. prestigeVisibilityCD stays set until
                        // the generate request calls back.
                        collectCD = true;
                        prestigeVisibilityCD = true;
                        Invoke("BreakCD", 1f);
                        // Effects play only when there is popularity, but the update request is
                        // sent either way.
                        if (Gbi.Popularity > 0) {
                            PopFX();

                            PopularityRequest(Gbi.Popularity);
                        }
                        Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.POPULARITY);
                        Obravel.Logger.Log.i("[CollectIconBase] Collecting popularity...");
                        SendPopularityUpdateRequest();
                        break;
                    case CollectType.TRAINING_FINISHED:
                        // collectCD is cleared only by TrainingCollectedCallback, not by a timer.
                        collectCD = true;
                        PopFX();
                        trainingFX.SetActive(false);
                        responseFX.SetActive(true);
                        Obravel.Logger.Log.i("[CollectIconBase] Collecting training...");
                        TrainingHelper.TimingModel training = Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.ITEM, Gbi.BoughtID);
                        // A default TimingModel means no training was found for this item, so no
                        // completion dialog opens.
                        if (!training.Equals(default(TrainingHelper.TimingModel))) {
                            Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.TRAINING);
                            TrainingCollectingFunctions.ShowCompletedTraining(training, TrainingCollectedCallback);
                        }
                        break;
                    default:

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Plays only the visuals and logging for an amount; it sends nothing. For 500, InverseLerp
    /// gives 600/1100, so 32 particles. The label animates 0.1 seconds later.
    /// </summary>
    void PopularityRequest(int collectedPop) {
        Obravel.Logger.Log.w(System.DateTime.UtcNow + ": Response");
        Obravel.Logger.Log.i("[CollectIconBase] GymItemGenerateRequest Collected popularity: " + collectedPop);
        fountain.Emit((int)(60 * Mathf.InverseLerp(-100, 1000, collectedPop)));
        howMuch.text = "+" + collectedPop;

        Invoke("AnimateLabel", 0.1f);
    }

    protected void BreakCD() {
        collectCD = false;
    }

    void TrainingCollectedCallback(bool success) {
        collectCD = false;
        responseFX.SetActive(false);

        // After a successful collect the icon returns to popularity mode. After a failure the
        // training effect comes back so the player can tap again.
        if (success)
        {
            SetType(CollectType.POPULARITY);
            RefreshIcon();

        }
        else {
            trainingFX.SetActive(true);
        }
    }

    protected void PopFX() {
        streakFlash.gameObject.SetActive(true);
        streakFlash.enabled = true;
        streakFlash.SetTrigger("flash");
        // Stops the bob tween and sets animator state 2; ShowObject later restores the tween and
        // state 1.
        myCollider.GetComponent<TweenPosition>().enabled = false;
        iconAnimator.SetInteger("iconState", 2);

        smokeParts.Emit(60);
    }

    protected void AnimateLabel() {
        howMuch.GetComponent<TweenPosition>().enabled = true;
        howMuch.GetComponent<TweenAlpha>().enabled = true;
        howMuch.GetComponent<TweenPosition>().PlayForward();
        howMuch.GetComponent<TweenAlpha>().PlayForward();
    }

    protected void ResetLabel() {
        // Rewinds both tweens and sets alpha to 0, so the next AnimateLabel starts from the
        // beginning.
        howMuch.GetComponent<TweenPosition>().ResetToBeginning();
        howMuch.GetComponent<TweenAlpha>().ResetToBeginning();
        howMuch.GetComponent<TweenPosition>().enabled = false;
        howMuch.GetComponent<TweenAlpha>().enabled = false;
        howMuch.alpha = 0;
    }

    void DisableStreakFlashAnimator() {
        streakFlash.enabled = false;
    }


    public void UpdatePopularityState(bool nce, bool forceNow) {
        // Acts only in NONE or POPULARITY mode, so a training state is never overridden here.
        if(myType == CollectType.NONE || myType == CollectType.POPULARITY)
        {
            firstUpdate = false;
            // When nce is true, the icon goes to NONE and hides. Otherwise it shows only when the
            // item has popularity and there is no visibility cooldown, unless forceNow is set.
            // With zero popularity, nothing changes.
            if (nce) {
                SetType(CollectType.NONE);
                RefreshIcon();
            }
            else if (Gbi != null && Gbi.Popularity > 0)
            {
                if(forceNow || !prestigeVisibilityCD){
                    SetType(CollectType.POPULARITY);
                    RefreshIcon();
                }
            }
        }
    }

    public void ShowNode(bool state) {
        // The collider is enabled only when the node is visible and there is a reason to show.
        // hiddenByUI also blocks clicks in ListenToClick.
        myCollider.enabled = state && ReasonToShow();
        hiddenByUI = !state;
        showNode.alpha = state ? 1 : 0;
    }

    public virtual bool ReasonToShow() {
        bool a = false;
        if(gbi == null) {
            return false;
        }
        switch (myType) {
            case CollectType.POPULARITY:
                // A just-placed item never shows popularity. Each call in this state schedules
                // DisableJustPlaced two seconds later.
                if (!justPlaced)
                {
                    // With a threshold of 50, a popularity of 50 stays hidden and 51 shows.
                    a = Gbi.Popularity > collectTreshold;
                }
                else {
                    Invoke("DisableJustPlaced", 2f);
                }
                
                break;
            case CollectType.TRAINING_FINISHED:
                // A training shows when there is no cooldown, the item is in use and its remaining
                // time is zero or less. Any other type returns false.
                a = !collectCD && Gbi.InUse && Singleton<TrainingHelper>.Instance.GetTimeToItemFinish(Gbi.BoughtID) <= 0;
                break;
        }
        return a;
    }

    void DisableJustPlaced() {
        justPlaced = false;
    }

    protected virtual void RefreshIcon() {
        if(ReasonToShow()) {
            ShowObject();
        }
        else {
            HideObject();
        }
    }

    void SendPopularityUpdateRequest() {
        CustomNetwork.Operations.GymItemGenerateOp.SendRequest(
            (GymItemGenerateResponse response) => {
                // On success the visibility cooldown clears and the icon refreshes. On error the
                // cooldown clears without a refresh.
                prestigeVisibilityCD = false;
                RefreshIcon();
            },
            new GymItemGenerateRequest(Gbi.BoughtID),
            (short errorCode) => {
                OperationErrorHandler.OnlyWriteLogs(errorCode);
                prestigeVisibilityCD = false;
            });
    }
    #endregion

    //-----------------------------------------------------------------------------
    #region Tutorial
    public void TutorialActivate(GymItem theItem, System.Action tutorialDoneCallback) {
        // A non-null callback switches TryCollect to its tutorial path.
        tutorialCollect = tutorialDoneCallback;
        transform.localScale = new Vector3(1, 1, 1);
        // The icon is placed at the given tutorial item, not at the bound bought item.
        transform.position = theItem.modelParent.transform.position;
        SetType(CollectType.POPULARITY);
        iconHighlight = ScreenElementsHelper.GetWidgetHighlight(icon, 5, 5);
        Util.ResetTransform(iconHighlight.transform);
        // The highlight is put on the WorldUI layer, enlarged tenfold, and passed 1/10 to
        // ChangeWidgetSizes.
        iconHighlight.gameObject.layer = LayerMask.NameToLayer("WorldUI");
        float scaleFactor = 10;
        iconHighlight.transform.localScale *= scaleFactor;
        iconHighlight.ChangeWidgetSizes(1f / scaleFactor);
    }
    #endregion
}
