/*
 * Drives the action bar that pops up when a bought gym item is tapped in the 3D gym. It tracks one
 * selected item by its bought ID, marks it with a blinker and a floating info widget, and slides
 * the bar in or out with a TweenPosition. Display selects or toggles an item, HighlightItem lays
 * out the train, collect and blocked-entrance sections, and LowLightItem undoes the selection. The
 * onCD flag, cleared by the 0.2 second SelectCD coroutine, makes repeated taps have no effect, and
 * isUp records whether the bar is shown. Info and Train open other screens and hide the gym,
 * Collect asks the item's collector to collect, and during a tutorial all three instead invoke
 * callbacks set by OnActivateTutorial.
 */
using Assets.Scripts.Helper;
using I2.Loc;
using System;
using System.Collections;
using UnityEngine;

public class EquipmentInterface : MonoBehaviour
{
    [SerializeField]
    private ItemInfoWidget infoPrefab;
    [SerializeField]
    private UISprite collectButton;
    [SerializeField]
    private UISprite trainButton;
    [SerializeField]
    private UISprite infoButton;
    [SerializeField]
    private UISprite collectIcon;
    [SerializeField]
    private UIGrid grid;

    public ItemInfoWidget activeInfoWidget;
    /// <summary>
    /// ID of the selected bought item, or null when nothing is selected; myItem resolves it against
    /// the gym on every read.
    /// </summary>
    private long? GymBoughtItemID;

    [SerializeField]
    private UILabel finishFasterLabel;
    [SerializeField]
    private UISprite finishFasterCashIcon;

    //NCE stuff
    [SerializeField]
    private GameObject nceSection;
    [SerializeField]
    private UISprite nceBG;
    [SerializeField]
    private UILabel nceLabel;
    [SerializeField]
    private UISprite nceChain;
    [SerializeField]
    private UIGrid nceGrid;

    /// <summary>
    /// Tap cooldown: while true, Display does nothing and HideInterface does nothing; SelectCD
    /// clears it after 0.2 seconds.
    /// </summary>
    public bool onCD = false;
    /// <summary>
    /// True while the bar has been tweened forward; it stops the slide-in from playing twice and
    /// the slide-out from playing when the bar is already down.
    /// </summary>
    private bool isUp = false;

    /// <summary>
    /// Null when no ID is set, otherwise whatever the gym returns for that ID.
    /// </summary>
    private GymBoughtItem myItem
    {
        get
        {
            if (GymBoughtItemID.HasValue)
            {
                return Singleton<GymManager>.Instance.Gym.GetBoughtItem(GymBoughtItemID.Value);
            }
            else
            {
                return null;
            }
        }
    }

    private GameObject collectButtonGO;
    private GameObject trainButtonGO;
    /// <summary>
    /// Widths captured at Start so HighlightItem can reset the blocked-entrance section before
    /// shrinking it for hidden buttons; they must be read before any resizing.
    /// </summary>
    private int collectButtonStartWidth;
    private int trainButtonStartWidth;
    private int nceBGStartWidth;

    private int nceLabelStartWidth;


    private void Start()
    {
        // Buttons are shown and hidden through these parent objects, which HighlightItem and
        // RefreshCollectButton toggle.
        collectButtonGO = collectButton.parent.gameObject;
        trainButtonGO = trainButton.parent.gameObject;

        SetStartWidth();
    }

    private void SetStartWidth()
    {
        collectButtonStartWidth = collectButton.width;
        trainButtonStartWidth = trainButton.width;
        nceBGStartWidth = nceBG.width;
        nceLabelStartWidth = nceLabel.width;
    }

