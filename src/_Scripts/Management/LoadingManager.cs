/*
 * Runs startup as a chain of steps, each begun from the previous step's success callback. The
 * order is server status, credentials, storage sync, room connection, client data, gyms, fighters,
 * gym items, trainers, trainings, guest coaches, achievements and resting fighters, then the
 * tutorial or the gym scene. Each step updates the splash text and logs a funnel event through
 * Step. Any failure goes through Fail, whose popup restarts everything through SplashReloadGame.
 * FirstSceneLoaded and loadedGymType decide whether the gym scene must load again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Helper;
using Assets.Scripts.Tools.ServerStatus;
using Common.Operations.DataTransferObjects;
using Common.Operations.RequestAndResponse;
using I2.Loc;
using Obravel.Logger;
using Obravel.Operations.DataTransferObjects;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the loading of the game: the splash steps, from the server status to the player's gym scene.
/// </summary>
public class LoadingManager : Singleton<LoadingManager>
{
    #region Constants

    /// <summary>
    /// Compared with the active scene's name to tell whether the gym scene is already open.
    /// </summary>
    private const string GymSceneName = "GymScene";
    private const string MaintenanceScreenPath = "GUI/Screens/MaintenanceScreen";
    /// <summary>
    /// The analytics funnel under which every Step and Fail event is logged.
    /// </summary>
    private const string LoadingFunnelName = "Loading";

    #endregion

    #region Public

    /// <summary>
    /// Observable flag that StartLoading sets to false; it turns true only at the end of the
    /// gym-scene path of LoadFirstScene.
    /// </summary>
    public ReactiveProperty<bool> DoneLoading = new ReactiveProperty<bool>(false);

    /// <summary>
    /// Raised after the feed's posts are added; never raised when the feed fails to load.
    /// </summary>
    public event Action OnGotFeedData;

    /// <summary>
    /// False until a gym or fight scene has loaded; clearing it forces the next LoadGymScene to
    /// load the scene again.
    /// </summary>
    public bool FirstSceneLoaded;

    /// <summary>
    /// Set by SplashReloadGame and ReloadGym and cleared when their final callback runs; LoadUser
    /// reads it to decide whether to sync the user itself.
    /// </summary>
    public bool isReloading { get; private set; }

    public UIRoot uiRoot
    {
        get
        {
            // The root is found once and cached. Unity's null check treats a destroyed root as
            // null, so it is searched for again.
            if (_uiRoot == null)
                _uiRoot = FindObjectOfType<UIRoot>();
            return _uiRoot;
        }
    }

    #endregion

    #region Private

    private UIRoot _uiRoot;
    /// <summary>
    /// The gym prefab type the open gym scene was built with; it becomes NotDefined after a fight
    /// scene, so the next gym load rebuilds.
    /// </summary>
    private GymPrefabType loadedGymType = GymPrefabType.NotDefined;
    /// <summary>
    /// The first byte of the server's client data, or null when there is none; it is passed to the
    /// tutorial sync.
    /// </summary>
    private byte? serverTutorialStep;
    /// <summary>
    /// Static, so it outlives reloads and any new instance of the manager.
    /// </summary>
    private static bool credentialsInited;

    private class StorageProgress : UniRx.IProgress<float>
    {
        /// <summary>
        /// Storage sync progress is only written to the log.
        /// </summary>
        public void Report(float value)
        {
            Log.d("[LoadingManager] Storage progress {0}", value);
        }
    }

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        // Awake runs before Start, so logging is ready for the first loading step.
        LogWriter.Initialize(false, null);
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        // The feed loads independently, alongside the steps that StartLoading begins.
        LoadFeed();
        StartLoading();
    }

    #endregion

    #region Reload

    public void SplashReloadGame()
    {
        Log.w("[LoadingManager] Reloading the game");
        // Flags the reload first, then stops running scene coroutines, ends any fight and clears
        // gym and guest coach data before loading starts over.
        isReloading = true;
        StopAllCoroutines();
        Singleton<FightManager>.Instance.EndFight();
        // Cleared so the gym scene loads again even when it is the same gym.
        FirstSceneLoaded = false;
        Singleton<GymManager>.Instance.Gym.Reset();
        Singleton<GuestCoachManager>.Instance.ActiveGuestCoachList.Clear();
        StartLoading();
    }

    public void ReloadGameWithNewToken()
    {
        // The reload starts only once reauthentication calls back.
        Connection.Instance.Reauthenticate(SplashReloadGame);
    }

    /// <summary>
    /// Runs only the tail of the chain: gym info, gym items, then the gym scene. isReloading stays
    /// true until the scene callback.
    /// </summary>
    public void ReloadGym(Action onReloaded, bool spawnItems)
    {
        isReloading = true;
        LoadGym(() => LoadGymItems(() =>
            LoadGymScene(Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType, () =>
            {
                if (spawnItems)
                    Singleton<GymDesignManager>.Instance.SpawnAllGymItems();
                isReloading = false;
                if (onReloaded != null)
                    onReloaded();
            })));
    }

    #endregion

    #region Loading steps

    private void StartLoading()
    {
        // Reset so that a restart after a finished load reports loading again.
        DoneLoading.Value = false;
        Splash.StartLoadingCoroutina();
        // The local storage is up before the server status, so the update popup finds the store's address.
        StorageClient.Initialize();
        CheckServer();
    }

    private void Step(string funnelStep, string localizedText)
    {
        Log.i("[LoadingManager] {0}", localizedText);
        Splash.ChangeStatusText(localizedText);
        RegisterFunelLoadingEvent(funnelStep, false);
    }

    private void CheckServer()
    {
        Step("checking_server", ScriptLocalization.Screens_Splash.checking_server);
        RequestHelper.GetServerStatus(response =>
        {
            // A forced update takes priority over the server status. In this branch and the
            // maintenance branch, loading stops and no further step starts.
            if (response.VersionStatus == VersionStatus.ForceUpdate)
            {
                CredentialsManager.ShowVersionUpdatePopup();
            }
            else if (response.Status != ServerStatus.Online)
            {
                MaintenanceScreen maintenance = NGUITools.AddChild(uiRoot.gameObject, Resources.Load<GameObject>(MaintenanceScreenPath)).GetComponent<MaintenanceScreen>();
                maintenance.Init(response.EstimateTime);
            }
            else
            {
                InitCredentials();
            }
        }, () => Fail("checking_server", ScriptLocalization.ErrorMessages.ConnectionLost));
    }

    private void InitCredentials()
    {
        Step("loginning", ScriptLocalization.Screens_Splash.loginning);
        // CredentialsManager.Init runs once per program; a reload goes on with the credentials it has.
        if (credentialsInited)
        {
            LoadStorage();
            return;
        }
        credentialsInited = true;
        CredentialsManager.Init(LoadStorage);
    }

    private void LoadStorage()
    {
        Step("loading_storage", ScriptLocalization.Screens_Splash.loading_storage);
        Obravel.Storage.Storage.Language = LocalizationHelper.GetStorageLanguage();
        // Connect runs on success, the second action fails the step, and the third only logs
        // receipt; progress reports go to StorageProgress.
        RequestHelper.SyncStorageWithServer(Connect,
            () => Fail("loading_storage", ScriptLocalization.ErrorMessages.StorageLoadingFailed),
            () => Log.i("[LoadingManager] Storage received"),
            new StorageProgress());
    }

    private void Connect()
    {
        Step("connecting_master_server", ScriptLocalization.Screens_Splash.connecting_master_server);
        // LoadUser runs once the room is joined. A failed connection and a lost connection both
        // fail the step, and fullConnectionLost is not used.
        Connection.Instance.ConnectToRoom(AccountState.RoomName, LoadUser,
            (fullConnectionLost, message) =>
            {
                Log.e("[LoadingManager] Connection failed: {0}", message);
                Fail("connecting_master_server", ScriptLocalization.ErrorMessages.AuthenticateFailed);
            },
            () => Fail("connecting_master_server", ScriptLocalization.ErrorMessages.ConnectionLost));
    }

    private void LoadUser()
    {
        Step("loading_user", ScriptLocalization.Screens_Splash.loading_user);
        // A login switched to another account syncs the previous login to it once connected.
        CredentialsManager.CheckSyncOnLoad();
        Action loadClientData = () => CustomNetwork.Operations.GetClientDataOp.SendRequest(response =>
        {
            // A null or empty array gives null rather than a step.
            serverTutorialStep = response.ClientData != null && response.ClientData.Length > 0 ? response.ClientData[0] : (byte?)null;
            // The gym loads first, and LoadFighters continues the chain from there.
            LoadGym(LoadFighters);
        }, new GetClientDataRequest(), OnOperationFail, null);

        // The first connection syncs the user when it joins the room; a reload syncs it here.
        if (isReloading)
            RequestHelper.SyncInfoWithServer(loadClientData, OnOperationFail);
        else
            loadClientData();
    }

    private void LoadGym(Action next)
    {
        Step("loading_gym", ScriptLocalization.Screens_Splash.loading_gym);
        Gym gym = Singleton<GymManager>.Instance.Gym;
        CustomNetwork.Operations.GetGymsOp.SendRequest(gymsResponse =>
        {
            // Cleared first so a reload does not duplicate the owned gyms.
            gym.OwnedGyms.Clear();
            gym.OwnedGyms.AddRange(gymsResponse.GymTypes);

            CustomNetwork.Operations.GetUserGymInfoOp.SendRequest(response =>
            {
                // Without a chosen gym in the reply, the previously chosen gym stays.
                if (response.StorageGymTypeId.HasValue)
                    gym.SetChosenGym(response.StorageGymTypeId.Value);
                next();
            }, new GetUserGymInfoRequest(), OnOperationFail, null);
        }, new GetGymsRequest(), OnOperationFail, null);
    }

    private void LoadFighters()
    {
        Step("loading_fighters", ScriptLocalization.Screens_Splash.loading_fighters);
        CustomNetwork.Operations.UserFightersOp.SendRequest(response =>
        {
            Singleton<GymManager>.Instance.Gym.RefreshFighters(response);
            LoadGymItems(LoadTrainers);
        }, new UserFightersRequest(), OnOperationFail, null);
    }

    private void LoadGymItems(Action next)
    {
        Step("gym_items", ScriptLocalization.Screens_Splash.gym_items);
        CustomNetwork.Operations.GetGymItemsOp.SendRequest(response =>
        {
            foreach (GymItemDTO item in response.GymItems.ToDTOEnumerable<GymItemDTO>())
            {
                // Items already known are updated and new ones are added.
                Singleton<GymManager>.Instance.Gym.UpdateOrAddItem(item);
            }
            next();
        }, new GetGymItemsRequest(), OnOperationFail, null);
    }

    private void LoadTrainers()
    {
        Step("loading_trainers", ScriptLocalization.Screens_Splash.loading_trainers);
        CustomNetwork.Operations.GymTrainersOp.SendRequest(response =>
        {
            Singleton<GymManager>.Instance.Gym.UpdateTrainers(response.GetGymTrainers());
            LoadTrainings();
        }, new GymTrainersRequest(), OnOperationFail, null);
    }

    private void LoadTrainings()
    {
        Step("loading_trainings", ScriptLocalization.Screens_Splash.loading_trainings);
        CustomNetwork.Operations.TrainingsOp.SendRequest(response =>
        {
            foreach (TrainingDTO training in response.Trainings.ToDTOEnumerable<TrainingDTO>())
            {
                Singleton<TrainingHelper>.Instance.AddOrUpdateTraining(training);
                // Relies on fighters and gym items being loaded already, which the chain order
                // guarantees.
                Singleton<GymManager>.Instance.Gym.AllFighters[training.FighterId].IsTraining = true;
                Singleton<GymManager>.Instance.Gym.Items[training.GymItemId].StartTraining();
            }
            LoadGuestCoaches();
        }, new TrainingsRequest(), OnOperationFail, null);
    }

    private void LoadGuestCoaches()
    {
        Step("loading_guestCoaches", ScriptLocalization.Screens_Splash.loading_guestCoaches);
        CustomNetwork.Operations.FighterGuestCoachesOp.SendRequest(response =>
        {
            // A null list skips the guest coaches, but the chain still goes on.
            if (response.FighterGuestCoaches != null)
            {
                foreach (FighterGuestCoachDTO guestCoach in response.FighterGuestCoaches.ToDTOEnumerable<FighterGuestCoachDTO>())
                {
                    Singleton<GuestCoachManager>.Instance.SetGuestCoach(guestCoach);
                }
            }
            LoadAchievements();
        }, new FighterGuestCoachesRequest(), OnOperationFail, null);
    }

    private void LoadAchievements()
    {
        Step("loading_achievments", ScriptLocalization.Screens_Splash.loading_achievments);
        CustomNetwork.Operations.GetUserQuestsOp.SendRequest(response =>
        {
            // Quests are set only when the reply contains them.
            if (response.UserQuests != null)
            {
                Singleton<AchievementManager>.Instance.SetQuests(response.GetHistory());
            }
            LoadActivities();
        }, new GetUserQuestsRequest(), OnOperationFail, null);
    }

    private void LoadActivities()
    {
        Step("loading_activities", ScriptLocalization.Screens_Splash.loading_activities);
        CustomNetwork.Operations.RestingFightersOp.SendRequest(response =>
        {
            Singleton<RestingHelper>.Instance.SetNewFighterDTO(response.RestingFighters.ToDTOEnumerable<RestingFighterDTO>());
            LoadFirstScene();
        }, new RestingFightersRequest(), OnOperationFail, null);
    }

    private void LoadFirstScene()
    {
        TutorialManager tutorial = Singleton<TutorialManager>.Instance;
        // The server's tutorial step, possibly null, is applied only when the tutorial asks for a
        // sync.
        if (tutorial.ShouldServerSync())
            tutorial.SyncTutorial(serverTutorialStep);

        if (tutorial.isTutorial)
        {
            // The tutorial sets DoneLoading itself once its scene is up.
            tutorial.LoadScene(() => isReloading = false);
            return;
        }

        LoadGymScene(Singleton<GymManager>.Instance.Gym.Player.GymData.CurrentGymType, () =>
        {
            Step("loading_finishing", ScriptLocalization.Screens_Splash.loading_finishing);
            isReloading = false;
            // RunFinishLoadAction runs after DoneLoading turns true, as the last act of loading.
            DoneLoading.Value = true;
            Singleton<GameManager>.Instance.RunFinishLoadAction();
        });
    }

    private void OnOperationFail(short errorCode)
    {
        OperationErrorHandler.OnlyWriteLogs(errorCode);
        // Every failed server operation is reported under the single step name "operation".
        Fail("operation", ScriptLocalization.ErrorMessages.ConnectionLost);
    }

    private void Fail(string funnelStep, string message)
    {
        Log.e("[LoadingManager] Loading failed at {0}", funnelStep);
        RegisterFunelLoadingEvent(funnelStep, true);
        // The popup's action restarts the whole load with SplashReloadGame.
        Singleton<PopupSystem>.Instance.ShowMessagePopup(message, SplashReloadGame, false);
    }

    public void RegisterFunelLoadingEvent(string stepName, bool failed)
    {
        // Each event records the step name and whether it failed.
        AnalyticsAggregator.RegisterFunnelEvent(LoadingFunnelName, new Dictionary<string, object>() { { "step", stepName }, { "failed", failed } });
    }

    #endregion

    #region Scenes

    public void LoadGymScene(GymPrefabType gymType, Action onLoaded)
    {
        StartCoroutine(LoadGymSceneCoroutine(gymType, onLoaded));
    }

    private IEnumerator LoadGymSceneCoroutine(GymPrefabType gymType, Action onLoaded)
    {
        // Loads the scene when nothing has loaded yet, the gym type differs or another scene is
        // active. Otherwise the coroutine reaches no yield, so onLoaded runs at once within the
        // StartCoroutine call.
        if (!FirstSceneLoaded || loadedGymType != gymType || SceneManager.GetActiveScene().name != GymSceneName)
        {
            Step("loading_gymScene", ScriptLocalization.Screens_Splash.loading_gymScene);
            yield return SceneManager.LoadSceneAsync(GymSceneName);

            Step("prepearing_gym", ScriptLocalization.Screens_Splash.prepearing_gym);
            // The gym prefab comes from the bundle, selected by the gym type's byte value.
            GymType gym = Instantiate(MMABundleLoader.GetGym((byte)gymType)).GetComponent<GymType>();
            Log.i("[LoadingManager] Gym {0} loaded: {1}", gymType, gym.name);
            loadedGymType = gymType;
            FirstSceneLoaded = true;
            // Gives the new gym object one frame before onLoaded runs.
            yield return null;
        }

        if (onLoaded != null)
            onLoaded();
    }

    public void LoadFightScene(FightEnviromentScene fightScene, Action onLoaded)
    {
        StartCoroutine(LoadFightSceneCoroutine(fightScene, onLoaded));
    }

    private IEnumerator LoadFightSceneCoroutine(FightEnviromentScene fightScene, Action onLoaded)
    {
        // The scene name is the enum member's name. Afterwards loadedGymType is NotDefined, so the
        // next LoadGymScene reloads the gym scene.
        yield return SceneManager.LoadSceneAsync(fightScene.ToString());
        loadedGymType = GymPrefabType.NotDefined;
        FirstSceneLoaded = true;

        if (onLoaded != null)
            onLoaded();
    }

    #endregion

    #region Community news

    // The community news feed (a list of posts), at the address of the settings file; read once a run, the maintenance screen shows it too.
    private void LoadFeed()
    {
        // Times out after 10 seconds; CatchIgnore logs any error and ends the stream empty, so
        // neither the subscriber nor OnGotFeedData runs. On success the text is parsed as a JSON
        // array, and each element becomes a news item.
        ObservableWWW.GetWWW(PhotonSettings.GetPhotonServerSettings().FeedURL)
            .Timeout(TimeSpan.FromSeconds(10))
            .CatchIgnore((Exception exception) => Log.e("[LoadingManager] Feed not loaded - {0}", exception.Message))
            .Subscribe(www =>
            {
                LitJson.JsonData feed = LitJson.JsonMapper.ToObject(www.text);
                for (int i = 0; i < feed.Count; i++)
                    Singleton<NewsManager>.Instance.CommunityNews.Add(new CommunityNewsItem(feed[i]));
                if (OnGotFeedData != null)
                    OnGotFeedData();
            });
    }

    #endregion
}
