namespace Common.Enums
{
    /// <summary>
    /// Move outcome
    /// </summary>
    public enum MoveOutcomeEnum
    {
        None = 0,
        Try,
        Miss,
        Block,
        Crit,
        Success

    }

    /// <summary>
    /// Defines the type of the fight
    /// </summary>
    public enum FightType
    {
        /// <summary>
        /// Quick fight - no restrictions
        /// </summary>
        QuickFight=0,
        /// <summary>
        /// Campaign fight - only for campaign members
        /// </summary>
        Campaign=1,
        /// <summary>
        /// Gym vs Gym - only for Gym vs Gym members
        /// </summary>
        GymVsGym=2,        
        /// <summary>
        /// Tournament fight - only for tournament fighters
        /// </summary>
        CompetitiveFighterVsFighter = 3,
        /// <summary>
        /// Gym vs Gym Competitive - only for Gym vs Gym members
        /// </summary>
        CompetitiveGymVsGym = 4
    }

    /// <summary>
    /// Defines the move groups
    /// </summary>
    public enum MoveGroup : byte
    {
        /// <summary>
        /// Punches
        /// </summary>
        Punches = 1,
        /// <summary>
        /// Kicks
        /// </summary>
        Kick = 2,
        /// <summary>
        /// Knees
        /// </summary>
        Knees = 3,
        /// <summary>
        /// Takedowns
        /// </summary>
        Takedown = 4,
        /// <summary>
        /// Submissions
        /// </summary>
        Submission = 5,
        /// <summary>
        /// Clinch
        /// </summary>
        Clinchwork = 6,
        /// <summary>
        /// Advanced kicks
        /// </summary>
        AdvancedKicks = 7,
        /// <summary>
        /// Elbows
        /// </summary>
        Elbows=8,
        /// <summary>
        /// Ground moves
        /// </summary>
        GroundGrappling = 9,
        /// <summary>
        /// Submission defense
        /// </summary>
        SubmissionDefenseAndEscape = 10,
        /// <summary>
        /// Takedown defense
        /// </summary>
        TakedownDefense = 11,

        /// <summary>
        /// Generic
        /// </summary>
        Generic = 12,

        // groups the fight breakdown shows (BreakdownScore)
        Clinch = Clinchwork,
        Submissions = Submission,
        TakedownsThrowsTrips = Takedown,
        Head = 13,
        Body = 14,
        HeadLegKickCombo = 15,
        BodyLegKickCombo = 16,
        HeadTakedownCombo = 17
    }

    /// <summary>
    /// Tournament types enumeration
    /// </summary>
    public enum TournamentTierType
    {
        /// <summary>
        /// Online class tournament type
        /// </summary>
        Amateaur=0,
        /// <summary>
        /// Professional tournament type
        /// </summary>
        Professional=1
    }

    /// <summary>
    /// Fighter participation type in tournament
    /// </summary>
    public enum TournamentWithdrawalMode
    {
        /// <summary>
        /// Tournament drops it
        /// </summary>
        ByTournament=1,
        /// <summary>
        /// Fighter drops it
        /// </summary>
        ByFighters=0
    }


    /// <summary>
    /// Status which is used on server and client side
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Nothing happens!     
        /// </summary>
        None = 0,
        /// <summary>
        /// Fighter is in the gym and actively training!
        /// </summary>
        Training = 1,
        /// <summary>
        /// Resting! Nothing is happening.                                   
        /// </summary>
        Resting = 2,
        /// <summary>
        /// Gym vs. Gym Suspended!                            
        /// </summary>
        GymVSGymSuspended = 3
    }

    /// <summary>
    /// Defines the effect group
    /// </summary>
    public enum TacticEffectGroup
    {
        initiative = 1,
        incoming_damage =2,
        outgoing_damage =3,
        combo_chance = 4,
        vulnerability_to_takedowns =5,
        energy_regeneration =6,
        loose_initiative_previous_fails =7,
        success_of_escape_moves =8,
        chance_of_being_struck_by_strike =9,
        incoming_damage_from_strikes =10,
        initiative_temporary_when_opponent_fails_strike=11,
        chance_of_being_struck_by_kicks = 12,
        incoming_damage_from_kicks = 13,
        chance_of_being_struck_by_knees = 14,
        incoming_damage_from_knees = 15,
        chance_of_being_struck_by_submission = 16,
        chance_of_being_struck_by_advancedkicks = 17,
        incoming_damage_from_advancedkicks = 18,
        chance_of_being_struck_by_elbows = 19,
        incoming_damage_from_elbows = 20

    }
}