    /// <summary>
    /// Selects the bought item with ID _i. Tapping a different item while one is selected moves the
    /// highlight, tapping the same item hides the bar, and with no current selection the item is
    /// highlighted and the bar slides in if it is not already up. RefreshTrainButton is subscribed
    /// to training updates here and unsubscribed in CloseScreen.
    /// </summary>
    public void Display(long _i)
    {
        Singleton<TrainingHelper>.Instance.TrainingUpdated += RefreshTrainButton;

        if (!onCD)
        {
            if (myItem != null && myItem.GymSceneItem != null)
            {
                if (myItem.BoughtID != _i)
                {
                    // LowLightItem clears GymBoughtItemID, so the new ID is assigned only after it
                    // runs.
                    LowLightItem();

                    GymBoughtItemID = _i;

                    HighlightItem();
                }
                else
                {
                    // The same item tapped again acts as a toggle and hides the bar.
                    HideInterface();
                }
            }
            else
            {
                GymBoughtItemID = _i;
                HighlightItem();
                if (!isUp)
                {
                    PlayForward();
                    isUp = true;
                }
            }


            //NCE stuff
            if (myItem != null && myItem.GymSceneItem != null)
            {
                // The blocked-entrance section is shown only when the selected scene item reports
                // that it is blocked.
                nceSection.SetActive(myItem.GymSceneItem.IsBlocked());
            }
            SetCorrectIcon();
            ToggleFinishTrainLabel();

            // Unity cannot start a coroutine on an inactive object, so the cooldown is armed only
            // when this object is active in the hierarchy.
            if (gameObject.activeInHierarchy)
            {
                onCD = true;
                StartCoroutine(SelectCD());
            }

        }

    }

