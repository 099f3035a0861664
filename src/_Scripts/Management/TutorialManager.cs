/*
 * Runs a scripted, step-by-step tutorial on top of the gym and fight scenes. Tutorial settings and
 * fixture data (fighters, gym items, result screens) are loaded lazily from text assets and then
 * cached. Progress is kept as a step ID in PlayerPrefs, and the current position in the step list
 * is cached in memory. LoadScene chooses the gym or fight scene from that position, and the load
 * callbacks resume through ContinueTutorial. ContinueTutorial advances the position and starts
 * StartStep, which runs PrepareStep for the step ID and wires the message popup so that closing it
 * continues the tutorial. A continueBlocked flag holds back advancing until the current step has
 * finished its setup, and synced steps are pushed to the server.
 */
using Assets.Scripts.User;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations;
using Common.Operations.RequestAndResponse;
using Common.Types;
using Pathfinding.Serialization.JsonFx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.DataTransferObjects;
using Obravel.Storage;
using Obravel.Operations.CustomOperations;

/// <summary>
/// Lives as a singleton. The lazily built caches below are filled on first access, and nothing in
/// this class resets them afterwards.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
    #region inspector

    /// <summary>
    /// Fight fixture. RevertResponce replaces it with one deserialized from a binary resource and
    /// builds response from it.
    /// </summary>
    [SerializeField]
    public TestObject Fight = new TestObject();

    [SerializeField]
    public TestObjectsss CountableItems = new TestObjectsss();

    /// <summary>
    /// Parent for the message popup. If it is unassigned, MessagePopup logs an error and returns
    /// null.
    /// </summary>
    [SerializeField]
    private GameObject tutorialStepParent;

    [SerializeField]
    public AnimationCurve popupAnimationCurve;

    /// <summary>
    /// Must be assigned in the inspector, because ClearTutorial deactivates it without a null
    /// check.
    /// </summary>
    [SerializeField]
    private GameObject skipTutorialButton;

    /// <summary>
    /// Path relative to a Resources folder, as Resources.Load expects.
    /// </summary>
    private const string ResourcesPath = "GUI/ScreenElements/TutorialMessagePopup";

    #endregion

    #region tutorial_object_link
    /// <summary>
    /// Backing field for MessagePopup. HideBobPopup and ClearTutorial read it directly so that they
    /// do not create a popup just to hide or destroy it.
    /// </summary>
    private TutorialMessagePopup messagePopup;

    /// <summary>
    /// Creates the popup on first use under tutorialStepParent. If the prefab or the parent is
    /// missing, it logs and returns null, and the next access tries again because the field stays
    /// null. SetPopup and FinishTutorial call SetData on the result directly, so both must be
    /// present.
    /// </summary>
    public TutorialMessagePopup MessagePopup
    {
        get
        {
            if (messagePopup == null)
            {

                var resource = Resources.Load<GameObject>(ResourcesPath);

                if (tutorialStepParent == null || resource == null)
                {
                    Log.e("[TutorialManager] InstantiateTutorialObject tutorialStep resource is null or tutorialStepParent is null.");
                    return null;
                }

                // AddChild instantiates the prefab under the parent. The popup is whatever
                // TutorialMessagePopup component sits on that instance.
                messagePopup = NGUITools.AddChild(tutorialStepParent, resource).GetComponent<TutorialMessagePopup>();
            }
            return messagePopup;
        }
    }
    #endregion

    /// <summary>
    /// PlayerPrefs key under which localTutorialStep stores the furthest reached step ID.
    /// </summary>
    private string _syncBytePrefsKey = "sync_tutorial_key1";

    #region tutorial_data

    private TutorialData tutorialData;

    /// <summary>
    /// Built once from two JSON assets. tutorialSteps is the ordered step list, and positions in it
    /// are what CurrentIndexStep counts, while each entry carries its own StepID.
    /// </summary>
    public TutorialData TutorialData
    {
        get
        {
            if (tutorialData == null)
            {
                var tutorialSettingsAsset = MMABundleLoader.GetTutorialTextAsset("TutorialSettings");
                var tutorialSettingsData = LitJson.JsonMapper.ToObject((tutorialSettingsAsset).text);

                var tutorialStepSettingsAsset = MMABundleLoader.GetTutorialTextAsset("TutorialStepSettings");
                var tutorialStepSettingsData = LitJson.JsonMapper.ToObject((tutorialStepSettingsAsset).text);

                // Both parsed documents are handed to TutorialData, which builds the step list and
                // the other tutorial settings read throughout this class.
                tutorialData = new TutorialData(tutorialSettingsData, tutorialStepSettingsData);
            }

            return tutorialData;

        }
    }

    /// <summary>
    /// Assigned only in RevertResponce, from the Fight fixture.
    /// </summary>
    public Common.Operations.RequestAndResponse.FightResponse response { get; private set; }

    private TutorialJSONDTO.TutorialBreakdownData breakDownData;

    /// <summary>
    /// This and the next five getters share one pattern: load the named tutorial text asset,
    /// deserialize it with JsonReader on first access, and cache the result.
    /// </summary>
    public TutorialJSONDTO.TutorialBreakdownData BreakDownData
    {
        get
        {
            if (breakDownData == null)
            {
                var breakDownAsset = MMABundleLoader.GetTutorialTextAsset("TutorialBreakdownData");
                breakDownData = JsonReader.Deserialize<TutorialJSONDTO.TutorialBreakdownData>((breakDownAsset).text);
            }

            return breakDownData;
        }
    }

    private TutorialJSONDTO.TutorialResultData resultScreenData;
    public TutorialJSONDTO.TutorialResultData ResultScreenData
    {
        get
        {
            if (resultScreenData == null)
            {
                var resultScreenAsset = MMABundleLoader.GetTutorialTextAsset("PlayerResultScreenData");
                resultScreenData = JsonReader.Deserialize<TutorialJSONDTO.TutorialResultData>((resultScreenAsset).text);
            }

            return resultScreenData;
        }
    }

    private TutorialJSONDTO.TutorialGymData tutorialGymData;
    /// <summary>
    /// Its GymItems list is spawned by DoneGymSceneLoading and removed again from the gym by
    /// ClearTutorial.
    /// </summary>
    public TutorialJSONDTO.TutorialGymData TutorialGymData
    {
        get
        {
            if (tutorialGymData == null)
            {
                var asset = MMABundleLoader.GetTutorialTextAsset("TutorialGymData");
                tutorialGymData = JsonReader.Deserialize<TutorialJSONDTO.TutorialGymData>((asset).text);
            }

            return tutorialGymData;
        }
    }

    private TutorialJSONDTO.TutorialTableFightersData tutorialTableFightersData;
    public TutorialJSONDTO.TutorialTableFightersData TutorialTableFightersData
    {
        get
        {
            if (tutorialTableFightersData == null)
            {
                var asset = MMABundleLoader.GetTutorialTextAsset("GymFightersListData");
                tutorialTableFightersData = JsonReader.Deserialize<TutorialJSONDTO.TutorialTableFightersData>((asset).text);
            }

            return tutorialTableFightersData;
        }
    }

    private FighterInfoJsonData _playerFighterJsonData;
    public FighterInfoJsonData PlayerFighterJsonData
    {
        get
        {
            if (_playerFighterJsonData == null)
            {
                var playerFighterAsset = MMABundleLoader.GetTutorialTextAsset("PlayerFighterData");
                _playerFighterJsonData = JsonReader.Deserialize<FighterInfoJsonData>((playerFighterAsset).text);
            }

            return _playerFighterJsonData;
        }
    }

    private FighterInfoJsonData _opponentFighterJsonData;
    public FighterInfoJsonData OpponentFighterJsonData
    {
        get
        {
            if (_opponentFighterJsonData == null)
            {
                var playerFighterAsset = MMABundleLoader.GetTutorialTextAsset("OpponentFighterData");
                _opponentFighterJsonData = JsonReader.Deserialize<FighterInfoJsonData>((playerFighterAsset).text);
            }

            return _opponentFighterJsonData;
        }
    }

    private Dictionary<long, FighterInfo> recruitableFighters;
    /// <summary>
    /// Fighters from the recruit asset, keyed by FighterInfo.ID.
    /// </summary>
    public Dictionary<long, FighterInfo> RecruitableFighters
    {
        get
        {
            if (recruitableFighters == null)
            {
                var asset = MMABundleLoader.GetTutorialTextAsset("RecruitFightersListData");
                // The dictionary is assigned before it is filled. If the loop throws, for example
                // because Add meets a duplicate ID, later accesses return the partly filled
                // dictionary and do not retry.
                recruitableFighters = new Dictionary<long, FighterInfo>();

                var who = JsonReader.Deserialize<TutorialJSONDTO.TutorialRecruitableFighters>((asset).text);

                foreach (var rf in who.Fighters)
                {
                    recruitableFighters.Add(rf.FighterInfo.ID, new FighterInfo(rf, false));
                }
            }

            return recruitableFighters;
        }
    }

    #endregion

    #region For_access
    /// <summary>
    /// Whether the tutorial counts as done. The getter has a side effect: a player owning more than
    /// one gym is treated as done, and if the pref is still 0, ClearTutorial runs first. Otherwise
    /// the value is "tutorialPass" == 1, and a missing key reads as 0, meaning not passed.
    /// ClearTutorial goes through the setter, not the getter, so the two do not recurse.
    /// </summary>
    private bool isTutorialPass
    {
        get
        {

            if (Singleton<GymManager>.Instance.Gym.OwnedGyms.Count > 1)
            {
                if (PlayerPrefs.GetInt("tutorialPass", 0) == 0)
                {
                    ClearTutorial();
                }

                return true;
            }

            return (PlayerPrefs.GetInt("tutorialPass", 0) == 1);
        }
        set
        {

            if (value == false)
                PlayerPrefs.SetInt("tutorialPass", 0);
            else
                PlayerPrefs.SetInt("tutorialPass", 1);

            // Saves at once so that the passed flag is written to disk right away.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Reading this goes through isTutorialPass, so it can trigger ClearTutorial as described
    /// there.
    /// </summary>
    public bool isTutorial { get { return isTutorialPass == false; } }

    #region step_rellated

    /// <summary>
    /// Picks the gym prefab by the current step's ID rather than its position. For example, step ID
    /// 30 gives SmallCity, and step ID 39 or higher gives TinyBasement.
    /// </summary>
    public GymPrefabType CurrentGymScene
    {
        get
        {
            if (TutorialData.tutorialSteps[(byte)CurrentIndexStep].StepID < ownGymStep)
            {
                return GymPrefabType.SmallCity;
            }
            else
            {
                return GymPrefabType.TinyBasement;
            }
        }
    }

    #endregion

    #endregion

    #region shet


    GymItem _itemGym;
    /// <summary>
    /// Scene object of the tutorial training item. First access goes through gymTrainItem, which
    /// spawns the item if needed.
    /// </summary>
    GymItem itemGym
    {
        get
        {
            if (_itemGym == null)
                _itemGym = gymTrainItem.GymSceneItem;

            return _itemGym;
        }
    }

    GymBoughtItem _boughtItem;
    /// <summary>
    /// The tutorial training item. On first access it is built with bought ID 0, using the item ID
    /// and grid position from TutorialData and price, description, name and tier from storage, and
    /// then added to Gym.Items. GymDesignManager must already have a CurrentGym, because the item
    /// is spawned there.
    /// </summary>
    public GymBoughtItem gymTrainItem
    {
        get
        {
            if (_boughtItem == null)
            {
                _boughtItem = new GymBoughtItem();
                _boughtItem.BoughtID = 0;
                _boughtItem.ID = (short)TutorialData.ItemTrainingId;
                // The storage record supplies the price split into gold and tokens, the texts and
                // the tier copied below.
                ItemGRSI data = Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.ItemGSI>().Get((short)(byte)TutorialData.ItemTrainingId);

                _boughtItem.PositionX = (byte)TutorialData.ItemTrainingPos.x;
                _boughtItem.PositionY = (byte)TutorialData.ItemTrainingPos.y;
                _boughtItem.Rotation = 4;
                _boughtItem.CostGold = data.GetGold(data.Price);
                _boughtItem.CostTokens = data.GetTokens(data.Price);
                _boughtItem.Description = data.Desciption;
                _boughtItem.DisplayName = data.DisplayName;
                _boughtItem.ModelName = TutorialData.ItemTrainingId.ToString();
                _boughtItem.Tier = data.Tier;

                // Dictionary.Add throws if the gym already holds an item under bought ID 0.
                Singleton<GymManager>.Instance.Gym.Items.Add(_boughtItem.BoughtID, _boughtItem);
            }

            // Checked on every access, not only on creation. If the scene object is gone, for
            // instance after a scene change, the next access spawns it again.
            if (_boughtItem.GymSceneItem == null)
            {
                Singleton<GymDesignManager>.Instance.CurrentGym.SpawnOnGym(_boughtItem, true, false, false, true);

                // SpawnOnGym is expected to attach GymSceneItem, so the field is checked again
                // after the call.
                if (_boughtItem.GymSceneItem == null)
                    Log.e("[TutorialManager] the tutorial gym scene item didn't spawned");
                else
                    _boughtItem.GymSceneItem.gameObject.SetActive(true);
            }

            return _boughtItem;
        }
    }
    #endregion

    #region Tutorial_Manager_Functions

    /// <summary>
    /// Starts true. A non-start ContinueTutorial polls this every 0.05 s and advances only after
    /// StartStep has cleared it. A continue request that comes during step setup is therefore
    /// delayed instead of skipping ahead.
    /// </summary>
    private bool continueBlocked = true;

    /// <summary>
    /// Stores the callback, shows the loading animation and loads a scene chosen by position: index
    /// 20 or more loads the gym scene given by CurrentGymScene, and anything lower loads the Arena1
    /// fight scene. For example, index 19 loads the fight scene and index 20 loads the gym. With
    /// resetStepIndex, the position is first looked up again from the stored step ID.
    /// </summary>
    public void LoadScene(Action doneSceneLoading, bool resetStepIndex = false)
    {
        if (resetStepIndex)
            currentIndexStep = GetStepIndex(tutorialStep);

        Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
        this.DoneSceneLoading = doneSceneLoading;

        // Compares the position in the step list, not a step ID.
        if (CurrentIndexStep >= 20)
        {
            Singleton<LoadingManager>.Instance.LoadGymScene(CurrentGymScene, DoneGymSceneLoading);
        }
        else
        {
            Singleton<LoadingManager>.Instance.LoadFightScene(FightEnviromentScene.Arena1, DoneFightSceneLoading);
        }
    }

    /// <summary>
    /// Runs after the gym scene loads. In the SmallCity gym it spawns the training item and every
    /// item from TutorialGymData, places them, then resumes the tutorial and calls the stored
    /// callback.
    /// </summary>
    private void DoneGymSceneLoading()
    {
        if (CurrentGymScene == GymPrefabType.SmallCity)
        {
            // Reading gymTrainItem spawns the training item as a side effect. The null check only
            // logs.
            if (gymTrainItem.GymSceneItem == null)
            Log.e("[TutorialManager] Can't find the tutorial item on gym");

            // tutGymItems is rebuilt only here. Step 30 searches it, so that step needs a
            // SmallCity load beforehand.
            tutGymItems = new List<GymItem>();
            foreach (var itemInfo in TutorialGymData.GymItems)
            {

                // SpawnItem adds the item to Gym.Items, so a bought ID already present in the gym
                // makes Add throw.
                GymBoughtItem item = SpawnItem(itemInfo.BoughtID, itemInfo.ItemID, itemInfo.PosX, itemInfo.PosY, itemInfo.Rotation);

                if(item != null && item.GymSceneItem != null)
                {
                   
                    // Takes X and Z from the JSON entry and keeps the Y that spawning gave the
                    // object.
                    item.GymSceneItem.transform.localPosition = new Vector3(itemInfo.PosX, item.GymSceneItem.transform.localPosition.y, itemInfo.PosY);
                    tutGymItems.Add(item.GymSceneItem);

                    item.GymSceneItem.HideArrows();

                    
                    // Registered on the grid only after its final position is set.
                    Singleton<GymDesignManager>.Instance.CurrentGym.PlaceOnGymGrid(item.GymSceneItem);
                }
                else
                    Log.e("[TutorialManager] Can't spawn json tutorial item with boughtID - {0}", itemInfo.BoughtID);
            }
        }

        // The coroutine runs only up to its first end-of-frame wait here, so the callback below
        // runs before the tutorial step actually starts.
        StartCoroutine(ContinueTutorialFromLoading());

        if (this.DoneSceneLoading != null)
            this.DoneSceneLoading();
    }

    /// <summary>
    /// Builds a bought item from storage data for the given item ID, adds it to Gym.Items and
    /// spawns it. The item is returned even when spawning fails, and the caller checks GymSceneItem
    /// before using it.
    /// </summary>
    private GymBoughtItem SpawnItem(int boughtID, short itemID, float? posWorldX, float? posWorldY, byte rotation = 4)
    {
        GymBoughtItem colItem = new GymBoughtItem();
        colItem.BoughtID = boughtID;
        colItem.ID = itemID;

		Common.Models.StorageModels.GridStorageItems.ItemGRSI storageData = Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.ItemGSI>().Get((short)itemID);
        colItem.Rotation = rotation;
        colItem.CostGold = storageData.GetGold(storageData.Price);
        colItem.CostTokens = storageData.GetTokens(storageData.Price);
        colItem.Description = storageData.Desciption;
        colItem.DisplayName = storageData.DisplayName;
        colItem.ModelName = itemID.ToString();
        colItem.Tier = storageData.Tier;

        Singleton<GymManager>.Instance.Gym.Items.Add(colItem.BoughtID, colItem);
        Singleton<GymDesignManager>.Instance.CurrentGym.SpawnOnGym(colItem, false, false, true, false);

        if (colItem.GymSceneItem == null)
            Log.e("[TutorialManager] the tutorial gym scene item didn't spawned");
        else
        {
            colItem.GymSceneItem.rotation = 0;
            colItem.GymSceneItem.gameObject.SetActive(true);
            // Rotation is read with .Value, so it must have been set above, which it always is
            // from the parameter.
            colItem.GymSceneItem.SetItemRotation(colItem.Rotation.Value);
        }

        return colItem;
    }

    /// <summary>
    /// Waits two frames after loading, marks loading as done, hides the loading animation (passing
    /// 0.2) and the connection-lost popup, then resumes. It resumes with isFromStart true, so it
    /// does not wait on continueBlocked and does not advance: the step at the current position is
    /// started again.
    /// </summary>
    private IEnumerator ContinueTutorialFromLoading()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Singleton<LoadingManager>.Instance.DoneLoading.Value = true;
        Singleton<PopupSystem>.Instance.HideLoadingAnimation(.2f);
        Singleton<PopupSystem>.Instance.HideConnectionLostPopup();

        StartCoroutine(ContinueTutorial(false, true));
    }

    /// <summary>
    /// Same resume path as the gym load, without spawning any gym items.
    /// </summary>
    private void DoneFightSceneLoading()
    {
        StartCoroutine(ContinueTutorialFromLoading());

        if (this.DoneSceneLoading != null)
            this.DoneSceneLoading();
    }

    /// <summary>
    /// Reads isTutorial, which can trigger ClearTutorial as a side effect.
    /// </summary>
    public bool ShouldServerSync()
    {
        return isTutorial;
    }

    /// <summary>
    /// A missing pref reads as -1 and so as false. Set to true when a server write succeeds and to
    /// false when a step is stored while offline. The setter does not call PlayerPrefs.Save.
    /// </summary>
    public bool SyncedTutorialWithServer
    {
        get
        {
           int i = PlayerPrefs.GetInt("Tutorial_SyncedWithServer", -1);

            return (i == 1);
        }
        set
        {
            PlayerPrefs.SetInt("Tutorial_SyncedWithServer", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Reconciles the server's step with the local one. Null only recomputes the position from the
    /// local step, and 255 marks the tutorial as passed without touching the position. Any other
    /// value is first rolled back to the nearest earlier synced step, and the local step is only
    /// ever raised to it, never lowered.
    /// </summary>
    public void SyncTutorial(byte? serverData)
    {
        if (serverData != null)
        {
            if ((int?)serverData == 255)
            {
                isTutorialPass = true;
            }
            else
            {

                byte step = (byte)serverData;
                // An ID that is not in the list resolves to position 0, and GetStepIndex logs it.
                byte pastStepIdx = GetStepIndex(step);

                //to find first sync is step
                if (!TutorialData.tutorialSteps[pastStepIdx].SyncTutorial && step != 0)
                {
                    // Example: the server reports 14, which is not a sync step, and the nearest
                    // earlier sync step is ID 11, so step becomes 11. A local step of 8 is then
                    // raised to 11, while a local step of 16 stays at 16.
                    step = TutorialData.tutorialSteps[FindFirstSync(pastStepIdx)].StepID;
                }

                if (localTutorialStep < step)
                {
                    localTutorialStep = step;
                }

                // Recomputed from the stored step, which may be newer than what the server
                // reported.
                currentIndexStep = GetStepIndex(tutorialStep);
            }
        }
        else
        {

            currentIndexStep = GetStepIndex(tutorialStep);
        }
    }

    /// <summary>
    /// Stores a step locally and pushes it to the server. A value not above the stored step returns
    /// early, while null skips the update and just resends the stored step. For example, with
    /// stored step 11, passing 11 does nothing and passing 14 stores and sends 14.
    /// </summary>
    public void SyncTutorialStep(byte? tutorialStep)
    {
        Log.i("[TutorialManager] SyncTutorialStep set step on: {0}", tutorialStep);

        // The null check comes first, so the cast to int is reached only for a non-null value.
        if (tutorialStep != null && (int)tutorialStep <= localTutorialStep)
            return;

        if (tutorialStep != null)
            localTutorialStep = (byte)tutorialStep;

        // While disconnected, only the local pref changes and the synced flag is cleared.
        if (PhotonNetwork.connected)
        {
            // Sends the stored step as the first byte of the client data. A failure is only logged
            // and leaves SyncedTutorialWithServer unchanged.
            CustomNetwork.Operations.SetClientDataOp.SendRequest(
                (dataResponse) =>
                {
                    SyncedTutorialWithServer = true;
                },
                new SetClientDataRequest(new byte[] { localTutorialStep, 0 }, 1),
                (errorCode) =>
            {
                OperationErrorHandler.OnlyWriteLogs(errorCode);
            },
                null);
        }
        else
        {
            SyncedTutorialWithServer = false;
        }
    }



    #region private
    /// <summary>
    /// Walks positions downward from startStep to 1 and returns the first one flagged SyncTutorial.
    /// Position 0 is never tested and is the fallback. Example: starting at 7, with 7 and 6
    /// unflagged and 5 flagged, it returns 5.
    /// </summary>
    private byte FindFirstSync(byte startStep)
    {
        for (; startStep > 0; startStep--)
        {
            if (TutorialData.tutorialSteps[startStep].SyncTutorial)
            {
                return startStep;
            }
        }

        return 0;
    }

    /// <summary>
    /// Registers a "Tutorial" funnel event with the step number as a string. PrepareStep passes
    /// step IDs, and ClearTutorial passes 1000.
    /// </summary>
    private void SendTutorialFunnelEvent(Int16 stepN)
    {

        string eventName = "Tutorial";
        Dictionary<string, object> data = new Dictionary<string, object>() { { "step", stepN.ToString() } };

        AnalyticsAggregator.RegisterFunnelEvent(eventName, data);
    }

    /// <summary>
    /// Linear search for the position whose StepID matches. An unknown ID is logged and yields 0,
    /// so the tutorial falls back to the first entry.
    /// </summary>
    private byte GetStepIndex(byte stepN)
    {
        for (byte index = 0; index < TutorialData.tutorialSteps.Count; index++)
        {
            if (TutorialData.tutorialSteps[index].StepID == stepN)
            {
                return index;
            }
        }

        Log.e("[TutorialManager] can't find step {0}", stepN);
        return 0;
    }
    #endregion

    #endregion

    #region defenition_of_stages_access
    /// <summary>
    /// Step ID threshold used by CurrentGymScene to choose between SmallCity and TinyBasement.
    /// </summary>
    private const int ownGymStep = 39;
    #endregion

    #region local_data
    private GymType _currentGym;
    /// <summary>
    /// Searches the scene on each access while the cached value is null. Unity's equality also
    /// treats a destroyed object as null, which triggers a new search.
    /// </summary>
    public GymType currentGym
    {
        get
        {
            if (_currentGym == null)
                _currentGym = GameObject.FindObjectOfType<GymType>();

            return _currentGym;
        }
        set
        {
            _currentGym = value;
        }
    }

    /// <summary>
    /// Cached position in TutorialData.tutorialSteps. Null means it will be recomputed from the
    /// stored step ID on the next read of CurrentIndexStep.
    /// </summary>
    private byte? currentIndexStep;

    /// <summary>
    /// Callback given to LoadScene and invoked once the chosen scene has loaded.
    /// </summary>
    private Action DoneSceneLoading;

    private byte tutorialStep
    {
        get
        {
            return localTutorialStep;
        }
    }

    private int TotalStepsCount
    {
        get
        {
            return TutorialData.tutorialSteps.Count;
        }
    }

    /// <summary>
    /// Position-based: below 38 gives 10 and 38 or more gives 1. For example, position 37 gives 10.
    /// </summary>
    public int GymMembersCount
    {
        get
        {
            if (CurrentIndexStep < (byte)38)
            {
                return 10;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Fills the cache from the stored step ID on first read, so the getter never returns null.
    /// </summary>
    private byte? CurrentIndexStep
    {
        get
        {
            if (currentIndexStep == null)
            {
                currentIndexStep = GetStepIndex(tutorialStep);
            }

            return currentIndexStep;
        }
        set
        {
            currentIndexStep = value;
        }
    }

    private List<GymItem> tutGymItems;

    private bool isSwitchingFromOffline = false;

    private TrainingFighterScreen currentTrainingFighterScreen;

    #endregion

    #region popup_logic

    /// <summary>
    /// Opened in step 5 and read by steps 6 to 17 and 19, so those steps rely on step 5 having run
    /// earlier in the same session.
    /// </summary>
    private MMABundleScreens fighterInformationBundle;
    private FightOpponentFound opponentFoundScreen;

    /// <summary>
    /// Created once by the first SetScreensArrow call and reused afterwards.
    /// </summary>
    private TutorialArrow swipeArrow;
    private TrainingElement trainingElement;
    /// <summary>
    /// The fighter chosen in step 25, which step 26 hands to the points screen.
    /// </summary>
    private FighterInfo fighterRecruit;
    private FightArenaBreakdown arenaBreakdown;
    /// <summary>
    /// Opened in step 26. Steps 27 to 29 use it without a null check.
    /// </summary>
    private PointsDistribution pointsDistribution;

    /// <summary>
    /// Counts finished item popups in step 30 and is reset to 0 each time that step starts.
    /// </summary>
    private int popularityPopedCount;

    #endregion

    #region tutorial_assets

    /// <summary>
    /// Set by the texture callback in step 5 and passed to the skills screen in step 8.
    /// </summary>
    private Texture2D fighterTexture;

    /// <summary>
    /// Opened in step 36 and reused by steps 37 and 38.
    /// </summary>
    private ShopEquipmentItemInfo infoWindow;

    /// <summary>
    /// Both render textures are created on first request and then reused.
    /// </summary>
    private RenderTexture playerRT;
    private RenderTexture opponentRT;

    #endregion

    #region local_data_controll

    /// <summary>
    /// The furthest step ID reached, stored as an int pref and cast to byte. A missing key gives 1,
    /// so a fresh install starts at step ID 1. The setter does not call PlayerPrefs.Save.
    /// </summary>
    private byte localTutorialStep
    {
        get
        {
            return (byte)PlayerPrefs.GetInt(_syncBytePrefsKey, 1);
        }
        set
        {
            PlayerPrefs.SetInt(_syncBytePrefsKey, value);
        }
    }


    #endregion

    #region tutorial_logic
    /// <summary>
    /// Loads a fight fixture from a binary resource into Fight. On any failure it logs and keeps
    /// the previous Fight, and response is rebuilt from Fight in either case.
    /// </summary>
    private void RevertResponce()
    {
        try
        {
            var responceAsset = Resources.Load("Responce/FightGood1") as TextAsset;
            Fight = (TestObject)new BinaryFormatter().Deserialize(new MemoryStream(responceAsset.bytes));
        }
        catch (Exception ex)
        {
            Log.e("[TutorialManager] error {0}", ex);
        }

        response = new Common.Operations.RequestAndResponse.FightResponse(
            BaseDTOExt.ToDTO<Common.Operations.DataTransferObjects.FightDTO>(Fight.GetCorrectFight()),
            BaseDTOExt.ToDTOEnumerable<Common.Operations.DataTransferObjects.CountableItemDTO>(Fight.GetCorrectCountableItem()),
            0d);
    }

    /// <summary>
    /// Asks for confirmation and calls FinishTutorial if the player agrees.
    /// </summary>
    public void OnSkipTutorial()
    {
        Singleton<PopupSystem>.Instance.ShowConfirmationPopup(I2.Loc.ScriptLocalization.Screens_Popup.tutorial_skip, FinishTutorial, null);
    }

    /// <summary>
    /// Ends the tutorial and reloads the game from the splash screen. If there is no user or
    /// manager name yet, the name screen opens first and clearing plus reloading wait for its
    /// callback. ContinueTutorial also calls this when the position runs past the last step.
    /// </summary>
    private void FinishTutorial()
    {
        if (AccountState.User == null || string.IsNullOrEmpty(AccountState.User.ManagerName))
        {
            // A null callback means closing this message does not advance any step.
            MessagePopup.SetData(new TutorialStepData(I2.Loc.ScriptLocalization.Tutorial_Steps.message_enter_name, new Vector2(0, -500), -1), null);

            var chooseManagerScreen = (ChooseManagerName)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Settings_Welcome, true, false, false, false);

            chooseManagerScreen.SetTutorialMode(
                () =>
                {
                    ClearTutorial();
                    Singleton<LoadingManager>.Instance.SplashReloadGame();
                });

            return;
        }

        ClearTutorial();
        Singleton<LoadingManager>.Instance.SplashReloadGame();
    }

    /// <summary>
    /// Removes what the tutorial added: the training item's gym entry and scene object, and the gym
    /// entries (not the scene objects) of the JSON items. It then marks the tutorial as passed,
    /// stores and syncs step 255, and tears down the popup, rendering and member spawning. The
    /// ContainsKey guards keep repeated calls from throwing on these removals.
    /// </summary>
    private void ClearTutorial()
    {
        Log.w("[TutorialManager] ClearTutorial Clear tutorial");

        if (_boughtItem != null)
        {
            if (Singleton<GymManager>.Instance.Gym.Items.ContainsKey(_boughtItem.BoughtID))
            {
                Singleton<GymManager>.Instance.Gym.Items.Remove(_boughtItem.BoughtID);
            }

            if (_boughtItem.GymSceneItem != null)
            {
                GameObject.Destroy(_boughtItem.GymSceneItem.gameObject);
            }
        }


        // Reading TutorialGymData loads its asset here if no earlier step did.
        foreach (var itemInfo in TutorialGymData.GymItems)
        {
            if (Singleton<GymManager>.Instance.Gym.Items.ContainsKey(itemInfo.BoughtID))
            {
                Singleton<GymManager>.Instance.Gym.Items.Remove(itemInfo.BoughtID);
            }
        }

        isTutorialPass = true;
        // 255 is higher than any other step value, so it passes the forward-only check in
        // SyncTutorialStep. SyncTutorial treats 255 from the server as passed.
        SyncTutorialStep(255);

        if (messagePopup != null)
        {
            Destroy(messagePopup.gameObject);
        }

        skipTutorialButton.SetActive(false);
        ItemsRenderSceneHelper.StopRenderingItem();

        if (currentGym != null)
        {
            currentGym.GymMembersManager.StopSpawningMembers(true);
        }

        //Send funnel event on tutorial skip
        SendTutorialFunnelEvent(1000);
    }

    /// <summary>
    /// Callback form of ContinueTutorial that closes all screens before the next step.
    /// </summary>
    private void ContinueTutorialWithClosing()
    {
        StartCoroutine(ContinueTutorial(true));
    }

    /// <summary>
    /// Callback form of ContinueTutorial that keeps open screens for the next step.
    /// </summary>
    private void ContinueTutorialWithoutClosing()
    {
        StartCoroutine(ContinueTutorial(false));
    }

    /// <summary>
    /// Moves to the next step. A normal call waits until the current step has finished setting up
    /// and then advances the position by one. A start call (isFromStart) preloads the player
    /// texture and restarts the current position instead. Past the last entry it finishes the
    /// tutorial, otherwise it starts the step.
    /// </summary>
    public IEnumerator ContinueTutorial(bool closeAllScreens = true, bool isFromStart = false)
    {
        if (isFromStart == false)
        {
            while (continueBlocked)
            {
                yield return new WaitForSeconds(.05f);
            }
        }

        if (isFromStart == false)
        {
            // Goes through the byte-typed property, so the position stays within 0 to 255.
            CurrentIndexStep = (byte)((byte)CurrentIndexStep + 1);
        }
        else
        {
            PrepareTutorialAssets();
        }

        // Example: with 40 steps, position 40 finishes the tutorial.
        if ((int?)CurrentIndexStep >= TotalStepsCount)
        {
            Log.w("Tutorial finished");
            FinishTutorial();
            yield break;
        }

        if ((int?)CurrentIndexStep >= 21)
        {

            // Positions 21 to 28 are skipped to 29 when the player already owns any fighter. For
            // example, resuming at 24 with one owned fighter jumps to 29.
            if ((int?)CurrentIndexStep < 29
                && Singleton<GymManager>.Instance.Gym.OwnedFighters.Any())
            {
                CurrentIndexStep = (byte)29;
            }
        }

        // Runs as a separate coroutine, so this method returns before setup ends. The log below
        // still shows the previously stored step, because StartStep syncs only after its first
        // wait.
        StartCoroutine(StartStep((byte)CurrentIndexStep, closeAllScreens));

        Log.w("[TutorialManager] ContinueTutorial start step id: {0}", tutorialStep);

        yield break;
    }
    #endregion

    #region tutorial_steps_logic
    /// <summary>
    /// Only warms up the player fighter texture. The result is dropped because the callback is
    /// null.
    /// </summary>
    private void PrepareTutorialAssets()
    {
        GetPlayerTexture(null);
    }

    /// <summary>
    /// Sets up one step. It closes screens if asked and blocks continuing, runs the per-step setup
    /// for the step ID, waits 0.1 s, and shows the popup. It then syncs steps flagged SyncTutorial,
    /// waits 0.05 s and unblocks, so continue requests are held for about 0.15 s plus setup time.
    /// </summary>
    private IEnumerator StartStep(byte stepIndex, bool closeAllScreens)
    {
        byte stepID = TutorialData.tutorialSteps[stepIndex].StepID;

        if (closeAllScreens)
            Singleton<ScreensManager>.Instance.CloseAllScreens(false, true);

        // Set before PrepareStep so that callbacks fired during setup wait in ContinueTutorial
        // instead of advancing at once.
        continueBlocked = true;

        PrepareStep(stepID);

        yield return new WaitForSeconds(.1f);

        SetPopup(TutorialData.tutorialSteps[(byte)CurrentIndexStep]);

        if (TutorialData.tutorialSteps[stepIndex].SyncTutorial)
            SyncTutorialStep(stepID);


        yield return new WaitForSeconds(.05f);
        continueBlocked = false;
    }

    /// <summary>
    /// Wires the popup's close action. Steps with ContinueAfterClose advance when the popup closes,
    /// and CloseAllPreviosUI decides whether screens are closed first. Other steps pass null and
    /// advance only through the callbacks set in PrepareStep.
    /// </summary>
    private void SetPopup(TutorialStepData stepData)
    {
        Log.w("[TutorialManager] Init step - {0}", stepData.StepID);

        if (stepData.ContinueAfterClose)
        {
            if (stepData.CloseAllPreviosUI)
            {
                MessagePopup.SetData(stepData, ContinueTutorialWithClosing);
            }
            else
            {
                MessagePopup.SetData(stepData, ContinueTutorialWithoutClosing);
            }
        }
        else
        {
            MessagePopup.SetData(stepData, null);
        }
    }

    /// <summary>
    /// Uses the field rather than the property, so a popup that does not exist yet is not created
    /// just to hide it.
    /// </summary>
    public void HideBobPopup()
    {
        if (messagePopup != null)
            messagePopup.HidePopup();
    }

    /// <summary>
    /// Waits two frames after the bundle opens, then shows the opponent's render texture in the
    /// fighter information screen.
    /// </summary>
    private IEnumerator ShowFighterPortrait()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();


        var fighterInfo = (FighterInformation)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Information);
        fighterInfo.ShowTutorialPortrait(GetOpponentFighterRT());
    }

    /// <summary>
    /// Plays the tutorial fight movie, which continues with all screens closed when it ends.
    /// </summary>
    private void StartIntro()
    {
        Singleton<FightManager>.Instance.ActivateTutorialFightMovie(ContinueTutorialWithClosing);
    }

    /// <summary>
    /// Sets up the UI for one step ID. Most cases hand ContinueTutorialWithClosing or
    /// ContinueTutorialWithoutClosing to a screen so that the player's action advances the
    /// tutorial. IDs without a case, such as 18, only log. The funnel event at the end is sent for
    /// every ID.
    /// </summary>
    private void PrepareStep(byte stepN)
    {
        MainScreen mainScreen = null;
        TitleWithCross titlePanel;
        FighterInformation fighterInfo;
        FighterSkills fighterSkills;
        FighterTactics fighterTactics;

        switch (stepN)
        {
            case 1:
                // Step 1: if login is forced and no credential exists, the player chooses between
                // two login buttons and a third option that skips login. A successful login
                // reauthenticates and reloads from the splash screen, a failure shows an error,
                // and skipping starts the intro and drops the force flag.
                if (CredentialsManager.ShouldForceLogin)
                {
                    if (CredentialsManager.ActiveCredential.LoginInfoKind == LoginInfoKind.None)
                    {
                        Singleton<PopupSystem>.Instance.ShowLoginChooseTypePopup(
                            () =>
                            {
                                CredentialsManager.Login(CredentialsManager.GameServiceLoginType, (loginResult) =>
                                {
                                    if (loginResult)
                                    {
                                        Connection.Instance.Reauthenticate(() =>
                                        {
                                            // Cleared before the reload, so the splash reload goes
                                            // through the first-scene load again.
                                            Singleton<LoadingManager>.Instance.FirstSceneLoaded = false;
                                            Singleton<LoadingManager>.Instance.SplashReloadGame();
                                        });
                                    }
                                    else
                                    {
                                        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ErrorMessages.AuthenticateFailed, null, false);
                                    }
                                }, true);
                            },
                            () =>
                            {
                                CredentialsManager.Login(LoginInfoKind.Facebook, (loginResult) =>
                                {
                                    if (loginResult)
                                    {
                                        Connection.Instance.Reauthenticate(() =>
                                        {
                                            Singleton<LoadingManager>.Instance.FirstSceneLoaded = false;
                                            Singleton<LoadingManager>.Instance.SplashReloadGame();
                                        });
                                    }
                                    else
                                    {
                                        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Screens_Popup.game_fbConnectFail, null, false);
                                    }
                                }, true);
                            },
                            () =>
                            {
                                Singleton<PopupSystem>.Instance.HideLoginChooseTypePopup();
                                StartIntro();
                                CredentialsManager.ShouldForceLogin = false;
                            },
                            false);
                    }
                    else
                    {
                        StartIntro();
                        CredentialsManager.ShouldForceLogin = false;
                    }
                }
                else
                {
                    StartIntro();
                }
                break;
            case 2:
                // Invoked by method name after 0.25 s, so renaming that FightManager method breaks
                // this call without a compile error.
                Singleton<FightManager>.Instance.Invoke("ShowTutorialStatisticsBreakDown", 0.25f);
                break;
            case 3:
                // No setup; moving on depends on the step's popup settings.
                break;
            case 4:
                Singleton<FightManager>.Instance.ActivateFighterComeback(ContinueTutorialWithClosing);
                break;
            case 5:
                titlePanel = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
                titlePanel.SetTitleMode(I2.Loc.ScriptLocalization.Screens_Titles.information);
                // Step 5 opens the fighter information bundle that the following steps reuse, then
                // loads the player texture and shows the opponent portrait once it arrives.
                fighterInformationBundle = NavigationBundlesHelper.OpenPreFighterInfoTutorialBundleScreens();
                SetScreensArrow(fighterInformationBundle, true, true);
                fighterInfo = (FighterInformation)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Information);
                fighterInfo.FillElements();
                GetPlayerTexture((texture) =>
                {
                    fighterTexture = texture;
                    // Scrolling stays off until the texture is ready. Steps 8 and 12 re-enable it
                    // when the player should swipe.
                    fighterInformationBundle.ScreensScrollView.enabled = false;
                    SetScreensArrow(fighterInformationBundle, false, true);
                    StartCoroutine(ShowFighterPortrait());
                });
                break;
            case 6:
                fighterInfo = (FighterInformation)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Information);
                fighterInfo.ShowKOFighterTween(true);
                break;
            case 7:
                fighterInfo = (FighterInformation)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Information);
                // Steps 7, 10 and 11 read SkillsHighlight entries 0, 1 and 2, so the settings must
                // supply at least three.
                fighterInfo.ShowSubmissionFighterSkillTween(TutorialData.SkillsHighlight[0]);
                fighterInfo.ShowKOFighterTween(false);
                break;
            case 8:
                fighterInfo = (FighterInformation)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Information);
                fighterInfo.HideSkillsHighlights();
                SetScreensArrow(fighterInformationBundle, true, true);
                fighterInformationBundle.ScreensScrollView.enabled = true;
                fighterSkills = (FighterSkills)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Skills);
                fighterSkills.TutorialPart(ContinueTutorialWithoutClosing, PlayerFighterJsonData, fighterTexture);
                break;
            case 9:
                SetScreensArrow(fighterInformationBundle, false, true);
                fighterInformationBundle.ScreensScrollView.enabled = false;
                NavigationPanelHelper.ChangeCrossPanelTitle(I2.Loc.ScriptLocalization.Screens_Titles.skills, false, null);
                break;
            case 10:
                fighterSkills = (FighterSkills)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Skills);
                fighterSkills.ActivateTutorialPart(TutorialData.SkillsHighlight[1]);
                break;
            case 11:
                fighterSkills = (FighterSkills)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Skills);
                fighterSkills.ActivateTutorialPart(TutorialData.SkillsHighlight[2]);
                fighterTactics = (FighterTactics)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Tactics);
                fighterTactics.Init(PlayerFighterJsonData);
                fighterTactics.TutorialPart(ContinueTutorialWithoutClosing);
                fighterTactics.SetFighterTexture(GetPlayerFighterRT());
                // TacticsCheckIds entries are dictionaries whose keys select the sliders to reset.
                // Steps 14 to 17 read entries 0 to 2.
                fighterTactics.TutorialResetSliders(TutorialData.TacticsCheckIds[0].Keys.ToArray());
                break;
            case 12:
                fighterSkills = (FighterSkills)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Skills);
                fighterSkills.ActivateTutorialPart(new List<byte>());
                SetScreensArrow(fighterInformationBundle, true, true);
                fighterInformationBundle.ScreensScrollView.enabled = true;
                break;
            case 13:
                fighterInformationBundle.ScreensScrollView.enabled = false;
                SetScreensArrow(fighterInformationBundle, false, true);
                break;
            case 14:
                fighterTactics = (FighterTactics)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Tactics);
                fighterTactics.ActivateTutorialPart(ContinueTutorialWithoutClosing, TutorialData.TacticsCheckIds[0], false);
                break;
            case 15:
                fighterTactics = (FighterTactics)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Tactics);
                fighterTactics.ActivateTutorialPart(ContinueTutorialWithoutClosing, TutorialData.TacticsCheckIds[1], false);
                break;
            case 16:
                fighterTactics = (FighterTactics)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Tactics);
                // Step 16 passes no callback here; the step advances through the scroll part's
                // callback instead.
                fighterTactics.ActivateTutorialPart(null, TutorialData.TacticsCheckIds[2], true);
                fighterTactics.ActivateScrollPart(ContinueTutorialWithoutClosing);
                break;
            case 17:
                fighterTactics = (FighterTactics)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Tactics);
                fighterTactics.ActivateTutorialPart(ContinueTutorialWithoutClosing, TutorialData.TacticsCheckIds[2], true);
                break;
            case 19:
                fighterTactics = (FighterTactics)fighterInformationBundle.ScreensAll.Find(x => x.ScreenType == MMAScreen_Type.Fighter_Tactics);
                // Step 19: closing the panel moves one position on and loads a scene. LoadScene
                // picks the gym if the new position is 20 or more, and its resume path starts that
                // step without advancing again.
                fighterTactics.DeleteTutorial();
                ((TitleWithCross)Singleton<ScreensManager>.Instance.CurrentNavigationPanel).OnActivateTutorialClose(() =>
                {
                    CurrentIndexStep++;
                    LoadScene(null);
                });
                break;
            case 20:
                Singleton<FightManager>.Instance.ActivateTutorialFight(Singleton<TutorialManager>.Instance.TutorialData.FakeFight_Win, ContinueTutorialWithClosing, false);
                break;
            case 21:
                // Step 21: the result screen's done callback advances one position and reloads the
                // scene in the same way as step 19.
                Singleton<FightManager>.Instance.ShowTutorialResult(() =>
                {
                    isSwitchingFromOffline = true;
                    CurrentIndexStep++;
                    LoadScene(null);
                }, ResultScreenData);
                break;
            case 22:
                Singleton<ScreensManager>.Instance.OpenMainScreen(null, true);
                break;
            // Step 23 expects the current screen to be the MainScreen opened in step 22. It also
            // hides the gym's collect icons during the roster part.
            case 23:
                (Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen).OnActivateRoosterTutorial(ContinueTutorialWithClosing);
                Singleton<GymDesignManager>.Instance.CurrentGym.ToggleCollectIcons(false);
                break;
            case 24:
                titlePanel = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
                titlePanel.SetTitleMode(I2.Loc.ScriptLocalization.Screens_Titles.information);
                // The roster screen's recruit tutorial continues with all screens closed.
                FighterSelectRoaster roster = NavigationBundlesHelper.OpenRosterBundleScreens(true, true);
                roster.OnActivateRecruitTutorial(ContinueTutorialWithClosing, true);
                break;
            case 25:
                Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
                var recruit = (Recruit)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_Recruit, true, false, true, true);
                // Keeps the recruited fighter for step 26 before continuing.
                recruit.OnActivateStartRecruitTutorial((fighter) =>
                {
                    fighterRecruit = fighter;
                    ContinueTutorialWithClosing();
                });
                break;
            case 26:
                pointsDistribution = (PointsDistribution)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Roster_PointsDistribution, true, false, true, true);
                // Only this step checks the screen for null. Steps 27 to 29 call it directly.
                if (pointsDistribution != null)
                    pointsDistribution.Init(fighterRecruit, null);

                titlePanel = (TitleWithCross)Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
                titlePanel.SetNoTitleMode();
                break;
            case 27:
                pointsDistribution.TutorialHighlightSkills((byte)TutorialData.SkillsDistributionHighlightID, ContinueTutorialWithoutClosing);
                break;
            case 28:
                pointsDistribution.TutorialHighlightPlus(ContinueTutorialWithoutClosing);
                break;
            case 29:
                pointsDistribution.TutorialHighlightAccept(ContinueTutorialWithClosing);
                break;
            case 30:
                // Step 30: opens the main screen, then makes each gym item named in
                // ItemPopularityPopupNames show a collector popup. The step advances when the
                // count of finished popups reaches the number of names. For example, with three
                // names it continues after the third.
                SetCameraPositionOnGym();
                Singleton<ScreensManager>.Instance.OpenMainScreen((success) =>
                {
                    if (success)
                    {
                        mainScreen = Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen;
                        if (mainScreen != null)
                            mainScreen.onTapTutorial = true;
                    }
                    else
                    {
                        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Game_Popup.couldntLoadGym, null, false);
                    }
                }, true);

                popularityPopedCount = 0;
                string[] popupNames = TutorialData.ItemPopularityPopupNames;
                for (int i = 0; i < popupNames.Length; i++)
                {
                    string itemPopularityPopupName = popupNames[i];
                    // First spawned item whose model name contains the text. A name that matches
                    // no item leaves popupItem null and the next call throws, so every name must
                    // match an item from DoneGymSceneLoading.
                    GymItem popupItem = tutGymItems.Find(x => x.modelObject.name.Contains(itemPopularityPopupName));
                    popupItem.TutorialShowPopupCollector(() =>
                    {
                        popularityPopedCount++;
                        if (popularityPopedCount == TutorialData.ItemPopularityPopupNames.Length)
                            ContinueTutorialWithoutClosing();
                    }, 0.5f);
                }
                break;
            case 31:
                mainScreen = (MainScreen)Singleton<ScreensManager>.Instance.CurrentScreen;
                mainScreen.ActivateMembersTapTutorial(ContinueTutorialWithoutClosing);
                break;
            case 32:
                mainScreen = (MainScreen)Singleton<ScreensManager>.Instance.CurrentScreen;
                mainScreen.OnDeactivateMembersTutorial();
                mainScreen.MemberInfoPopup.SetActiveState(true);
                mainScreen.MemberInfoPopup.ActivateTutorialMembersPart();
                break;
            case 33:
                mainScreen = (MainScreen)Singleton<ScreensManager>.Instance.CurrentScreen;
                mainScreen.MemberInfoPopup.ActivateTutorialReputationPart();
                break;
            case 34:
                // Step 34: the training item becomes a tutorial object, and pressing it advances
                // the tutorial.
                SetCameraPositionOnGym();
                Singleton<ScreensManager>.Instance.OpenMainScreen((success) =>
                {
                    if (success)
                    {
                        mainScreen = Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen;
                        if (mainScreen != null)
                            mainScreen.OnActivateItemTutorial();
                    }
                    else
                    {
                        Singleton<PopupSystem>.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.Game_Popup.couldntLoadGym, null, false);
                    }
                }, true);

                itemGym.ActivateTutorialObject(true);
                itemGym.SetPressCallbacks((item) =>
                {
                    ContinueTutorialWithoutClosing();
                }, null);
                break;
            case 35:
                // Clears the press callback from step 34 so that further taps do not advance
                // again.
                itemGym.SetPressCallbacks(null, null);
                itemGym.DeActivateTutorialObject(true);
                mainScreen = Singleton<ScreensManager>.Instance.CurrentScreen as MainScreen;
                // Opens the item interface for the training item's bought ID, which is 0.
                mainScreen.OnOpenInterface(gymTrainItem.BoughtID);
                mainScreen.OnDeniedTap();
                mainScreen.ItemInterface.OnActivateTutorial(null, null, ContinueTutorialWithClosing);
                break;
            case 36:
                // Step 36 opens the item info window that steps 37 and 38 keep using.
                infoWindow = (ShopEquipmentItemInfo)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Shop_Item_EquipmentInfo, true, true, true, true);
                infoWindow.InitFromBought(gymTrainItem.BoughtID);
                infoWindow.TutorialHighlightTrainings();
                NavigationPanelHelper.ChangeCrossPanelTitle(gymTrainItem.DisplayName, false, null);
                break;
            case 37:
                infoWindow.TutorialHighlightItemStats();
                break;
            case 38:
                infoWindow.ClearHighlight();
                // Step 38: closing the window destroys the training item's object and all world UI
                // children, then advances one position and reloads the scene. CurrentGymScene then
                // picks the scene from the new step ID.
                infoWindow.ActivateCloseButton(() =>
                {
                    if (itemGym != null)
                        Destroy(itemGym.gameObject);

                    NGUITools.DestroyChildren(Singleton<GymDesignManager>.Instance.worldUIroot.transform);
                    CurrentIndexStep++;
                    LoadScene(null);
                });
                break;
            case 39:
                ItemsRenderSceneHelper.StopRenderingItem();
                Singleton<ScreensManager>.Instance.CloseAllScreens(false, true);
                break;
            default:
                Log.w("[TutorialManager] Preparing step not using");
                break;
        }

        // Sent after the switch, so step IDs that fall to default are reported too.
        SendTutorialFunnelEvent(stepN);
    }

    private void SetCameraPositionOnGym()
    {
        Singleton<GymDesignManager>.Instance.CurrentGym.CameraManager.transform.localPosition = new Vector3(3.2f, 2.8f, 9.8146f);
    }

    /// <summary>
    /// Shows or hides the swipe arrow. The arrow is made once, from the first bundle's background
    /// and offset by the negative UI width, so the swipe flag and bundle matter only on that first
    /// call. Showing hides it, then calls ShowArrowDelayed by name after 0.6 s. Hiding cancels any
    /// pending call so that a late Appear cannot bring the arrow back.
    /// </summary>
    private void SetScreensArrow(MMABundleScreens screens, bool visibleState, bool swipe)
    {
        if (swipeArrow == null)
        {
            swipeArrow = ScreenElementsHelper.GetWidgetArrow(screens.Background.GetComponent<UIWidget>(), -Singleton<ScreensManager>.Instance.GetUISizes().x, ArrowDirections.RIGHT, 1f, swipe);
        }

        if (visibleState)
        {
            swipeArrow.gameObject.SetActive(false);
            Invoke("ShowArrowDelayed", 0.6f);
        }
        else
        {
            CancelInvoke("ShowArrowDelayed");
            swipeArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called only through Invoke by its name, so renaming this method breaks SetScreensArrow
    /// without a compile error.
    /// </summary>
    private void ShowArrowDelayed()
    {
        swipeArrow.Appear();
    }
    #endregion

    #region fighter_textures
    /// <summary>
    /// Preloads the player fighter's icon from its appearance bytes, using a one-entry ID-to-bytes
    /// map. The callback gets the texture and ignores the ID, and a null callback just preloads.
    /// </summary>
    private void GetPlayerTexture(Action<Texture2D> textureCallback)
    {
        var fighterBytes = new Dictionary<long, byte[]>();
        fighterBytes.Add(PlayerFighterJsonData.FighterInfo.ID, PlayerFighterJsonData.FighterInfo.FighterAppearance.ToArray());

        Singleton<IconManager>.Instance.PreloadFightersFromBytesTutorial(fighterBytes, true, (id, texture) =>
        {
            if (textureCallback != null)
                textureCallback(texture);
        });
    }

    /// <summary>
    /// Built from the player's appearance bytes on first call and reused for the tactics screen.
    /// </summary>
    private RenderTexture GetPlayerFighterRT()
    {
        if (playerRT == null)
            playerRT = Singleton<IconManager>.Instance.GetRealTimeTextureByBytes(PlayerFighterJsonData.FighterInfo.FighterAppearance.ToArray(), false, null, null, true);

        return playerRT;
    }

    /// <summary>
    /// Built from the opponent's appearance bytes on first call and reused for the portrait shown
    /// in step 5.
    /// </summary>
    private RenderTexture GetOpponentFighterRT()
    {
        if (opponentRT == null)
            opponentRT = Singleton<IconManager>.Instance.GetRealTimeTextureByBytes(OpponentFighterJsonData.FighterInfo.FighterAppearance.ToArray(), false, null, null, true);

        return opponentRT;
    }
    #endregion
}
