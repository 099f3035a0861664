/*
 * Builds one fixed set of custom operation objects. The constructor creates one instance of each
 * operation type, stores it in a typed property, and passes that same object to the base class
 * through Add. Only after every instance has been handed to Add does it call ValidateOperations,
 * so that call sees the complete set. Separately, the base class gets the byte values of
 * CustomOperationCode through the OperationCodes override. Callers can reach any specific
 * operation directly through its typed property.
 */
using System.Collections.Generic;
using System.Linq;
using Obravel.Extentions;
using Obravel.Operations.CustomOperations;

namespace Common.Operations.CustomOperations
{
    /// <summary>
    /// Concrete operation set built on BaseOperations, which supplies Add, ValidateOperations and
    /// the OperationCodes member overridden here. Each property below holds one instance, created
    /// in the constructor and never replaced afterwards, because every setter is private and only
    /// the constructor assigns them.
    /// </summary>
    public class Operations : BaseOperations
    {
        /// <summary>
        /// Every registration follows the same two steps. First the instance is created and stored
        /// in its property, then that same object is passed to Add, so the property and the
        /// registered entry are one object. To add an operation, declare a property, then create it
        /// and call Add anywhere above the ValidateOperations call. An operation registered after
        /// that call is not yet present when ValidateOperations runs.
        /// </summary>
        public Operations()
        {
            // The instance is assigned to the property before it is registered. A later call can
            // therefore read the property and get exactly the object the base class received, with
            // no lookup needed.
            AuthenticateOp = new AuthenticateOperation();
            Add(AuthenticateOp);

            SyncStorageOp = new SyncStorageOperation();
            Add(SyncStorageOp);

            GetClientDataOp = new GetClientDataOperation();
            Add(GetClientDataOp);

            SetClientDataOp = new SetClientDataOperation();
            Add(SetClientDataOp);

            UserCountableItemsOp = new UserCountableItemsOperation();
            Add(UserCountableItemsOp);

            UserInfoOp = new UserInfoOperation();
            Add(UserInfoOp);

            RegenerateItemsOp = new RegenerateItemsOperation();
            Add(RegenerateItemsOp);

            FighterRecruitOp = new FighterRecruitOperation();
            Add(FighterRecruitOp);

            GymTrainersOp = new GymTrainersOperation();
            Add(GymTrainersOp);

            HireGymTrainerOp = new HireGymTrainerOperation();
            Add(HireGymTrainerOp);

            GetUserGymInfoOp = new GetUserGymInfoOperation();
            Add(GetUserGymInfoOp);

            UserFightersOp = new UserFightersOperation();
            Add(UserFightersOp);

            FighterAdditionalOp = new FighterAdditionalOperation();
            Add(FighterAdditionalOp);

            GetGymItemsOp = new GetGymItemsOperation();
            Add(GetGymItemsOp);

            GetGymMembersOp = new GetGymMembersOperation();
            Add(GetGymMembersOp);

            FighterRemoveOp = new FighterRemoveOperation();
            Add(FighterRemoveOp);

            BuyGymOp = new BuyGymOperation();
            Add(BuyGymOp);

            ChangeGymOp = new ChangeGymOperation();
            Add(ChangeGymOp);

            GetGymsOp = new GetGymsOperation();
            Add(GetGymsOp);

            BuyGymItemOp = new BuyGymItemOperation();
            Add(BuyGymItemOp);

            SellGymItemOp = new SellGymItemOperation();
            Add(SellGymItemOp);

            PutGymItemOp = new PutGymItemOperation();
            Add(PutGymItemOp);

            UnPutGymItemOp = new UnPutGymItemOperation();
            Add(UnPutGymItemOp);

            FightOp = new FightOperation();
            Add(FightOp);

            GetFighterOpponentOp = new GetFighterOpponentOperation();
            Add(GetFighterOpponentOp);

            TrainingsOp = new TrainingsOperation();
            Add(TrainingsOp);

            StartTrainingOp = new StartTrainingOperation();
            Add(StartTrainingOp);

            FinishTrainingOp = new FinishTrainingOperation();
            Add(FinishTrainingOp);

            UpdateFighterTacticOp = new UpdateFighterTacticOperation();
            Add(UpdateFighterTacticOp);

            GymVsGymMatchingOp = new GymVsGymMatchingOperation();
            Add(GymVsGymMatchingOp);

            GetGymVsGymOpponentOp = new GetGymVsGymOpponentOperation();
            Add(GetGymVsGymOpponentOp);

            StartGymVsGymChallengeOp = new StartGymVsGymChallengeOperation();
            Add(StartGymVsGymChallengeOp);

            StartGymVsGymFightOp = new StartGymVsGymFightOperation();
            Add(StartGymVsGymFightOp);

            GymVsGymChallengeOp = new GymVsGymChallengeOperation();
            Add(GymVsGymChallengeOp);

            GymItemGenerateOp = new GymItemGenerateOperation();
            Add(GymItemGenerateOp);

            ChangeTalentOp = new ChangeTalentOperation();
            Add(ChangeTalentOp);

            CompleteTrainingOp = new CompleteTrainingOperation();
            Add(CompleteTrainingOp);

            CompleteRestingOp = new CompleteRestingOperation();
            Add(CompleteRestingOp);

            RestingFightersOp = new RestingFightersOperation();
            Add(RestingFightersOp);

            NextFighterOpponentOp = new NextFighterOpponentOperation();
            Add(NextFighterOpponentOp);

            FighterGuestCoachesOp = new FighterGuestCoachesOperation();
            Add(FighterGuestCoachesOp);

            HireGuestCoachOp = new HireGuestCoachOperation();
            Add(HireGuestCoachOp);

            GetFromStashOp = new GetFromStashOperation();
            Add(GetFromStashOp);

            GetCampaignFightersOp = new GetCampaignFightersOperation();
            Add(GetCampaignFightersOp);

            CampaignFightOp = new CampaignFightOperation();
            Add(CampaignFightOp);

            GetHighscoresOp = new GetHighscoresOperation();
            Add(GetHighscoresOp);

            UpdateUserInfoOp = new UpdateUserInfoOperation();
            Add(UpdateUserInfoOp);

            LinkDeviceOp = new LinkDeviceOperation();
            Add(LinkDeviceOp);

            LinkToDeviceOp = new LinkToDeviceOperation();
            Add(LinkToDeviceOp);

            UpdateAppearanceOp = new UpdateAppearanceOperation();
            Add(UpdateAppearanceOp);

            FighterSimpleOp = new FighterSimpleOperation();
            Add(FighterSimpleOp);

            // The property is named BankPurchaseOp, but its type is PurchaseOperation, not a type
            // with "Bank" in its name. Code that searches by type name must look for
            // PurchaseOperation.
            BankPurchaseOp = new PurchaseOperation();
            Add(BankPurchaseOp);

            BuyBankItemOp = new BuyBankItemOperation();
            Add(BuyBankItemOp);

            CancelTrainingOp = new CancelTrainingOperation();
            Add(CancelTrainingOp);

            GenerateAuthKeyOp = new GenerateAuthKeyOperation();
            Add(GenerateAuthKeyOp);

            RestoreAccountOp = new RestoreAccountOperation();
            Add(RestoreAccountOp);

            FriendsFindOp = new FriendsFindOperation();
            Add(FriendsFindOp);

            FriendsOp = new FriendsOperation();
            Add(FriendsOp);

            FriendsRequestOp = new FriendsRequestOperation();
            Add(FriendsRequestOp);

            FriendsAcceptOp = new FriendsAcceptOperation();
            Add(FriendsAcceptOp);

            FriendsDeclineOp = new FriendsDeclineOperation();
            Add(FriendsDeclineOp);

            FriendsRemoveOp = new FriendsRemoveOperation();
            Add(FriendsRemoveOp);

            FriendsFindBySocialOp = new FriendsFindBySocialOperation();
            Add(FriendsFindBySocialOp);

            FightHistoryOp = new FightHistoryOperation();
            Add(FightHistoryOp);

            ChatHistoryOp = new ChatHistoryOperation();
            Add(ChatHistoryOp);

            ChatSendOp = new ChatSendOperation();
            Add(ChatSendOp);

            FriendsFightersOp = new FriendsFightersOperation();
            Add(FriendsFightersOp);

            UpdateFriendsFromSocialOp = new UpdateFriendsFromSocialOperation();
            Add(UpdateFriendsFromSocialOp);

            CollectQuestRewardOp = new CollectQuestRewardOperation();
            Add(CollectQuestRewardOp);

            GetUserQuestsOp = new GetUserQuestsOperation();
            Add(GetUserQuestsOp);

            FighterRecruitManuallyOp = new FighterRecruitManuallyOperation();
            Add(FighterRecruitManuallyOp);

            GetHighscoreRanksOp = new GetHighscoreRanksOperation();
            Add(GetHighscoreRanksOp);

            LoginBatchOp = new LoginBatchOperation();
            Add(LoginBatchOp);

            ManagerProfileInfoOp = new ManagerProfileInfoOperation();
            Add(ManagerProfileInfoOp);

            FighterProfileInfoOp = new FighterProfileInfoOperation();
            Add(FighterProfileInfoOp);

            TimeOp = new TimeOperation();
            Add(TimeOp);

            RefreshRecruitsOp = new RefreshRecruitsOperation();
            Add(RefreshRecruitsOp);

            ClanInvitationOp = new ClanInvitationOperation();
            Add(ClanInvitationOp);

            ClanCreationOp = new ClanCreationOperation();
            Add(ClanCreationOp);

            ClanLeaveOp = new ClanLeaveOperation();
            Add(ClanLeaveOp);

            ClanDisbandOp = new ClanDisbandOperation();
            Add(ClanDisbandOp);

            ClanKickOp = new ClanKickOperation();
            Add(ClanKickOp);

            ClanMemberRestrictionOp = new ClanMemberRestrictionOperation();
            Add(ClanMemberRestrictionOp);

            ClanRequestOp = new ClanRequestOperation();
            Add(ClanRequestOp);

            ClanMemberRankUpdateOp = new ClanMemberRankUpdateOperation();
            Add(ClanMemberRankUpdateOp);

            ClanLeadershipPassOp = new ClanLeadershipPassOperation();
            Add(ClanLeadershipPassOp);

            ClanMemberListOp = new ClanMemberListOperation();
            Add(ClanMemberListOp);

            ClanMemberRestrictionListOp = new ClanMemberRestrictionListOperation();
            Add(ClanMemberRestrictionListOp);

            ClanListOp = new ClanListOperation();
            Add(ClanListOp);

            GetAccountInfoOp = new GetAccountInfoOperation();
            Add(GetAccountInfoOp);

            SyncAccountOp = new SyncAccountOperation();
            Add(SyncAccountOp);

            FightDataOp = new FightDataOperation();
            Add(FightDataOp);

            GymInfoOp = new GymInfoOperation();
            Add(GymInfoOp);

            JoinTournamentOp = new JoinTournamentOperation();
            Add(JoinTournamentOp);

            LeaveTournamentOp = new LeaveTournamentOperation();
            Add(LeaveTournamentOp);

            ListTournamentsOp = new ListTournamentsOperation();
            Add(ListTournamentsOp);

            ListTournamentBracketsOp = new ListTournamentBracketsOperation();
            Add(ListTournamentBracketsOp);

            // This is the last registration. New operations can follow it, but they must stay
            // above the ValidateOperations call.
            DisconnectPreviousLinkedPeerOp = new DisconnectPreviousLinkedPeerOperation();
            Add(DisconnectPreviousLinkedPeerOp);

            // Runs exactly once, after every operation above has been passed to Add, so it sees
            // the full registered set. What it does with that set is defined in BaseOperations,
            // not here.
            ValidateOperations();
        }