    private void PlayForward()
    {
        this.GetComponentInChildren<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// Chooses the collect icon sprite and its fixed size from the collector's type. TRAINING and
    /// TRAINING_FINISHED share one sprite, and any other type leaves the icon unchanged.
    /// </summary>
    private void SetCorrectIcon()
    {
        if (myItem != null && myItem.GymSceneItem != null)
        {
            if (myItem.GymSceneItem.myCollector != null)
            {
                switch (myItem.GymSceneItem.myCollector.Icontype)
                {
                    case CollectType.GOLD:
                        collectIcon.spriteName = "Gold_Icon_Outline";
                        collectIcon.width = 98;
                        collectIcon.height = 68;
                        break;
                    case CollectType.POPULARITY:
                        collectIcon.spriteName = "Popularity_Icon_Outline";
                        collectIcon.width = 90;
                        collectIcon.height = 90;
                        break;
                    case CollectType.TRAINING:
                        collectIcon.spriteName = "CollectTraining_Icon_Outline";
                        collectIcon.width = 90;
                        collectIcon.height = 90;
                        break;

                    case CollectType.TRAINING_FINISHED:
                        collectIcon.spriteName = "CollectTraining_Icon_Outline";
                        collectIcon.width = 90;
                        collectIcon.height = 90;
                        break;

                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Shows the collect button only when the item is not in use and has popularity above zero:
    /// Popularity 3 with InUse false shows it, and Popularity 0 hides it. The grid is then
    /// repositioned so the remaining buttons close up. Collect also calls this by name through
    /// Invoke.
    /// </summary>
    public void RefreshCollectButton()
    {
        if (myItem == null)
        {
            return;
        }
        else
        {
            if (!myItem.InUse && myItem.Popularity > 0)
            {
                collectButtonGO.SetActive(true);
            }
            else
            {
                collectButtonGO.SetActive(false);
            }
            if (grid != null)
            {
                grid.Reposition();
            }
            ToggleFinishTrainLabel();
        }
    }

    public void RefreshTrainButton()
    {
        ToggleFinishTrainLabel();
    }

    /// <summary>
    /// The train button reads "finish" with a cash icon while the collector type is TRAINING, and
    /// "train" without the icon for any other type. isAlive skips the update once OnDestroy has
    /// run, because RefreshTrainButton can still be reached through the training event.
    /// </summary>
    private void ToggleFinishTrainLabel()
    {
        if (isAlive)
            if (myItem != null && myItem.GymSceneItem != null)
            {
            if (myItem.GymSceneItem.myCollector != null)
            {
                if (myItem.GymSceneItem.myCollector.Icontype == CollectType.TRAINING)
                {
                    finishFasterLabel.text = ScriptLocalization.Game_Common.finish;
                    finishFasterCashIcon.enabled = true;
                }
                else
                {
                    finishFasterLabel.text = ScriptLocalization.Game_Training.train;
                    finishFasterCashIcon.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Expects GymBoughtItemID to name an item that has a scene object, because myItem and its
    /// GymSceneItem are used without null checks.
    /// </summary>
    private void HighlightItem()
    {
        // The train button is hidden when the item allows no training types.
        if (myItem.AllowedTrainingTypes.Count < 1)
        {
            trainButtonGO.SetActive(false);
        }
        else
        {
            trainButtonGO.SetActive(true);
        }

        // GetOrAddComponent keeps a repeated highlight from adding a second blinker; LowLightItem
        // destroys it.
        myItem.GymSceneItem.GetOrAddComponent<SelectionBlinker>();

        if (activeInfoWidget == null)
        {
            // An existing info widget is reused, otherwise one is created from the prefab. Either
            // way it is reparented under the world UI root and placed on the item's model.
            activeInfoWidget = NGUITools.AddChild(null, infoPrefab.gameObject).GetComponent<ItemInfoWidget>();
        }

        activeInfoWidget.transform.parent = Singleton<GymDesignManager>.Instance.worldUIroot.transform;
        Util.CopyTransform(activeInfoWidget.transform, myItem.GymSceneItem.modelParent.transform);
        activeInfoWidget.Init(myItem.DisplayName, string.Format(ScriptLocalization.Game_Item.tier, myItem.Tier));

        // Both buttons must be refreshed before the width calculation below, which reads whether
        // they are active.
        RefreshCollectButton();
        RefreshTrainButton();

        // Widths are reset to their start values so the shrinking below does not add up across
        // selections.
        nceBG.width = nceBGStartWidth;
        nceLabel.width = nceLabelStartWidth;
        nceLabel.text = ScriptLocalization.Screens_Popup.itemBlockedEntrance;

        // Each hidden button shrinks the background by its start width and the label by that width
        // plus 30. Example: with background 600 and collect 150, hiding collect gives a background
        // of 450 and shrinks the label by 180.
        if (!collectButtonGO.activeInHierarchy)
        {
            nceBG.width -= collectButtonStartWidth;
            nceLabel.width -= (collectButtonStartWidth + 30);
        }

        if (!trainButtonGO.activeInHierarchy)
        {
            nceBG.width -= trainButtonStartWidth;
            nceLabel.width -= (trainButtonStartWidth + 30);
        }
        nceChain.gameObject.SetActive(true);

        // The background equals its start minus twice the train width when both buttons are hidden
        // and they share a start width. In that case the chain is hidden and the path-blocked text
        // is shown instead. With the example above, hiding both gives 600 - 300 = 300, which
        // matches 600 - 2 * 150.
        if (nceBG.width == nceBGStartWidth - (trainButtonStartWidth * 2))
        {
            nceChain.gameObject.SetActive(false);
            nceLabel.text = ScriptLocalization.Screens_Popup.pathBlocked;
        }

        if (grid != null)
        {
            grid.Reposition();
        }

        if (nceGrid != null)
        {
            nceGrid.Reposition();
        }
    }

    /// <summary>
    /// Holds onCD true for 0.2 seconds of scaled game time.
    /// </summary>
    private IEnumerator SelectCD()
    {
        onCD = true;
        yield return new WaitForSeconds(.2f);
        onCD = false;
    }

    /// <summary>
    /// Does nothing during a tutorial, during the cooldown, or when the bar is already down.
    /// Otherwise it removes the selection and slides the bar back.
    /// </summary>
    public void HideInterface()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            return;
        }

        if (!onCD && isUp)
        {
            LowLightItem();

            this.GetComponentInChildren<TweenPosition>().PlayReverse();

            isUp = false;

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SelectCD());
            }
            else
            {
                // No coroutine can run on an inactive object, so the cooldown is left clear here.
                onCD = false;
                return;
            }
        }
    }

    /// <summary>
    /// Undoes HighlightItem: removes the blinker, destroys the info widget, resets the model's
    /// material colour to white and clears the selected ID. Does nothing when no item with a scene
    /// object is selected.
    /// </summary>
    private void LowLightItem()
    {
        if (myItem != null && myItem.GymSceneItem != null)
        {
            Destroy(myItem.GymSceneItem.GetComponent<SelectionBlinker>());

            if (activeInfoWidget != null)
            {
                Destroy(activeInfoWidget.gameObject);
                activeInfoWidget = null;
            }
            myItem.GymSceneItem.GetComponentInChildren<MeshRenderer>().material.color = Color.white;
            GymBoughtItemID = null;

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SelectCD());

            }
            else
            {
                onCD = false;
                return;
            }
        }
    }

    /// <summary>
    /// Full teardown that runs regardless of the cooldown: it unsubscribes from training updates,
    /// clears the selection and slides the bar down.
    /// </summary>
    public void CloseScreen()
    {
        Singleton<TrainingHelper>.Instance.TrainingUpdated -= RefreshTrainButton;

        LowLightItem();
        GymBoughtItemID = null;

        isUp = false;

        this.GetComponentInChildren<TweenPosition>().PlayReverse();

        if (activeInfoWidget != null)
        {
            Destroy(activeInfoWidget.gameObject);
        }
    }

    /// <summary>
    /// During a tutorial this only invokes onInfoClick. Otherwise it closes the current screen,
    /// opens the equipment info screen for the selected item and titles the panel with the item's
    /// name, then closes this bar and hides the gym.
    /// </summary>
    public void Info()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            if (onInfoClick != null)
            {
                onInfoClick();
            }
        }
        else
        {
            // The item is captured before the screen changes and before CloseScreen, which clears
            // the ID that myItem reads.
            GymBoughtItem temp = myItem;

            Singleton<ScreensManager>.Instance.CurrentScreen.Close();
            ShopEquipmentItemInfo newScreen = (ShopEquipmentItemInfo)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Item_EquipmentInfo, false, true, true);
            newScreen.InitFromBought(temp.BoughtID);
            newScreen.Open(true);

            NavigationPanelHelper.ChangeCrossPanelTitle(temp.DisplayName, false);

            CloseScreen();

            HideGym();
        }
    }

