/*
 * Holds shared game numbers and the string keys that name data fields for fighters, gyms, fights,
 * items, talents and players. The class has no behaviour: code reads these members by name, so
 * each string's exact value, not the member name, has to match the data. The first four members
 * are static readonly and are read at run time. Every other member is a const, and its value is
 * copied into the code that uses it when that code is compiled.
 */
namespace Common.Helpers
{
	/// <summary>
	/// Only static members are declared, so an instance of this class carries no state.
	/// </summary>
	public class BaseConstants
	{
		/// <summary>
		/// This is static readonly rather than const, so code in other assemblies reads the current
		/// field value at run time instead of a copy taken when it was compiled.
		/// </summary>
		public static readonly int Fight_Gym_MaxFighters = 7;
		/// <summary>
		/// Fight_GymDuration1 and Fight_GymDuration2 are two duration values paired together, and
		/// nothing here sets their unit.
		/// </summary>
		public static readonly int Fight_GymDuration1 = 4;
		public static readonly int Fight_GymDuration2 = 8;
		public static readonly int SKILLS_BASE_START = 100;

		/// <summary>
		/// Key values are case-sensitive text. Most are lower-case snake_case, but several use
		/// capitals or camelCase, so changing the case when matching would stop those entries from
		/// matching.
		/// </summary>
		public const string ACQUISITION_PRICE_GOLD = "acquisition_price_gold";
		public const string ACQUISITION_PRICE_TOKEN = "acquisition_price_token";
		public const string ACTIVATION_TIME = "activation_time";
		public const string ACTIVITIES = "activities";
		public const string ADD_DURATION = "add_duration";
		public const string ADVANCED_KICKS = "advanced_kicks";
		public const string AGE = "age";
		public const string AGILITY = "agility";
		public const string ALL_BANK_ITEMS = "all_bank_items";
		public const string ALL_FIGHTERS = "all_fighters";
		public const string ALL_GUEST_COACHES = "all_guest_coaches";
		public const string ALL_GYM_TYPES = "all_gym_types";
		public const string ALL_ITEM_CATEGORIES = "all_item_categories";
		public const string ALL_ITEMS = "all_items";
		/// <summary>
		/// The member name is spelled TRESHOLDS but the value is spelled "all_slots_thresholds".
		/// </summary>
		public const string ALL_SLOTS_TRESHOLDS = "all_slots_thresholds";
		public const string ALL_TACTICS = "all_tactics";
		public const string ALL_TRAINERS = "all_trainers";
		public const string ALL_TRAINING_TYPES = "all_training_types";
		public const string ATTACKER_ID = "attacker_id";
		public const string ATTEMPTS = "attempts";
		public const string BASIC_STATS = "basic_stats";
		public const string BIOGRAPHY = "biography";
		public const string BOUGHT_ITEMS = "bought_items";
		public const string CAN_CHOOSE_FIGHTER = "can_choose_fighter";

		public const string CHANGE = "change";
		public const string CHOOSE_FIGHTER_COUNTDOWN = "choose_fighter_countdown";
		public const string CITY = "city";
		public const string CLINCH_WORK = "clinchwork";
		public const string COLLECTABLE = "collectable";
		/// <summary>
		/// Unlike the keys around it, this value is upper-case and ends with an exclamation mark,
		/// and it matches only that exact text.
		/// </summary>
		public const string COMPLETED = "COMPLETED!";
		public const string CONDITION = "condition";

		public const string COOLDOWN = "cooldown";
		public const string COST_AMOUNT = "cost_amount";
		public const string COST_GOLD = "cost_gold";
		public const string COST_TOKEN = "cost_token";
		/// <summary>
		/// COST_TOKEN and COST_TOKENS are distinct keys that differ only in the trailing s.
		/// </summary>
		public const string COST_TOKENS = "cost_tokens";
		public const string CREATED = "created";
		/// <summary>
		/// The value "Crit" is short and capitalised, unlike its member name.
		/// </summary>
		public const string CRITICAL_HIT = "Crit";
		public const string CURRENCY_UNIT = "currency_unit";
		public const string DAMAGE = "damage";
		public const string DATA = "data";
		public const string DATE = "date";

		public const string DATE_TIME = "date_time";
		/// <summary>
		/// This member name is lower-case, like kotko, record, records and submission, and has to
		/// be referred to by exactly this spelling.
		/// </summary>
		public const string decision = "decision";
		public const string DEFEATED_FIGHTERS = "defeated_fighters";
		public const string DEFENDER_ID = "defender_id";
		public const string DESCRIPTION = "description";
		public const string DISCIPLINE = "discipline";
		public const string DISPLAY_NAME = "display_name";
		/// <summary>
		/// This is a float rather than a key string; with MAX_ITEM_POINTS it is one of the two
		/// non-string consts.
		/// </summary>
		public const float DRAG_DIST = 10f;
		public const string DRAWS = "draws";
		public const string DURATION = "duration";

