#region

using System;
using System.Linq;

#endregion

namespace Common.Enums
{
	/// <summary>
	/// Represents the server constants.
	/// </summary>
	public enum ConfigTypes
	{
		/// <summary>
		/// Health regeneration per second
		/// </summary>
		health_regeneration_per_second = 1,
		/// <summary>
		/// Round max time
		/// </summary>
		round_max_time,
		/// <summary>
		/// Health regeneration strength increase
		/// </summary>
		health_regeneration_strength_increase,
		/// <summary>
		/// Combo frequency
		/// </summary>
		combo_frequency,
		/// <summary>
		/// Resting time for quick match
		/// </summary>
		restingtime_quickmatch,
		/// <summary>
		/// Maximum total skills
		/// </summary>
		maximum_total_skills = 7,
		/// <summary>
		/// Maximum individual skills
		/// </summary>
		maximum_individual_skills,
		/// <summary>
		/// Fighters health
		/// </summary>
    	fighters_health,
		/// <summary>
		/// Complete resting fee
		/// </summary>
		complete_resting_fee,
		/// <summary>
		/// Total agility influence
		/// </summary>
		total_agility_influence,
		/// <summary>
		/// Clinch max influence percent
		/// </summary>
		clinch_max_influence_percent,
		/// <summary>
		/// Ground grappling max influence percent
		/// </summary>
		ground_grappling_max_influence_percent,
		/// <summary>
		/// Daze chance
		/// </summary>
		daze_chance,
		/// <summary>
		/// Gold update frequency seconds
		/// </summary>
		gold_update_frequency_seconds,
		/// <summary>
		/// Popularity update frequency seconds
		/// </summary>
		popularity_update_frequency_seconds,
		/// <summary>
		/// Bonus points from training precent
		/// </summary>
		bonus_points_from_training_precent,
		/// <summary>
		/// Bonus points lifetime seconds
		/// </summary>
		bonus_points_lifetime_seconds,
		/// <summary>
		/// Random gym vs gym suspension time
		/// </summary>
		random_gym_vs_gym_suspension_time,
		/// <summary>
		/// Random gvg response wait time
		/// </summary>
		random_gvg_response_wait_time,
		/// <summary>
		/// Random gym vs gym fights interval short
		/// </summary>
		random_gym_vs_gym_fights_interval_short,
		/// <summary>
		/// Random gym vs gym fights interval long
		/// </summary>
		random_gym_vs_gym_fights_interval_long = 34,
		/// <summary>
		/// Random gym vs gym find opponent duration
		/// </summary>
		random_gym_vs_gym_find_opponent_duration = 22,
		/// <summary>
		/// Random gym vs gym count of players without waiting time
		/// </summary>
		random_gym_vs_gym_count_of_players_no_waiting_time,
		/// <summary>
		/// Chance of legendary talent
		/// </summary>
		chance_of_legendary_talent,
		/// <summary>
		/// Skill points [level 1] slot 1,
		/// </summary>
		skillpoints_level_slot_1,
		/// <summary>
		/// Skill points [level 1] slot 2,
		/// </summary>
		skillpoints_level_slot_2,
		/// <summary>
		/// Skill points [level 1] slot 3,
		/// </summary>
		skillpoints_level_slot_3,
		/// <summary>
		/// Skill points [level 1] slot 4,
		/// </summary>
		skillpoints_level_slot_4,
		/// <summary>
		/// Skill points [level 1] slot 5,
		/// </summary>
		skillpoints_level_slot_5,
		/// <summary>
		/// Skill points [level 1] slot 6,
		/// </summary>
		skillpoints_level_slot_6,
		/// <summary>
		/// Daze time (in rounds)
		/// </summary>
		daze_moves_duration,
		/// <summary>
		/// Daze damage power (id, cant be changes)
		/// </summary>
		daze_damage,
		/// <summary>
		/// Daze initiative power (id, cant be changed
		/// </summary>
		daze_initiative,
		/// <summary>
		/// Good chat. It will be count of messages that would be shown on client side.
		/// <example> 
		///  Clients (user) will be able to see 50 messages. (this include regional chat messages and global chat messages, so regional will be 25 and regional 25)
		/// </example>
		/// </summary>
		regional_chat_messages_count = 35,
		/// <summary>
		/// Poor chat, users send this amount of complians to block chat at all.
		/// </summary>
		complains_count_to_block_chat,
		/// <summary>
		/// The max members count difference for the gym vs gym fights
		/// </summary>
		max_negative_members_difference,
		/// <summary>
		/// The max period to wait before automatic popularity looses.
		/// </summary>
		popularity_loose_max_period_in_minutes,
		/// <summary>
		/// The max period in minutes for stash additions.
		/// </summary>
		stash_add_max_period_in_minutes,		
		/// <summary>
		/// The max period of member looses.
		/// </summary>
		members_loose_max_period = 41,
		/// <summary>
		/// The period of members looses.
		/// </summary>
		members_loose_period_in_minutes,
		/// <summary>
		/// The count of members lose each period.
		/// </summary>
		members_loose_count_per_period,
		/// <summary>
		/// Maximum submissions level. After this level submission move should be blocked in tactics
		/// </summary>
		max_submission_level,
		/// <summary>
		/// Time while coache is in cellar
		/// </summary>
		guest_coach_hire_duration,
		/// <summary>
		/// Elo points multiplication coeficient
		/// </summary>
		elo_rating_coef,
		/// <summary>
		/// Fight delay time between the moves in miliseconds
		/// </summary>
		delay_btw_fight_moves,
		/// <summary>
		/// Default elo raiting value
		/// </summary>
		elo_rating_default,
		/// <summary>
		/// Total skill point for figter recruit manually.
		/// </summary>
		total_skill_point_for_figter_recruit_manually,
		/// <summary>
		/// Max energy for all fighters
		/// </summary>
		max_energy,
        /// <summary>
        /// Name change currency
        /// </summary>
        name_change_currency = 52,
        /// <summary>
        /// Name change price
        /// </summary>
        name_change_price,
        /// <summary>
        /// Gender change currency
        /// </summary>
        gender_change_currency,
        /// <summary>
        /// Gender change price
        /// </summary>
        gender_change_price,
        /// <summary>
        /// KinType change currency
        /// </summary>
        skintype_change_currency,
        /// <summary>
        /// KinType change price
        /// </summary>
        skintype_change_price
    }
}