        /// <summary>
        /// This is an expression-bodied property, so each read calls EnumExt.Elements for
        /// CustomOperationCode again and wraps the result in a new sequence. Cast&lt;byte&gt; is
        /// deferred, so no conversion happens until the result is enumerated. If the elements come
        /// back as CustomOperationCode values, Cast unboxes each one to byte. That succeeds only
        /// while the enum's underlying type is byte; any other underlying type makes enumeration
        /// throw InvalidCastException.
        /// </summary>
        protected override IEnumerable<byte> OperationCodes => EnumExt.Elements<CustomOperationCode>().Cast<byte>();

        /// <summary>
        /// Each getter returns the instance created in the constructor. Since every property here
        /// is assigned a new object there, none of them is null once construction finishes. The
        /// declaration order below differs from the registration order above. Only the order of the
        /// Add calls governs when each instance reaches the base class.
        /// </summary>
        public AuthenticateOperation AuthenticateOp { get; private set; }
        public PurchaseOperation BankPurchaseOp { get; private set; }
        public BuyBankItemOperation BuyBankItemOp { get; private set; }
        public BuyGymItemOperation BuyGymItemOp { get; private set; }
        public BuyGymOperation BuyGymOp { get; private set; }
        public CampaignFightOperation CampaignFightOp { get; private set; }
        public CancelTrainingOperation CancelTrainingOp { get; private set; }
        public ChangeGymOperation ChangeGymOp { get; private set; }
        public ChangeTalentOperation ChangeTalentOp { get; private set; }
        public ChatHistoryOperation ChatHistoryOp { get; private set; }
        public ChatSendOperation ChatSendOp { get; private set; }
        public CollectQuestRewardOperation CollectQuestRewardOp { get; private set; }
        public CompleteRestingOperation CompleteRestingOp { get; private set; }
        public CompleteTrainingOperation CompleteTrainingOp { get; private set; }
        public FighterAdditionalOperation FighterAdditionalOp { get; private set; }
        public FighterGuestCoachesOperation FighterGuestCoachesOp { get; private set; }
        public FighterProfileInfoOperation FighterProfileInfoOp { get; private set; }
        public FighterRecruitManuallyOperation FighterRecruitManuallyOp { get; private set; }
        public FighterRecruitOperation FighterRecruitOp { get; private set; }
        public FighterRemoveOperation FighterRemoveOp { get; private set; }
        public FighterSimpleOperation FighterSimpleOp { get; private set; }
        public FightHistoryOperation FightHistoryOp { get; private set; }
        public FightOperation FightOp { get; private set; }
        public FinishTrainingOperation FinishTrainingOp { get; private set; }
        public FriendsAcceptOperation FriendsAcceptOp { get; private set; }
        public FriendsDeclineOperation FriendsDeclineOp { get; private set; }
        public FriendsFightersOperation FriendsFightersOp { get; private set; }
        public FriendsFindBySocialOperation FriendsFindBySocialOp { get; private set; }
        public FriendsFindOperation FriendsFindOp { get; private set; }
        public FriendsOperation FriendsOp { get; private set; }
        public FriendsRemoveOperation FriendsRemoveOp { get; private set; }
        public FriendsRequestOperation FriendsRequestOp { get; private set; }
        public GenerateAuthKeyOperation GenerateAuthKeyOp { get; private set; }
        public GetCampaignFightersOperation GetCampaignFightersOp { get; private set; }
        public GetClientDataOperation GetClientDataOp { get; private set; }
        public GetFighterOpponentOperation GetFighterOpponentOp { get; private set; }
        public GetFromStashOperation GetFromStashOp { get; private set; }
        public GetGymItemsOperation GetGymItemsOp { get; private set; }
        public GetGymMembersOperation GetGymMembersOp { get; private set; }
        public GetGymsOperation GetGymsOp { get; private set; }
        public GetGymVsGymOpponentOperation GetGymVsGymOpponentOp { get; private set; }
        public GetHighscoreRanksOperation GetHighscoreRanksOp { get; private set; }
        public GetHighscoresOperation GetHighscoresOp { get; private set; }
        public GetUserGymInfoOperation GetUserGymInfoOp { get; private set; }
        public GetUserQuestsOperation GetUserQuestsOp { get; private set; }
        public GymItemGenerateOperation GymItemGenerateOp { get; private set; }
        public GymTrainersOperation GymTrainersOp { get; private set; }
        public GymVsGymChallengeOperation GymVsGymChallengeOp { get; private set; }
        public GymVsGymMatchingOperation GymVsGymMatchingOp { get; private set; }
        public HireGuestCoachOperation HireGuestCoachOp { get; private set; }
        public HireGymTrainerOperation HireGymTrainerOp { get; private set; }
        public LinkDeviceOperation LinkDeviceOp { get; private set; }
        public LinkToDeviceOperation LinkToDeviceOp { get; private set; }
        public LoginBatchOperation LoginBatchOp { get; private set; }
        public ManagerProfileInfoOperation ManagerProfileInfoOp { get; private set; }
        public NextFighterOpponentOperation NextFighterOpponentOp { get; private set; }
        public PutGymItemOperation PutGymItemOp { get; private set; }
        public RegenerateItemsOperation RegenerateItemsOp { get; private set; }
        public RestingFightersOperation RestingFightersOp { get; private set; }
        public RestoreAccountOperation RestoreAccountOp { get; private set; }
        public SellGymItemOperation SellGymItemOp { get; private set; }
        public SetClientDataOperation SetClientDataOp { get; private set; }
        public StartGymVsGymChallengeOperation StartGymVsGymChallengeOp { get; private set; }
        public StartGymVsGymFightOperation StartGymVsGymFightOp { get; private set; }
        public StartTrainingOperation StartTrainingOp { get; private set; }
        public SyncStorageOperation SyncStorageOp { get; private set; }
        public TimeOperation TimeOp { get; private set; }
        public TrainingsOperation TrainingsOp { get; private set; }
        public UnPutGymItemOperation UnPutGymItemOp { get; private set; }
        public UpdateAppearanceOperation UpdateAppearanceOp { get; private set; }
        public UpdateFighterTacticOperation UpdateFighterTacticOp { get; private set; }
        public UpdateFriendsFromSocialOperation UpdateFriendsFromSocialOp { get; private set; }
        public UpdateUserInfoOperation UpdateUserInfoOp { get; private set; }
        public UserCountableItemsOperation UserCountableItemsOp { get; private set; }
        public UserFightersOperation UserFightersOp { get; private set; }
        public UserInfoOperation UserInfoOp { get; private set; }
        /// <summary>
        /// From here on, the declarations no longer follow alphabetical order. Declaration order
        /// has no effect on behavior; only the constructor's Add sequence matters.
        /// </summary>
        public ClanInvitationOperation ClanInvitationOp { get; private set; }
        public ClanCreationOperation ClanCreationOp { get; private set; }
        public ClanLeaveOperation ClanLeaveOp { get; private set; }
        public ClanDisbandOperation ClanDisbandOp { get; private set; }
        public ClanKickOperation ClanKickOp { get; private set; }
        public ClanMemberRestrictionOperation ClanMemberRestrictionOp { get; private set; }
        public ClanRequestOperation ClanRequestOp { get; private set; }
        public ClanMemberRankUpdateOperation ClanMemberRankUpdateOp { get; private set; }
        public ClanLeadershipPassOperation ClanLeadershipPassOp { get; private set; }
        public ClanMemberListOperation ClanMemberListOp { get; private set; }
        public ClanMemberRestrictionListOperation ClanMemberRestrictionListOp { get; private set; }
        public ClanListOperation ClanListOp { get; private set; }
        public GetAccountInfoOperation GetAccountInfoOp { get; private set; }
        public SyncAccountOperation SyncAccountOp { get; private set; }
        public FightDataOperation FightDataOp { get; private set; }
        public GymInfoOperation GymInfoOp { get; private set; }
        public JoinTournamentOperation JoinTournamentOp { get; private set; }
        public LeaveTournamentOperation LeaveTournamentOp { get; private set; }
        public ListTournamentsOperation ListTournamentsOp { get; private set; }
        public ListTournamentBracketsOperation ListTournamentBracketsOp { get; private set; }
        public RefreshRecruitsOperation RefreshRecruitsOp { get; private set; }
        public DisconnectPreviousLinkedPeerOperation DisconnectPreviousLinkedPeerOp { get; private set; }
    }
}