		public const string ECONOMY = "economy";
		public const string EFFICIENCY = "efficiency";
		public const string ELBOWS = "elbows";
		public const string ENERGY = "energy";
		public const string EVENTS = "events";
		public const string FIGHT = "fight";
		public const string FIGHT_RESULT = "fight_result";
		public const string FIGHT_ROUNDS = "fight_rounds";
		public const string FIGHT_STEP_STATS = "fight_step_stats";
		public const string FIGHT_STEPS = "fight_steps";
		public const string FIGHT_TIME = "fight_time";
		public const string FIGHTER = "fighter";
		public const string FIGHTER_ID = "fighter_id";
		/// <summary>
		/// FIGHTER, FIGHTER_ID and FIGHTERS are separate keys, so the singular and plural forms are
		/// not interchangeable.
		/// </summary>
		public const string FIGHTERS = "fighters";
		/// <summary>
		/// FIGHTING and TRAINING are capitalised words, so they differ from lower-case keys such as
		/// FIGHT.
		/// </summary>
		public const string FIGHTING = "Fighting";
		public const string FILE_NAME = "file_name";
		public const string FIRST_NAME = "first_name";
		/// <summary>
		/// FIRST_NAME and FIRSTNAME are different keys in snake_case and camelCase, so picking the
		/// wrong one matches a different field. LAST_NAME and LASTNAME pair the same way.
		/// </summary>
		public const string FIRSTNAME = "firstName";

		public const string GOLD = "gold";
		public const string GOLD_STASH = "gold_stash";
		public const string GOLD_UPKEEP = "gold_upkeep";
		public const string GOT_POPULARITY = "got_popularity";
		public const string GROUND_GRAPPLING = "ground_grappling";
		public const string GROUND_GRAPPLING_POSITIONS = "ground_grappling_positions";
		public const string GUEST_COACH = "guest_coach";
		public const string GUEST_COACH_ID = "guest_coach_id";
		public const string GYM = "gym";
		public const string GYM_ID = "gym_id";
		public const string GYM_ITEM_ID = "gym_item_id";
		/// <summary>
		/// Its value is null rather than text, unlike the other string constants.
		/// </summary>
		public const string GYM_TRAINER = null;

		public const string GYM_TYPE = "gym_type";
		public const string GYM_VS_GYM_GROUP = "gym_vs_gym_group";
		public const string GYM_VS_GYM_NOTIFICATIONS = "gym_vs_gym_notifications";
		public const string HEALTH = "health";
		public const string HEIGHT = "height";
		public const string HIGH_KICKS = "high_kicks";
		public const string HIRED_FIGHTERS = "hired_fighters";
		public const string HIRED_TRAINERS = "hired_trainers";
		public const string HP = "hp";

		public const string ID = "id";
		public const string IN_USE = "in_use";
		public const string INFO = "info";
		public const string ITEM_CATEGORY_ID = "item_category_id";
		public const string ITEM_ID = "item_id";
		public const string ITEMS = "items";
		public const string KICK = "kick";
		public const string KICK_DEFENSE = "kick_defense";
		/// <summary>
		/// The value is the plural "knees_defense" though the member name is singular.
		/// </summary>
		public const string KNEE_DEFENSE = "knees_defense";
		public const string KNEES = "knees";
		public const string KO_WINS = "ko_wins";
		public const string kotko = "kotko";

		public const string LAST_NAME = "last_name";
		public const string LASTNAME = "lastName";
		public const string LOCATION = "location";
		public const string LOSER_NAME = "loser_name";
		public const string LOSSES = "losses";
		public const string LOW_KICKS = "low_kicks";

		/// <summary>
		/// This is a plain int limit of 250 rather than a key.
		/// </summary>
		public const int MAX_ITEM_POINTS = 250;
		public const string MEMBER_COUNT = "member_count";
		public const string MEMBERS_LIMIT = "members_limit";
		public const string MIN_POPULARITY_REQUIRED = "min_popularity_required";
		public const string MOVE_DURATION = "move_duration";
		public const string MOVE_GROUPS_USED = "move_groups_used";
		public const string MOVE_NAME = "move_name";
		public const string MOVE_OUTCOME = "move_outcome";

		public const string NAME = "name";
		public const string NATIONALITY = "nationality";
		public const string NEW_VALUE = "new_value";

		public const string OLD_VALUE = "old_value";
		public const string OPPONENT_CURRENT_FIGHTER = "opponent_current_fighter";
		public const string OPPONENT_FIGHTERS = "opponent_fighters";
		public const string OPPONENT_SCORE = "opponent_score";
		public const string OPPONENTS = "opponents";
		public const string OUTCOME_MESSAGE = "outcome_message";

