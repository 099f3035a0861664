/*
 * Turns localization term keys into typed static string properties, grouped into nested static
 * classes whose names follow the folder part of each key. Every property getter calls Get with a
 * string literal key and leaves every other argument at its default. Get passes all seven values
 * unchanged to LocalizationManager.GetTranslation and returns its result. Nothing is cached or
 * stored here, so each property read is a fresh call into the manager.
 */
namespace I2.Loc
{
	using UnityEngine;
	
	/// <summary>
	/// Has no fields or state. It is only the Get entry point plus a container for the nested
	/// groups, so a call site reads as one dotted path, such as
	/// ScriptLocalization.Screens_Popup.common_ok. The nested classes are static, so they are never
	/// instantiated and their members are reached only through the type names.
	/// </summary>
	public static class ScriptLocalization
	{
		/// <summary>
		/// Defaults are FixForRTL true, maxLineLengthForRTL 0, ignoreRTLnumbers true,
		/// applyParameters false, localParametersRoot null and overrideLanguage null. Every
		/// property in this file relies on all six defaults. A caller that needs any other value,
		/// for example a language override or applyParameters true, has to call Get directly with
		/// the key literal. The GameObject parameter type is the reason this file imports
		/// UnityEngine.
		/// </summary>
		public static System.String Get (System.String Term, System.Boolean FixForRTL=true, System.Int32 maxLineLengthForRTL=0, System.Boolean ignoreRTLnumbers=true, System.Boolean applyParameters=false, GameObject localParametersRoot=null, System.String overrideLanguage=null )
		{
			// Arguments go across by position in the manager's order. FixForRTL and
			// ignoreRTLnumbers are both bools, so swapping them in either signature would still
			// compile while handing each value to the other parameter. The returned string comes
			// back as is, with no null or empty check in this method.
			return LocalizationManager.GetTranslation(Term, FixForRTL , maxLineLengthForRTL , ignoreRTLnumbers ,  applyParameters, localParametersRoot, overrideLanguage);
		}