    /// <summary>
    /// Outside a tutorial, an item in use has two paths: a finished training shows its completion
    /// for the training fighter, and an unfinished one asks the player to pay the interrupt cost
    /// through QuickFinishTraining. An idle item opens the training screen on the fighter tab for
    /// this item, adds a title panel that shows currency, and hides the gym.
    /// </summary>
    public void Train()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            if (onTrainClick != null)
            {
                onTrainClick();
            }
        }
        else
        {
            if (myItem != null && myItem.InUse)
            {
                // A time to finish of zero or less counts as done.
                if (Singleton<TrainingHelper>.Instance.GetTimeToItemFinish(myItem.BoughtID) <= 0)
                {
                    TrainingCollectingFunctions.ShowCompletedTraining(Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.ITEM, myItem.BoughtID).trainingDto.FighterId);
                }
                else
                {
                    Singleton<PopupSystem>.Instance.ShowConfirmationPopupWithCost(ScriptLocalization.Screens_Popup.fighters_occupiedTraining, new Action(QuickFinishTraining), null, TrainingCollectingFunctions.CalculateItemInterruptCost(myItem.BoughtID));
                }
            }
            else
            {
                // The training screen is opened and initialised while myItem is still valid,
                // before CloseScreen clears the selection.
                TrainingFighterScreen newScreen = (TrainingFighterScreen)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Training_TrainingScreen, false, false, true);
                newScreen.Init(TrainingTabsEnum.FIGHTER, myItem.BoughtID);
                newScreen.Open(false);
                CloseScreen();

                TitleWithCross screen = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
                screen.SetCurrencyState(true);
                screen.SetNoTitleMode();

                HideGym();
            }
        }
    }

    /// <summary>
    /// Turns off both gym cameras, hides the current gym and deactivates the world UI root that
    /// holds the info widget.
    /// </summary>
    private void HideGym()
    {
        Singleton<GymDesignManager>.Instance.CameraManager.worldUIcam.enabled = false;
        Singleton<GymDesignManager>.Instance.CameraManager.Camera.enabled = false;

        Singleton<GymDesignManager>.Instance.CurrentGym.Hide();
        Singleton<GymDesignManager>.Instance.worldUIroot.gameObject.SetActive(false);
    }


    /// <summary>
    /// Shows the loading animation, looks up the training tied to this item, and asks for that
    /// training's fighter to be recovered early. EarlyRecoverCallback hides the animation whether
    /// or not the recovery succeeded.
    /// </summary>
    private void QuickFinishTraining()
    {
        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();

        TrainingHelper.TimingModel timingModel = Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.ITEM, myItem.BoughtID);

        TrainingCollectingFunctions.EarlyRecoverFighter(Singleton<GymManager>.Instance.Gym.AllFighters[timingModel.trainingDto.FighterId], EarlyRecoverCallback);
    }


    private void EarlyRecoverCallback(bool success)
    {
        Singleton<PopupSystem>.Instance.HideLoadingAnimation(-0.001f);
    }

    /// <summary>
    /// Collects when the item has popularity above zero or its collector reports finished training,
    /// then refreshes the collect button by name 0.3 seconds later.
    /// </summary>
    public void Collect()
    {
        if (Singleton<TutorialManager>.Instance.isTutorial)
        {
            if (onCollectClick != null)
            {
                onCollectClick();
            }
        }
        else
        {
            if (myItem != null && myItem.GymSceneItem != null)
            {
                if (myItem.GymSceneItem.myCollector != null)
                {
                    if (myItem.Popularity > 0 || myItem.GymSceneItem.myCollector.Icontype == CollectType.TRAINING_FINISHED)
                    {
                        myItem.GymSceneItem.myCollector.TryCollect();
                        Invoke("RefreshCollectButton", 0.3f);
                    }
                }
            }
        }
    }



    #region Tutorial
    /// <summary>
    /// Tutorial callbacks set by OnActivateTutorial. During a tutorial, Train, Collect and Info
    /// call these instead of their normal actions.
    /// </summary>
    private Action onTrainClick;
    private Action onCollectClick;
    private Action onInfoClick;

    [SerializeField]
    private GameObject TrainTutorial;
    [SerializeField]
    private GameObject InfoTutorial;

    private TutorialHighlight infoLight;
    private TutorialHighlight trainLight;


    /// <summary>
    /// Clears earlier highlights and stores the callbacks. It then highlights the train button if a
    /// train callback is given, or else the info button if an info callback is given; the collect
    /// callback gets no highlight.
    /// </summary>
    public void OnActivateTutorial(Action onTrain, Action onCollect, Action onInfo)
    {
        DeactivateAll();

        onTrainClick = onTrain;
        onCollectClick = onCollect;
        onInfoClick = onInfo;

        if (onTrain != null)
        {
            ActivateTrainLight();
        }
        else if (onInfo != null)
        {
            ActivateInfoLight();
        }
    }

    private void ActivateInfoLight()
    {
        infoLight = ScreenElementsHelper.GetWidgetHighlight(infoButton, -20, -20);
        // Both highlight methods also set the collect button's parent widget to full alpha.
        collectButton.transform.parent.GetComponent<UIWidget>().alpha = 1f;
    }

    private void ActivateTrainLight()
    {
        trainLight = ScreenElementsHelper.GetWidgetHighlight(trainButton, -20, -20);
        collectButton.transform.parent.GetComponent<UIWidget>().alpha = 1f;
    }

    /// <summary>
    /// Hides any highlights made so far and both tutorial objects; InfoTutorial and TrainTutorial
    /// must be assigned.
    /// </summary>
    public void DeactivateAll()
    {
        if (infoLight != null)
            infoLight.gameObject.SetActive(false);
        if (trainLight != null)
            trainLight.gameObject.SetActive(false);

        InfoTutorial.SetActive(false);
        TrainTutorial.SetActive(false);
    }

    /// <summary>
    /// Cleared in OnDestroy so that ToggleFinishTrainLabel stops updating the labels after
    /// destruction.
    /// </summary>
    private bool isAlive = true;
    private void OnDestroy()
    {
        isAlive = false;

        if (activeInfoWidget != null)
        {
            Destroy(activeInfoWidget.gameObject);
        }
    }

    /// <summary>
    /// Works like HideInterface but without the tutorial check, so it also runs while a tutorial is
    /// active.
    /// </summary>
    public void HideTutorial()
    {
        if (!onCD && isUp)
        {
            LowLightItem();

            this.GetComponentInChildren<TweenPosition>().PlayReverse();

            isUp = false;
        }
    }
    #endregion
}