		public const string PERSONNEL_LIMIT = "personnel_limit";
		public const string PLAYER = "player";
		public const string PLAYER_INFO = "player_info";
		public const string PLAYERS = "players";
		public const string POINTS = "points";
		public const string POINTS_WINS = "points_wins";
		public const string POPULARITY = "popularity";
		public const string PORTRAIT = "portrait";
		/// <summary>
		/// The three portrait position values are bare words without a portrait prefix.
		/// </summary>
		public const string PORTRAIT_BOTTOM = "bottom";

		public const string PORTRAIT_MIDDLE = "middle";
		public const string PORTRAIT_TOP = "top";
		public const string POSITION = "position";
		public const string PRICE_GOLD = "price_gold";
		public const string PRIORITY = "priority";
		public const string PUNCHES = "punches";

		public const string RECEIVE_AMOUNT = "receive_amount";
		public const string RECEIVE_TYPE = "receive_type";
		public const string RECEIVED = "received";
		public const string record = "record";
		public const string records = "records";
		public const string ROTATION = "rotation";
		public const string ROUND_BREAKDOWNS = "round_breakdowns";
		public const string ROUND_MAX_TIME = "round_max_time";

		/// <summary>
		/// The SELF_ keys mirror the OPPONENT_ keys for the other side: current fighter, fighter
		/// list and score.
		/// </summary>
		public const string SELF_CURRENT_FIGHTER = "self_current_fighter";
		public const string SELF_FIGHTERS = "self_fighters";
		public const string SELF_SCORE = "self_score";
		public const string SERVICE_DATA = "service_data";
		public const string SITUATION = "situation";
		public const string SKILL = "skill";
		public const string SKILLPOINTS = "skillpoints";
		public const string SKILLPOINTS_LEVEL_SLOT = "skillpoints_level_slot";
		public const string SKILLS = "skills";
		public const string SPACE_LIMIT = "space_limit";
		public const string SPACE_USED = "space_used";
		public const string START_TIME = "start_time";
		public const string STASHES = "stashes";
		public const string STATUS = "status";
		public const string STRENGTH = "strength";
		public const string STRIKE_DEFENSE = "strike_defense";
		/// <summary>
		/// Both submission and SUBMISSION hold the same string, so either member matches the same
		/// field.
		/// </summary>
		public const string submission = "submission";
		public const string SUBMISSION = "submission";
		/// <summary>
		/// The value is the long "advanced_submission_defense_and_escape" rather than the member
		/// name in snake case.
		/// </summary>
		public const string SUBMISSION_DEFENSE = "advanced_submission_defense_and_escape";
		public const string SUBMISSION_LEVEL = "submission_level";
		public const string SUBMISSION_WINS = "submission_wins";
		public const string SUBMISSIONS = "submissions";
		public const string SUCCESS = "success";
		public const string SURNAME = "surname";

		/// <summary>
		/// The value "Gameplan" is capitalised and unrelated in spelling to the member name.
		/// </summary>
		public const string TACTICS = "Gameplan";
		public const string TAKE_DOWN = "takedown";
		public const string TAKE_DOWN_DEFENSE = "takedown_defense";
		/// <summary>
		/// TALENTS holds "opened_slots". TALENTS_DESCRIPTION, TALENTS_NAME and TALENTS_TYPE share
		/// their values with DESCRIPTION, NAME and TYPE, so those pairs match the same fields.
		/// </summary>
		public const string TALENTS = "opened_slots";
		public const string TALENTS_ACTIVE = "active";
		public const string TALENTS_DESCRIPTION = "description";
		public const string TALENTS_GROUP = "group";
		public const string TALENTS_ID = "fighter_talent_id";
		public const string TALENTS_NAME = "name";
		public const string TALENTS_SLOT_NUMBER = "slot_number";

		public const string TALENTS_SLOT_TYPE = "slot_type";
		public const string TALENTS_TYPE = "type";
		public const string TIER = "tier";
		public const string TITLE = "title";
		public const string TOKENS = "tokens";
		public const string TOTAL_ATTEMPTS = "total_attempts";
		public const string TOTAL_SKILL_POINTS = "total_skill_points";
		public const string TOTAL_SUCCESSES = "total_successes";
		public const string TRAINER_ID = "trainer_id";
		public const string TRAINERS = "trainers";
		public const string TRAINING = "Training";
		public const string TRAINING_FEE = "training_fee";
		public const string TRAINING_TIME_REDUCE_PERCENT = "training_time_reduce_percent";
		public const string TRAINING_TYPE = "training_type";
		public const string TRAINING_TYPES = "training_types";
		public const string TRY_MESSAGE = "try_message";
		public const string TYPE = "type";

		public const string WEIGHT = "weight";
		public const string WEIGHT_CLASS = "weight_class";
		public const string WIN_TYPE = "win_type";
		public const string WINNER_GYM_ID = "winner_gym_id";
		public const string WINNER_ID = "winner_id";
		public const string WINNER_NAME = "winner_name";
		public const string WINS = "wins";
		public const string XTOKEN = "xtoken";

		public const string YOU_WON = "you_won";
	}
}