		///--------------------------------------------------------------------------------
		// ErrorMessages
		public static class ErrorMessages 
		{
			/// <summary>
			/// ErrorMessages is the only group whose keys have a single folder level: the class
			/// name has no underscore, and its keys look like ErrorMessages/ConnectionLost. Every
			/// other group turns the underscore in its class name into a slash, for example
			/// Game_Common into Game/Common.
			/// </summary>
			public static System.String ConnectionLost			{ get { return Get ("ErrorMessages/ConnectionLost"); } }
			public static System.String BundlesLoadFailed			{ get { return Get ("ErrorMessages/BundlesLoadFailed"); } }
			/// <summary>
			/// AuthenticateFailed reads ErrorMessages/AuthenticateFailed. That key is separate from
			/// Game/Popup/authFailed and from Screens/Settings/authNotAvailable, so each message
			/// has to be translated on its own.
			/// </summary>
			public static System.String AuthenticateFailed			{ get { return Get ("ErrorMessages/AuthenticateFailed"); } }
			/// <summary>
			/// The key is a string literal, so the compiler cannot check it against the stored term
			/// list. A key that matches no term still compiles and returns whatever GetTranslation
			/// returns for that case.
			/// </summary>
			public static System.String StorageLoadingFailed			{ get { return Get ("ErrorMessages/StorageLoadingFailed"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Common
		public static class Game_Common 
		{
			/// <summary>
			/// Each property name here repeats the last segment of its key, so Free reads
			/// Game/Common/Free. Renaming the C# property leaves the key untouched, while editing
			/// the literal changes which term is looked up. The two are kept in step only by hand.
			/// </summary>
			public static System.String Free			{ get { return Get ("Game/Common/Free"); } }
			public static System.String Remove			{ get { return Get ("Game/Common/Remove"); } }
			/// <summary>
			/// The literal must stay spelled exactly as the term is stored, achievments here. The
			/// property name and the key segment are two separate strings, and only the literal
			/// takes part in the lookup.
			/// </summary>
			public static System.String achievments			{ get { return Get ("Game/Common/achievments"); } }
			public static System.String completed			{ get { return Get ("Game/Common/completed"); } }
			public static System.String epic			{ get { return Get ("Game/Common/epic"); } }
			public static System.String finish			{ get { return Get ("Game/Common/finish"); } }
			public static System.String full			{ get { return Get ("Game/Common/full"); } }
			public static System.String high			{ get { return Get ("Game/Common/high"); } }
			public static System.String legendary			{ get { return Get ("Game/Common/legendary"); } }
			/// <summary>
			/// Game_Common.locked and Game_Talent.locked share a property name but read different
			/// keys, Game/Common/locked and Game/Talent/locked. The enclosing class decides the
			/// key, so callers must qualify the group name.
			/// </summary>
			public static System.String locked			{ get { return Get ("Game/Common/locked"); } }
			public static System.String low			{ get { return Get ("Game/Common/low"); } }
			public static System.String medium			{ get { return Get ("Game/Common/medium"); } }
			public static System.String none			{ get { return Get ("Game/Common/none"); } }
			public static System.String off			{ get { return Get ("Game/Common/off"); } }
			public static System.String on			{ get { return Get ("Game/Common/on"); } }
			public static System.String quests			{ get { return Get ("Game/Common/quests"); } }
			/// <summary>
			/// The grade words rare, epic, legendary and unCommon are separate terms. This class
			/// does no mapping from any enum or number to them; picking one is left to the caller.
			/// </summary>
			public static System.String rare			{ get { return Get ("Game/Common/rare"); } }
			public static System.String reduction			{ get { return Get ("Game/Common/reduction"); } }
			public static System.String unCommon			{ get { return Get ("Game/Common/unCommon"); } }
			public static System.String update			{ get { return Get ("Game/Common/update"); } }
			public static System.String version			{ get { return Get ("Game/Common/version"); } }
			public static System.String readyToCollect			{ get { return Get ("Game/Common/readyToCollect"); } }
			public static System.String availableIn			{ get { return Get ("Game/Common/availableIn"); } }
			/// <summary>
			/// The underscore inside region_global belongs to the last key segment and is not
			/// turned into a slash. Only the underscores in the class name stand for folder levels,
			/// so the key stays Game/Common/region_global.
			/// </summary>
			public static System.String region_global			{ get { return Get ("Game/Common/region_global"); } }
			public static System.String region_none			{ get { return Get ("Game/Common/region_none"); } }
			/// <summary>
			/// The unit words days, hours, minutes, seconds and weeks are each a separate term. A
			/// caller that shows a duration with three units reads three properties and so makes
			/// three GetTranslation calls.
			/// </summary>
			public static System.String days			{ get { return Get ("Game/Common/days"); } }
			public static System.String hours			{ get { return Get ("Game/Common/hours"); } }
			public static System.String minutes			{ get { return Get ("Game/Common/minutes"); } }
			public static System.String seconds			{ get { return Get ("Game/Common/seconds"); } }
			public static System.String weeks			{ get { return Get ("Game/Common/weeks"); } }
			public static System.String perHour			{ get { return Get ("Game/Common/perHour"); } }
			/// <summary>
			/// credits and cash are distinct keys under Game/Common. Each read returns only the
			/// translated word; no amount is inserted, because applyParameters stays false.
			/// </summary>
			public static System.String credits			{ get { return Get ("Game/Common/credits"); } }
			public static System.String cash			{ get { return Get ("Game/Common/cash"); } }
			public static System.String ready			{ get { return Get ("Game/Common/ready"); } }
			public static System.String Processing			{ get { return Get ("Game/Common/Processing"); } }
			public static System.String GameCenter			{ get { return Get ("Game/Common/GameCenter"); } }
			public static System.String GooglePlay			{ get { return Get ("Game/Common/GooglePlay"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Connection
		public static class Game_Connection 
		{
			/// <summary>
			/// Properties have no backing field and are computed on every access. A caller that
			/// stores the returned string keeps the text the manager gave at that moment and will
			/// not see later changes unless it reads the property again.
			/// </summary>
			public static System.String Connected			{ get { return Get ("Game/Connection/Connected"); } }
			public static System.String Disconnected			{ get { return Get ("Game/Connection/Disconnected"); } }
			public static System.String gcSignin			{ get { return Get ("Game/Connection/gcSignin"); } }
			public static System.String gpSignin			{ get { return Get ("Game/Connection/gpSignin"); } }
			public static System.String offline			{ get { return Get ("Game/Connection/offline"); } }
			public static System.String online			{ get { return Get ("Game/Connection/online"); } }
			/// <summary>
			/// Get is called with applyParameters false and no localParametersRoot, so this
			/// property returns the term exactly as GetTranslation returns it for those arguments.
			/// To get the parameter step, call Get with the key itself, for example
			/// Get("Game/Connection/operationFailCodeMessage", applyParameters: true).
			/// </summary>
			public static System.String operationFailMessage			{ get { return Get ("Game/Connection/operationFailMessage"); } }
			/// <summary>
			/// operationFailCodeMessage and operationFailMessage are two different keys. Choosing
			/// between them happens at the call site, not here.
			/// </summary>
			public static System.String operationFailCodeMessage			{ get { return Get ("Game/Connection/operationFailCodeMessage"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Fight
		public static class Game_Fight 
		{
			/// <summary>
			/// Worked trace: reading Game_Fight.ko calls Get("Game/Fight/ko"), which becomes
			/// GetTranslation("Game/Fight/ko", true, 0, true, false, null, null). Every property in
			/// the file has this shape, and only the literal differs.
			/// </summary>
			public static System.String defeated			{ get { return Get ("Game/Fight/defeated"); } }
			public static System.String disqualification			{ get { return Get ("Game/Fight/disqualification"); } }
			public static System.String finished			{ get { return Get ("Game/Fight/finished"); } }
			public static System.String forfeit			{ get { return Get ("Game/Fight/forfeit"); } }
			public static System.String ko			{ get { return Get ("Game/Fight/ko"); } }
			public static System.String live			{ get { return Get ("Game/Fight/live"); } }
			public static System.String noContest			{ get { return Get ("Game/Fight/noContest"); } }
			public static System.String points			{ get { return Get ("Game/Fight/points"); } }
			public static System.String reward			{ get { return Get ("Game/Fight/reward"); } }
			public static System.String round			{ get { return Get ("Game/Fight/round"); } }
			public static System.String submission			{ get { return Get ("Game/Fight/submission"); } }
			public static System.String timeUp			{ get { return Get ("Game/Fight/timeUp"); } }
			public static System.String tko			{ get { return Get ("Game/Fight/tko"); } }
			public static System.String unknown			{ get { return Get ("Game/Fight/unknown"); } }
			/// <summary>
			/// rewardClaimed reads Game/Fight/rewardClaimed. It is a term of its own, not the
			/// reward term plus a suffix, so the two are translated separately.
			/// </summary>
			public static System.String rewardClaimed			{ get { return Get ("Game/Fight/rewardClaimed"); } }
			public static System.String draw			{ get { return Get ("Game/Fight/draw"); } }
			public static System.String absorption			{ get { return Get ("Game/Fight/absorption"); } }
			public static System.String damage			{ get { return Get ("Game/Fight/damage"); } }
			public static System.String initiative			{ get { return Get ("Game/Fight/initiative"); } }
			public static System.String groundAvoidance			{ get { return Get ("Game/Fight/groundAvoidance"); } }
			public static System.String energyRegeneration			{ get { return Get ("Game/Fight/energyRegeneration"); } }
			/// <summary>
			/// winBy is returned as a bare term. Any text that goes with it is added by the caller,
			/// since nothing here joins strings.
			/// </summary>
			public static System.String winBy			{ get { return Get ("Game/Fight/winBy"); } }
			/// <summary>
			/// campaign_no_record keeps its underscores inside the last segment, giving
			/// Game/Fight/campaign_no_record rather than extra folders.
			/// </summary>
			public static System.String campaign_no_record			{ get { return Get ("Game/Fight/campaign_no_record"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Fighter
		public static class Game_Fighter 
		{
			/// <summary>
			/// Game_Fighter.select reads Game/Fighter/select and Game_Talent.select reads
			/// Game/Talent/select. With a using static directive for both classes, the bare name
			/// select would become an ambiguous reference at any use, so one of the two must stay
			/// qualified.
			/// </summary>
			public static System.String choosing			{ get { return Get ("Game/Fighter/choosing"); } }
			public static System.String completedResting			{ get { return Get ("Game/Fighter/completedResting"); } }
			public static System.String completedTraining			{ get { return Get ("Game/Fighter/completedTraining"); } }
			/// <summary>
			/// The units inches, kg, lbs and santimetr are four separate terms with no conversion
			/// in this class. Choosing a unit, and converting any value, happens outside.
			/// </summary>
			public static System.String inches			{ get { return Get ("Game/Fighter/inches"); } }
			public static System.String kg			{ get { return Get ("Game/Fighter/kg"); } }
			public static System.String lbs			{ get { return Get ("Game/Fighter/lbs"); } }
			public static System.String santimetr			{ get { return Get ("Game/Fighter/santimetr"); } }
			public static System.String select			{ get { return Get ("Game/Fighter/select"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Gym
		public static class Game_Gym 
		{
			/// <summary>
			/// Game_Gym holds two keys under Game/Gym. To add a term, add a getter to the class
			/// whose name matches the key's folders, or a new nested class named after a new folder
			/// path with slashes replaced by underscores.
			/// </summary>
			public static System.String active			{ get { return Get ("Game/Gym/active"); } }
			public static System.String owned			{ get { return Get ("Game/Gym/owned"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Item
		public static class Game_Item 
		{
			/// <summary>
			/// tier is a bare word term. Any tier number shown with it is combined by the caller.
			/// </summary>
			public static System.String notAvailable			{ get { return Get ("Game/Item/notAvailable"); } }
			public static System.String tier			{ get { return Get ("Game/Item/tier"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Navigation
		public static class Game_Navigation 
		{
			/// <summary>
			/// The navigation keys live under Game/Navigation and are separate from the Screens
			/// groups, even where the wording is alike.
			/// </summary>
			public static System.String additionalItems			{ get { return Get ("Game/Navigation/additionalItems"); } }
			public static System.String finishStep			{ get { return Get ("Game/Navigation/finishStep"); } }
			public static System.String selectHighlightedItem			{ get { return Get ("Game/Navigation/selectHighlightedItem"); } }
			public static System.String selectTab			{ get { return Get ("Game/Navigation/selectTab"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Popup
		public static class Game_Popup 
		{
			/// <summary>
			/// Game_Popup and Screens_Popup are different groups. Keys under Game/Popup and
			/// Screens/Popup are not interchangeable, and authFailed here is a different term from
			/// ErrorMessages.AuthenticateFailed.
			/// </summary>
			public static System.String authFailed			{ get { return Get ("Game/Popup/authFailed"); } }
			public static System.String gvsgCrazy			{ get { return Get ("Game/Popup/gvsgCrazy"); } }
			public static System.String tournamentsComing			{ get { return Get ("Game/Popup/tournamentsComing"); } }
			public static System.String gvsgDisclaimer			{ get { return Get ("Game/Popup/gvsgDisclaimer"); } }
			public static System.String couldntLoadGym			{ get { return Get ("Game/Popup/couldntLoadGym"); } }
			/// <summary>
			/// youBought and youRecruited come back as plain terms, since applyParameters is false.
			/// Any item or fighter name has to be added by the caller.
			/// </summary>
			public static System.String youBought			{ get { return Get ("Game/Popup/youBought"); } }
			public static System.String youRecruited			{ get { return Get ("Game/Popup/youRecruited"); } }
			/// <summary>
			/// secureDefaultPhrase reads Game/Popup/secureDefaultPhrase and is a separate key from
			/// Screens_Popup.secureWord. Each is looked up independently.
			/// </summary>
			public static System.String secureDefaultPhrase			{ get { return Get ("Game/Popup/secureDefaultPhrase"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Skills
		public static class Game_Skills 
		{
			/// <summary>
			/// Game_Skills holds a single key, Game/Skills/health. A group with one member still
			/// follows the same class-to-folder rule.
			/// </summary>
			public static System.String health			{ get { return Get ("Game/Skills/health"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Social
		public static class Game_Social 
		{
			/// <summary>
			/// Game_Social.friends reads Game/Social/friends, while Screens_Titles.friends reads
			/// Screens/Titles/friends. The same last segment under two folders gives two
			/// independent terms.
			/// </summary>
			public static System.String yourID			{ get { return Get ("Game/Social/yourID"); } }
			public static System.String friends			{ get { return Get ("Game/Social/friends"); } }
			public static System.String pending			{ get { return Get ("Game/Social/pending"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Talent
		public static class Game_Talent 
		{
			/// <summary>
			/// locked and lockedDescription are separate keys under Game/Talent. Showing both means
			/// two reads and two manager calls.
			/// </summary>
			public static System.String locked			{ get { return Get ("Game/Talent/locked"); } }
			public static System.String lockedDescription			{ get { return Get ("Game/Talent/lockedDescription"); } }
			public static System.String select			{ get { return Get ("Game/Talent/select"); } }
			public static System.String activated			{ get { return Get ("Game/Talent/activated"); } }
		}

		///--------------------------------------------------------------------------------
		// Game_Training
		public static class Game_Training 
		{
			/// <summary>
			/// trainer and coach are distinct keys under Game/Training. Nothing here treats one as
			/// an alias of the other.
			/// </summary>
			public static System.String fighter			{ get { return Get ("Game/Training/fighter"); } }
			public static System.String item			{ get { return Get ("Game/Training/item"); } }
			public static System.String totalTime			{ get { return Get ("Game/Training/totalTime"); } }
			public static System.String train			{ get { return Get ("Game/Training/train"); } }
			public static System.String trainer			{ get { return Get ("Game/Training/trainer"); } }
			public static System.String coach			{ get { return Get ("Game/Training/coach"); } }
			public static System.String trainingType			{ get { return Get ("Game/Training/trainingType"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_CharacterCustomization
		public static class Screens_CharacterCustomization 
		{
			/// <summary>
			/// These keys use the three-level prefix Screens/CharacterCustomization. Both the class
			/// name and the literal carry the full folder path, and each property's literal has to
			/// repeat that prefix by hand.
			/// </summary>
			public static System.String success			{ get { return Get ("Screens/CharacterCustomization/success"); } }
			public static System.String chooseName			{ get { return Get ("Screens/CharacterCustomization/chooseName"); } }
			public static System.String invalidName			{ get { return Get ("Screens/CharacterCustomization/invalidName"); } }
			public static System.String longerName			{ get { return Get ("Screens/CharacterCustomization/longerName"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_ChatScreen
		public static class Screens_ChatScreen 
		{
			/// <summary>
			/// The single member reads Screens/ChatScreen/onlyGlobal.
			/// </summary>
			public static System.String onlyGlobal			{ get { return Get ("Screens/ChatScreen/onlyGlobal"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_ChooseProgressScreen
		public static class Screens_ChooseProgressScreen 
		{
			/// <summary>
			/// userID reads Screens/ChooseProgressScreen/userID. It is unrelated to
			/// Game_Social.yourID, which lives under a different folder.
			/// </summary>
			public static System.String userID			{ get { return Get ("Screens/ChooseProgressScreen/userID"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Common
		public static class Screens_Common 
		{
			/// <summary>
			/// Screens_Common is a different group from Game_Common. Both use the word Common as a
			/// folder, but under different top-level folders, so their keys never collide.
			/// </summary>
			public static System.String menu			{ get { return Get ("Screens/Common/menu"); } }
			public static System.String topRanks			{ get { return Get ("Screens/Common/topRanks"); } }
			public static System.String yourRank			{ get { return Get ("Screens/Common/yourRank"); } }
			public static System.String prestige			{ get { return Get ("Screens/Common/prestige"); } }
			/// <summary>
			/// Staff is capitalized in both the property and the literal. The key segment is
			/// exactly Staff, and it is separate from Screens_Titles.staffOverview.
			/// </summary>
			public static System.String Staff			{ get { return Get ("Screens/Common/Staff"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_DailyRewardScreen
		public static class Screens_DailyRewardScreen 
		{
			/// <summary>
			/// day under Screens/DailyRewardScreen is a separate term from Game_Common.days. The
			/// singular and plural words are not derived from each other here.
			/// </summary>
			public static System.String day			{ get { return Get ("Screens/DailyRewardScreen/day"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_GymVSGym
		public static class Screens_GymVSGym 
		{
			public static System.String chooseFighter			{ get { return Get ("Screens/GymVSGym/chooseFighter"); } }
			/// <summary>
			/// chooseFighter and pleaseSelectFighter are separate keys under Screens/GymVSGym. Each
			/// read returns one of them in full.
			/// </summary>
			public static System.String pleaseSelectFighter			{ get { return Get ("Screens/GymVSGym/pleaseSelectFighter"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Highscore
		public static class Screens_Highscore 
		{
			/// <summary>
			/// The leaderboard labels are separate keys under Screens/Highscore, and each is
			/// fetched on its own when read.
			/// </summary>
			public static System.String allFighters			{ get { return Get ("Screens/Highscore/allFighters"); } }
			public static System.String anyGender			{ get { return Get ("Screens/Highscore/anyGender"); } }
			public static System.String anyRegion			{ get { return Get ("Screens/Highscore/anyRegion"); } }
			public static System.String anyWeight			{ get { return Get ("Screens/Highscore/anyWeight"); } }
			public static System.String myFighters			{ get { return Get ("Screens/Highscore/myFighters"); } }
			public static System.String topFighter			{ get { return Get ("Screens/Highscore/topFighter"); } }
			public static System.String topGym			{ get { return Get ("Screens/Highscore/topGym"); } }
			public static System.String topManager			{ get { return Get ("Screens/Highscore/topManager"); } }
			/// <summary>
			/// record is distinct from Game/Fight/campaign_no_record. The two share no key, even
			/// though both end with the word record.
			/// </summary>
			public static System.String record			{ get { return Get ("Screens/Highscore/record"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_InterruptActivityButton
		public static class Screens_InterruptActivityButton 
		{
			/// <summary>
			/// Button labels under Screens/InterruptActivityButton are plain terms. Switching
			/// between them, for example from fighterTraining to trainingReady, is done by
			/// whichever code reads them.
			/// </summary>
			public static System.String collect			{ get { return Get ("Screens/InterruptActivityButton/collect"); } }
			public static System.String trainingReady			{ get { return Get ("Screens/InterruptActivityButton/trainingReady"); } }
			public static System.String payToFinish			{ get { return Get ("Screens/InterruptActivityButton/payToFinish"); } }
			public static System.String payToRecover			{ get { return Get ("Screens/InterruptActivityButton/payToRecover"); } }
			public static System.String recoverNow			{ get { return Get ("Screens/InterruptActivityButton/recoverNow"); } }
			public static System.String fighterResting			{ get { return Get ("Screens/InterruptActivityButton/fighterResting"); } }
			public static System.String fighterTraining			{ get { return Get ("Screens/InterruptActivityButton/fighterTraining"); } }
			public static System.String finishTraining			{ get { return Get ("Screens/InterruptActivityButton/finishTraining"); } }
			/// <summary>
			/// syncing reads Screens/InterruptActivityButton/syncing. Like the others, it goes
			/// through Get with every default.
			/// </summary>
			public static System.String syncing			{ get { return Get ("Screens/InterruptActivityButton/syncing"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Maintenance
		public static class Screens_Maintenance 
		{
			/// <summary>
			/// Estimated_Time and Time_elapsed keep their mixed case and underscores as written.
			/// The key segment must match the stored term exactly, and Screens_Titles.Maintenance
			/// is a separate key.
			/// </summary>
			public static System.String Estimated_Time			{ get { return Get ("Screens/Maintenance/Estimated_Time"); } }
			public static System.String Time_elapsed			{ get { return Get ("Screens/Maintenance/Time_elapsed"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_ManagerProfile
		public static class Screens_ManagerProfile 
		{
			/// <summary>
			/// The single member reads Screens/ManagerProfile/visitNotComplete.
			/// </summary>
			public static System.String visitNotComplete			{ get { return Get ("Screens/ManagerProfile/visitNotComplete"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Popup
		public static class Screens_Popup 
		{
			/// <summary>
			/// This is the largest group. Prefixes such as fight_, fighters_, training_ and
			/// purchase_ are part of the last key segment and add no folder level, so
			/// purchase_confirm reads Screens/Popup/purchase_confirm. The common_ keys for cancel,
			/// no, ok and yes are separate from any similar words in other groups.
			/// </summary>
			public static System.String common_cancel			{ get { return Get ("Screens/Popup/common_cancel"); } }
			public static System.String common_no			{ get { return Get ("Screens/Popup/common_no"); } }
			public static System.String common_ok			{ get { return Get ("Screens/Popup/common_ok"); } }
			public static System.String common_yes			{ get { return Get ("Screens/Popup/common_yes"); } }
			public static System.String design_changesApply			{ get { return Get ("Screens/Popup/design_changesApply"); } }
			public static System.String design_moveToInventory			{ get { return Get ("Screens/Popup/design_moveToInventory"); } }
			public static System.String difficulty_lockedWithGym			{ get { return Get ("Screens/Popup/difficulty_lockedWithGym"); } }
			public static System.String fight_changeOpponentNoCash			{ get { return Get ("Screens/Popup/fight_changeOpponentNoCash"); } }
			public static System.String fight_difficultyNoCash			{ get { return Get ("Screens/Popup/fight_difficultyNoCash"); } }
			public static System.String fight_lookingForOpponents			{ get { return Get ("Screens/Popup/fight_lookingForOpponents"); } }
			public static System.String fight_noFighter			{ get { return Get ("Screens/Popup/fight_noFighter"); } }
			public static System.String fight_stopWatching			{ get { return Get ("Screens/Popup/fight_stopWatching"); } }
			/// <summary>
			/// fighter_ and fighters_ are both used as prefixes, for example fighter_recruit and
			/// fighters_recruitFailed. Each is part of a distinct literal, so finding a term by
			/// prefix means matching the exact text in the literal.
			/// </summary>
			public static System.String fighter_distributeUnspent			{ get { return Get ("Screens/Popup/fighter_distributeUnspent"); } }
			public static System.String fighter_recruit			{ get { return Get ("Screens/Popup/fighter_recruit"); } }
			public static System.String fighter_recruitConfirm			{ get { return Get ("Screens/Popup/fighter_recruitConfirm"); } }
			public static System.String fighter_skillsConfim			{ get { return Get ("Screens/Popup/fighter_skillsConfim"); } }
			public static System.String fighters_dataLoadFail			{ get { return Get ("Screens/Popup/fighters_dataLoadFail"); } }
			public static System.String fighters_occupiedTraining			{ get { return Get ("Screens/Popup/fighters_occupiedTraining"); } }
			public static System.String fighters_recoverConfirm			{ get { return Get ("Screens/Popup/fighters_recoverConfirm"); } }
			public static System.String fighters_recruitFailed			{ get { return Get ("Screens/Popup/fighters_recruitFailed"); } }
			public static System.String fighters_recruitSucceed			{ get { return Get ("Screens/Popup/fighters_recruitSucceed"); } }
			public static System.String fighters_removeConfirm			{ get { return Get ("Screens/Popup/fighters_removeConfirm"); } }
			public static System.String fighters_removeFail			{ get { return Get ("Screens/Popup/fighters_removeFail"); } }
			public static System.String fighters_removed			{ get { return Get ("Screens/Popup/fighters_removed"); } }
			public static System.String fighters_smallGym			{ get { return Get ("Screens/Popup/fighters_smallGym"); } }
			public static System.String figthers_notEnough			{ get { return Get ("Screens/Popup/figthers_notEnough"); } }
			public static System.String friends_FBInviteSuggest			{ get { return Get ("Screens/Popup/friends_FBInviteSuggest"); } }
			public static System.String friends_accepted			{ get { return Get ("Screens/Popup/friends_accepted"); } }
			public static System.String friends_cantFind			{ get { return Get ("Screens/Popup/friends_cantFind"); } }
			public static System.String friends_declined			{ get { return Get ("Screens/Popup/friends_declined"); } }
			public static System.String friends_noFighters			{ get { return Get ("Screens/Popup/friends_noFighters"); } }
			public static System.String friends_remove			{ get { return Get ("Screens/Popup/friends_remove"); } }
			public static System.String friends_removed			{ get { return Get ("Screens/Popup/friends_removed"); } }
			public static System.String friends_requestSent			{ get { return Get ("Screens/Popup/friends_requestSent"); } }
			public static System.String game_accountBanned			{ get { return Get ("Screens/Popup/game_accountBanned"); } }
			public static System.String game_accountLink			{ get { return Get ("Screens/Popup/game_accountLink"); } }
			/// <summary>
			/// game_connectionLost reads Screens/Popup/game_connectionLost. It is a different key
			/// from ErrorMessages.ConnectionLost, so the two can hold different translations.
			/// </summary>
			public static System.String game_connectionLost			{ get { return Get ("Screens/Popup/game_connectionLost"); } }
			public static System.String game_error			{ get { return Get ("Screens/Popup/game_error"); } }
			public static System.String game_errorRetry			{ get { return Get ("Screens/Popup/game_errorRetry"); } }
			public static System.String game_fbConnectFail			{ get { return Get ("Screens/Popup/game_fbConnectFail"); } }
			public static System.String game_fightError			{ get { return Get ("Screens/Popup/game_fightError"); } }
			public static System.String game_loading			{ get { return Get ("Screens/Popup/game_loading"); } }
			public static System.String game_logoutError			{ get { return Get ("Screens/Popup/game_logoutError"); } }
			public static System.String game_noMatchKeyphrase			{ get { return Get ("Screens/Popup/game_noMatchKeyphrase"); } }
			public static System.String game_quit			{ get { return Get ("Screens/Popup/game_quit"); } }
			public static System.String game_reconnect			{ get { return Get ("Screens/Popup/game_reconnect"); } }
			public static System.String game_reloadConfirm			{ get { return Get ("Screens/Popup/game_reloadConfirm"); } }
			public static System.String game_signGP			{ get { return Get ("Screens/Popup/game_signGP"); } }
			public static System.String game_userInfoFail			{ get { return Get ("Screens/Popup/game_userInfoFail"); } }
			public static System.String game_versionOutdated			{ get { return Get ("Screens/Popup/game_versionOutdated"); } }
			public static System.String gym_cantSwitch			{ get { return Get ("Screens/Popup/gym_cantSwitch"); } }
			public static System.String gym_changeSucceed			{ get { return Get ("Screens/Popup/gym_changeSucceed"); } }
			public static System.String item_deleteFail			{ get { return Get ("Screens/Popup/item_deleteFail"); } }
			public static System.String item_questUsing			{ get { return Get ("Screens/Popup/item_questUsing"); } }
			public static System.String item_saveFail			{ get { return Get ("Screens/Popup/item_saveFail"); } }
			public static System.String item_trainingUsing			{ get { return Get ("Screens/Popup/item_trainingUsing"); } }
			public static System.String item_used			{ get { return Get ("Screens/Popup/item_used"); } }
			public static System.String purchase_complete			{ get { return Get ("Screens/Popup/purchase_complete"); } }
			public static System.String purchase_confirm			{ get { return Get ("Screens/Popup/purchase_confirm"); } }
			public static System.String purchase_fail			{ get { return Get ("Screens/Popup/purchase_fail"); } }
			public static System.String purchase_noCash			{ get { return Get ("Screens/Popup/purchase_noCash"); } }
			public static System.String purchase_sellConfirm			{ get { return Get ("Screens/Popup/purchase_sellConfirm"); } }
			public static System.String purchase_sold			{ get { return Get ("Screens/Popup/purchase_sold"); } }
			public static System.String purchase_succeed			{ get { return Get ("Screens/Popup/purchase_succeed"); } }
			public static System.String purchase_trainerConfirm			{ get { return Get ("Screens/Popup/purchase_trainerConfirm"); } }
			public static System.String purchase_trainerSucceed			{ get { return Get ("Screens/Popup/purchase_trainerSucceed"); } }
			public static System.String reward_cantClaim			{ get { return Get ("Screens/Popup/reward_cantClaim"); } }
			public static System.String roaster_full			{ get { return Get ("Screens/Popup/roaster_full"); } }
			public static System.String secureWord			{ get { return Get ("Screens/Popup/secureWord"); } }
			public static System.String talents_needRecruit			{ get { return Get ("Screens/Popup/talents_needRecruit"); } }
			public static System.String trainer_hired			{ get { return Get ("Screens/Popup/trainer_hired"); } }
			public static System.String training_cantCollect			{ get { return Get ("Screens/Popup/training_cantCollect"); } }
			public static System.String training_failed			{ get { return Get ("Screens/Popup/training_failed"); } }
			public static System.String training_fighterOccupied			{ get { return Get ("Screens/Popup/training_fighterOccupied"); } }
			public static System.String training_fighterSelect			{ get { return Get ("Screens/Popup/training_fighterSelect"); } }
			public static System.String training_finishFail			{ get { return Get ("Screens/Popup/training_finishFail"); } }
			/// <summary>
			/// The numbered suffixes _1 and _2 make two distinct keys. Get is called separately for
			/// each, and nothing in this class joins them, so any combining of the pieces happens
			/// at the call site.
			/// </summary>
			public static System.String training_itemCantTrain_1			{ get { return Get ("Screens/Popup/training_itemCantTrain_1"); } }
			public static System.String training_itemCantTrain_2			{ get { return Get ("Screens/Popup/training_itemCantTrain_2"); } }
			public static System.String training_itemsOccupied			{ get { return Get ("Screens/Popup/training_itemsOccupied"); } }
			public static System.String training_missingItemTrainer			{ get { return Get ("Screens/Popup/training_missingItemTrainer"); } }
			public static System.String training_noItem			{ get { return Get ("Screens/Popup/training_noItem"); } }
			public static System.String training_noTrainer			{ get { return Get ("Screens/Popup/training_noTrainer"); } }
			public static System.String training_notEnoghTokens			{ get { return Get ("Screens/Popup/training_notEnoghTokens"); } }
			/// <summary>
			/// training_repeatFail_1 and training_repeatFail_2 follow the same pattern: each read
			/// is its own lookup, and no numbering logic exists here.
			/// </summary>
			public static System.String training_repeatFail_1			{ get { return Get ("Screens/Popup/training_repeatFail_1"); } }
			public static System.String training_repeatFail_2			{ get { return Get ("Screens/Popup/training_repeatFail_2"); } }
			public static System.String training_selectItemTrainer			{ get { return Get ("Screens/Popup/training_selectItemTrainer"); } }
			public static System.String training_started			{ get { return Get ("Screens/Popup/training_started"); } }
			/// <summary>
			/// The trainerCantTeach terms run from _1 to _3, three independent keys. A caller
			/// needing all three makes three GetTranslation calls.
			/// </summary>
			public static System.String training_trainerCantTeach_1			{ get { return Get ("Screens/Popup/training_trainerCantTeach_1"); } }
			public static System.String training_trainerCantTeach_2			{ get { return Get ("Screens/Popup/training_trainerCantTeach_2"); } }
			public static System.String training_trainerCantTeach_3			{ get { return Get ("Screens/Popup/training_trainerCantTeach_3"); } }
			public static System.String training_trainerNotEnoughSkills			{ get { return Get ("Screens/Popup/training_trainerNotEnoughSkills"); } }
			public static System.String training_trainerOccupied			{ get { return Get ("Screens/Popup/training_trainerOccupied"); } }
			public static System.String training_wrongItem			{ get { return Get ("Screens/Popup/training_wrongItem"); } }
			public static System.String training_wrongTrainer			{ get { return Get ("Screens/Popup/training_wrongTrainer"); } }
			/// <summary>
			/// The order of properties within a class has no effect on lookup. tutorial_skip placed
			/// among the training_ entries behaves the same as anywhere else in Screens_Popup.
			/// </summary>
			public static System.String tutorial_skip			{ get { return Get ("Screens/Popup/tutorial_skip"); } }
			public static System.String training_wrongTraining			{ get { return Get ("Screens/Popup/training_wrongTraining"); } }
			public static System.String UnfinishedQuests			{ get { return Get ("Screens/Popup/UnfinishedQuests"); } }
			public static System.String itemsBlocked			{ get { return Get ("Screens/Popup/itemsBlocked"); } }
			public static System.String confirmRefreshRecruits			{ get { return Get ("Screens/Popup/confirmRefreshRecruits"); } }
			/// <summary>
			/// ccu_limit_reached keeps its underscores inside the last segment, giving
			/// Screens/Popup/ccu_limit_reached.
			/// </summary>
			public static System.String ccu_limit_reached			{ get { return Get ("Screens/Popup/ccu_limit_reached"); } }
			public static System.String pathBlocked			{ get { return Get ("Screens/Popup/pathBlocked"); } }
			public static System.String itemBlockedEntrance			{ get { return Get ("Screens/Popup/itemBlockedEntrance"); } }
			public static System.String communityNewsHeader			{ get { return Get ("Screens/Popup/communityNewsHeader"); } }
			public static System.String needToSelectMore			{ get { return Get ("Screens/Popup/needToSelectMore"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Recruit
		public static class Screens_Recruit 
		{
			/// <summary>
			/// The single member reads Screens/Recruit/customFighter.
			/// </summary>
			public static System.String customFighter			{ get { return Get ("Screens/Recruit/customFighter"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Settings
		public static class Screens_Settings 
		{
			/// <summary>
			/// The single member reads Screens/Settings/authNotAvailable.
			/// </summary>
			public static System.String authNotAvailable			{ get { return Get ("Screens/Settings/authNotAvailable"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_SkillChangeScreen
		public static class Screens_SkillChangeScreen 
		{
			/// <summary>
			/// The single member reads Screens/SkillChangeScreen/fighterDataUnavailable.
			/// </summary>
			public static System.String fighterDataUnavailable			{ get { return Get ("Screens/SkillChangeScreen/fighterDataUnavailable"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Splash
		public static class Screens_Splash 
		{
			/// <summary>
			/// Each splash status is a separate key under Screens/Splash, and every read is a
			/// separate GetTranslation call. A caller that re-reads the same status repeatedly
			/// repeats the lookup each time.
			/// </summary>
			public static System.String build_account			{ get { return Get ("Screens/Splash/build_account"); } }
			public static System.String checking_bundles			{ get { return Get ("Screens/Splash/checking_bundles"); } }
			public static System.String connect_success			{ get { return Get ("Screens/Splash/connect_success"); } }
			public static System.String checking_server			{ get { return Get ("Screens/Splash/checking_server"); } }
			public static System.String connecting_server			{ get { return Get ("Screens/Splash/connecting_server"); } }
			public static System.String gym_items			{ get { return Get ("Screens/Splash/gym_items"); } }
			public static System.String loading_achievments			{ get { return Get ("Screens/Splash/loading_achievments"); } }
			public static System.String loading_activities			{ get { return Get ("Screens/Splash/loading_activities"); } }
			public static System.String loading_bundlesComplete			{ get { return Get ("Screens/Splash/loading_bundlesComplete"); } }
			/// <summary>
			/// loading_bundlesProgress is returned with applyParameters false, like the rest. A
			/// caller that wants a progress value in the text must insert it or call Get with the
			/// flag set.
			/// </summary>
			public static System.String loading_bundlesProgress			{ get { return Get ("Screens/Splash/loading_bundlesProgress"); } }
			public static System.String loading_fighters			{ get { return Get ("Screens/Splash/loading_fighters"); } }
			public static System.String loading_finishing			{ get { return Get ("Screens/Splash/loading_finishing"); } }
			public static System.String loading_guestCoaches			{ get { return Get ("Screens/Splash/loading_guestCoaches"); } }
			public static System.String loading_gym			{ get { return Get ("Screens/Splash/loading_gym"); } }
			public static System.String loading_gymScene			{ get { return Get ("Screens/Splash/loading_gymScene"); } }
			public static System.String loading_storage			{ get { return Get ("Screens/Splash/loading_storage"); } }
			public static System.String loading_trainers			{ get { return Get ("Screens/Splash/loading_trainers"); } }
			public static System.String loading_trainings			{ get { return Get ("Screens/Splash/loading_trainings"); } }
			public static System.String loading_user			{ get { return Get ("Screens/Splash/loading_user"); } }
			public static System.String prepearing_gym			{ get { return Get ("Screens/Splash/prepearing_gym"); } }
			public static System.String splash_tip			{ get { return Get ("Screens/Splash/splash_tip"); } }
			public static System.String loginning			{ get { return Get ("Screens/Splash/loginning"); } }
			public static System.String loading_gamedata			{ get { return Get ("Screens/Splash/loading_gamedata"); } }
			/// <summary>
			/// connecting_master_server and connecting_server are two distinct keys, so each status
			/// line is translated on its own.
			/// </summary>
			public static System.String connecting_master_server			{ get { return Get ("Screens/Splash/connecting_master_server"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Titles
		public static class Screens_Titles 
		{
			/// <summary>
			/// Several titles share a last segment with keys in other groups, such as friends with
			/// Game_Social.friends, or Maintenance with the Screens_Maintenance group. Each still
			/// resolves to its own key under Screens/Titles.
			/// </summary>
			public static System.String bank			{ get { return Get ("Screens/Titles/bank"); } }
			public static System.String bestFighter			{ get { return Get ("Screens/Titles/bestFighter"); } }
			public static System.String bestManager			{ get { return Get ("Screens/Titles/bestManager"); } }
			public static System.String campain			{ get { return Get ("Screens/Titles/campain"); } }
			public static System.String chat			{ get { return Get ("Screens/Titles/chat"); } }
			public static System.String coaches			{ get { return Get ("Screens/Titles/coaches"); } }
			public static System.String communityNews			{ get { return Get ("Screens/Titles/communityNews"); } }
			public static System.String design			{ get { return Get ("Screens/Titles/design"); } }
			public static System.String difficultySelect			{ get { return Get ("Screens/Titles/difficultySelect"); } }
			public static System.String equipment			{ get { return Get ("Screens/Titles/equipment"); } }
			public static System.String facilities			{ get { return Get ("Screens/Titles/facilities"); } }
			public static System.String fight			{ get { return Get ("Screens/Titles/fight"); } }
			public static System.String fighterSelect			{ get { return Get ("Screens/Titles/fighterSelect"); } }
			public static System.String friendFighterSelect			{ get { return Get ("Screens/Titles/friendFighterSelect"); } }
			public static System.String friendlyFight			{ get { return Get ("Screens/Titles/friendlyFight"); } }
			public static System.String friends			{ get { return Get ("Screens/Titles/friends"); } }
			public static System.String gameplan			{ get { return Get ("Screens/Titles/gameplan"); } }
			public static System.String gymBest			{ get { return Get ("Screens/Titles/gymBest"); } }
			public static System.String gymVsGym			{ get { return Get ("Screens/Titles/gymVsGym"); } }
			public static System.String highScore			{ get { return Get ("Screens/Titles/highScore"); } }
			public static System.String history			{ get { return Get ("Screens/Titles/history"); } }
			public static System.String information			{ get { return Get ("Screens/Titles/information"); } }
			public static System.String league			{ get { return Get ("Screens/Titles/league"); } }
			public static System.String manager			{ get { return Get ("Screens/Titles/manager"); } }
			public static System.String matchBreakdown			{ get { return Get ("Screens/Titles/matchBreakdown"); } }
			public static System.String opponentFound			{ get { return Get ("Screens/Titles/opponentFound"); } }
			public static System.String quest			{ get { return Get ("Screens/Titles/quest"); } }
			public static System.String quickMatch			{ get { return Get ("Screens/Titles/quickMatch"); } }
			public static System.String recruit			{ get { return Get ("Screens/Titles/recruit"); } }
			public static System.String roster			{ get { return Get ("Screens/Titles/roster"); } }
			public static System.String roundBreakdown			{ get { return Get ("Screens/Titles/roundBreakdown"); } }
			public static System.String selectMatchType			{ get { return Get ("Screens/Titles/selectMatchType"); } }
			public static System.String settings			{ get { return Get ("Screens/Titles/settings"); } }
			public static System.String shop			{ get { return Get ("Screens/Titles/shop"); } }
			public static System.String skills			{ get { return Get ("Screens/Titles/skills"); } }
			public static System.String social			{ get { return Get ("Screens/Titles/social"); } }
			public static System.String talents			{ get { return Get ("Screens/Titles/talents"); } }
			public static System.String tournament			{ get { return Get ("Screens/Titles/tournament"); } }
			public static System.String trainers			{ get { return Get ("Screens/Titles/trainers"); } }
			public static System.String training			{ get { return Get ("Screens/Titles/training"); } }
			public static System.String staffOverview			{ get { return Get ("Screens/Titles/staffOverview"); } }
			/// <summary>
			/// TopPoints and TopPrestige are capitalized as written in their literals. They are
			/// separate keys from Screens_Common.prestige, so changing the case in a literal
			/// changes the key being looked up.
			/// </summary>
			public static System.String TopPoints			{ get { return Get ("Screens/Titles/TopPoints"); } }
			public static System.String TopPrestige			{ get { return Get ("Screens/Titles/TopPrestige"); } }
			public static System.String Maintenance			{ get { return Get ("Screens/Titles/Maintenance"); } }
		}

		///--------------------------------------------------------------------------------
		// Screens_Tournament
		public static class Screens_Tournament 
		{
			/// <summary>
			/// Screens_Tournament.Remove reads Screens/Tournament/Remove, while Game_Common.Remove
			/// reads Game/Common/Remove. Callers choose between them by the qualifying class.
			/// </summary>
			public static System.String Mens			{ get { return Get ("Screens/Tournament/Mens"); } }
			public static System.String Womens			{ get { return Get ("Screens/Tournament/Womens"); } }
			public static System.String Semi			{ get { return Get ("Screens/Tournament/Semi"); } }
			public static System.String Quarter			{ get { return Get ("Screens/Tournament/Quarter"); } }
			public static System.String Final			{ get { return Get ("Screens/Tournament/Final"); } }
			public static System.String Join			{ get { return Get ("Screens/Tournament/Join"); } }
			public static System.String Leave			{ get { return Get ("Screens/Tournament/Leave"); } }
			public static System.String Remove			{ get { return Get ("Screens/Tournament/Remove"); } }
			public static System.String Add			{ get { return Get ("Screens/Tournament/Add"); } }
			/// <summary>
			/// Tournament_Joined keeps its underscore inside the last segment, so the key is
			/// Screens/Tournament/Tournament_Joined and not a deeper folder.
			/// </summary>
			public static System.String Tournament_Joined			{ get { return Get ("Screens/Tournament/Tournament_Joined"); } }
		}

		///--------------------------------------------------------------------------------
		// Tutorial_Steps
		public static class Tutorial_Steps 
		{
			/// <summary>
			/// Tutorial_Steps maps to the folder path Tutorial/Steps, so this reads
			/// Tutorial/Steps/message_enter_name. As elsewhere, the underscores in the property
			/// name stay inside the last segment.
			/// </summary>
			public static System.String message_enter_name			{ get { return Get ("Tutorial/Steps/message_enter_name"); } }
		}
	}
}
