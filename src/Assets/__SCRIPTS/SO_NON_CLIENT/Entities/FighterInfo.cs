/*
 * Client model of one fighter built from a simple DTO and an additional DTO. Assigning the
 * additional DTO rebuilds cached tactic, skill and talent collections, which the Update methods
 * then edit in place. The training, resting and preparing flags share one activity value and raise
 * ActivityChanged on every set. Identity, level and win percentages come from the simple DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common.Enums;
using Common.Helpers;
using Common.Operations.DataTransferObjects;

namespace Assets.Scripts.User
{
    public class FighterInfo : IconManagerElement
    {
        #region Fields
        /// <summary>
        /// Only one activity is held at a time, so at most one of IsTraining, IsResting and
        /// IsPreparing is true.
        /// </summary>
        private FighterActivity currentActivity = FighterActivity.NONE;

        public FighterSimpleDTO fighterSimpleDTO;
        private FighterAdditionalDTO _fighterAdditionalDTO;

        public Texture PortraitTexture;

        private TrainingDTO _trainingDTO;

        /// <summary>
        /// Maps storage tactic id to priority, as filled by FillTactics.
        /// </summary>
        Dictionary<byte, object> tactics = new Dictionary<byte, object>();
        List<TalentDTO> talents = new List<TalentDTO>();
        List<FighterSkillDTO> skills = new List<FighterSkillDTO>();
        #endregion Fields
        #region Constructors
        public FighterInfo() { }

        public FighterInfo(FighterSimpleDTO fitherSimple) 
        {
            this.fighterSimpleDTO = fitherSimple;
        }

        public FighterInfo(FighterSimpleDTO fitherSimple, FighterAdditionalDTO AdditionalDTO) 
        {
            this.fighterSimpleDTO = fitherSimple;
            // This assigns through the property, so the caches are filled too.
            this.fighterAdditionalDTO = AdditionalDTO;
        }

	    /// <summary>
	    /// Builds both DTOs from JSON data. FighterAppearance[0] is read directly, so an empty
	    /// appearance list throws. The new fighter starts with no stats, talents or move
	    /// statistics.
	    /// </summary>
	    public FighterInfo(FighterInfoJsonData fighterData, bool isRecruited)
	    {
		    Dictionary<AppearanceTypes, byte> fAppearance = new Dictionary<AppearanceTypes, byte>();

		    foreach(AppearanceTypes type in Enum.GetValues(typeof(AppearanceTypes)))
		    {
			    // An appearance type is included only if its numeric value is below the list
			    // length. For example, three entries cover the types valued 0, 1 and 2.
			    if(fighterData.FighterInfo.FighterAppearance.Count > (byte)type)
				    fAppearance.Add(type, fighterData.FighterInfo.FighterAppearance[(byte)type]);
		    }

		    FighterInfoDTO fighterInfo = new FighterInfoDTO(
			    fighterData.FighterInfo.Name,
			    fighterData.FighterInfo.Surname,
			    fighterData.FighterInfo.NationalityID,
			    fighterData.FighterInfo.FighterAppearance[0],
			    (short)fighterData.FighterInfo.CityID,
			    1,
			    fighterData.FighterInfo.Weight,
			    fighterData.FighterInfo.Height,
			    fighterData.FighterInfo.Age,
			    AppearanceHelper.Serialize(fAppearance),
			    fighterData.FighterInfo.FighterAppearance[0]);

		    List<FighterStatisticsSimpleDTO> stats = new List<FighterStatisticsSimpleDTO>();

		    this.fighterSimpleDTO = new FighterSimpleDTO(
			    fighterData.FighterInfo.ID, 
			    null, 
			    fighterData.FighterInfo.Association, 
			    isRecruited, 
			    fighterInfo,
			    stats,
			    0,
			    100,
			    100,
			    false);
		    List<TacticDTO> tacticArray = new List<TacticDTO>();
		    foreach(FighterTacticsEntryJson tactic in fighterData.FighterTactics)
			    tacticArray.Add(new TacticDTO(tactic.StorageTacticId, tactic.Value));

		    List<FighterSkillDTO> skillArray = new List<FighterSkillDTO>();
		    foreach(FighterSkillsEntryJson skill in fighterData.FighterSkills)
			    skillArray.Add(new FighterSkillDTO(skill.SkillId, skill.SkillPoints));

		    List<TalentDTO> talentsArray = new List<TalentDTO>();

		    List<FighterMoveStatisticDTO> moveStats = new List<FighterMoveStatisticDTO>();

		    // This assignment goes through the property setter, which fills the tactic and skill
		    // caches from these lists.
		    this.fighterAdditionalDTO = new FighterAdditionalDTO(fighterData.FighterInfo.ID, tacticArray, moveStats, skillArray, talentsArray);
		
	    }

        #endregion Constructors
        #region Properties
        public FighterAdditionalDTO fighterAdditionalDTO
        {
            get { return _fighterAdditionalDTO; }
            set
            {
                // The caches are cleared first, so assigning null leaves them empty.
                tactics.Clear();
                skills.Clear();
                talents.Clear();

                _fighterAdditionalDTO = value;
                if (_fighterAdditionalDTO != null)
                {
                    skills = _fighterAdditionalDTO.GetFighterSkills().ToList();
                    FillTactics();
                    talents = fighterAdditionalDTO.GetFighterTalents().ToList();
                }
            }
        }

        public event ActivityInterruptedEventHandler ActivityChanged;

        /// <summary>
        /// ID and IconID both need fighterSimpleDTO to be set, which the parameterless constructor
        /// does not do.
        /// </summary>
        public long ID
        {
            get
            {
                return fighterSimpleDTO.Id;
            }
        }

        public long IconID
        {
            get { return fighterSimpleDTO.Id; }
        }        
        
        public TrainingDTO TrainingDTO
        {
            get
            {
                return this._trainingDTO;
            }
        }

        public bool IsRecruited
        {
            get
            {
                return fighterSimpleDTO.IsRecruited;
            }
        }

        public int Level
        {
            get
            {
                // Level is computed from the skills on the simple DTO, not from the cached Skills
                // list.
                return FighterSkillHelper.GetFighterLevel(this.fighterSimpleDTO.Skills, null);
            }
        }

        #endregion Properties
        #region Public methods
        public bool IsTraining
        {
            get { return this.currentActivity == FighterActivity.TRAINING; }
            set
            {
                // True sets training. False clears the activity only when it is training, so a
                // resting fighter stays resting.
                this.currentActivity = value
                           ? FighterActivity.TRAINING
                           : (this.currentActivity == FighterActivity.TRAINING ? FighterActivity.NONE : this.currentActivity);
                // The training DTO is cleared on every set, so SetTrainingDTO must be called after
                // IsTraining is set to true.
                this._trainingDTO = null;
                if (this.ActivityChanged != null)
                {
                    this.ActivityChanged();
                }
                
            }
        }

        public void SetTrainingDTO(TrainingDTO dto)
        {
            this._trainingDTO = dto;
        }
        #endregion Public methods
        public bool IsResting
        {
            get { return this.currentActivity == FighterActivity.RESTING; }
            set
            {
                // Follows the same rule as IsTraining. False clears the activity only when it is
                // resting, and the training DTO is kept.
                this.currentActivity = value
                           ? FighterActivity.RESTING
                           : (this.currentActivity == FighterActivity.RESTING ? FighterActivity.NONE : this.currentActivity);
                if (this.ActivityChanged != null)
                {
                    this.ActivityChanged();
                }
            }
        }

        public bool IsPreparing
        {
            get { return this.currentActivity == FighterActivity.PREPARING; }
            set
            {
                this.currentActivity = value
                           ? FighterActivity.PREPARING
                           : (this.currentActivity == FighterActivity.PREPARING ? FighterActivity.NONE : this.currentActivity);
                if (this.ActivityChanged != null)
                {
                    this.ActivityChanged();
                }
            }
        }

        public Dictionary<byte, object> Tactics
        {
            get
            {

                // The cache is refilled lazily if it is empty.
                if (tactics.Count == 0 && fighterAdditionalDTO != null)
                {
                    FillTactics();
                }

                // Key 0 is removed on every read, so it is never returned. The live dictionary is
                // returned, so callers' changes edit the cache.
                if (tactics.ContainsKey(0))
                {
                    tactics.Remove(0);
                }

                return tactics;
            }
        }
        
        void FillTactics()
        {
            foreach (TacticDTO tacticDTO in this.fighterAdditionalDTO.GetFighterTactics())
            {
                // If an id appears more than once, the first entry wins.
                if (!tactics.ContainsKey(tacticDTO.StorageTacticId))
                {
                    tactics.Add(tacticDTO.StorageTacticId, tacticDTO.Priority);
                }
            }
        }        
        
        /// <summary>
        /// Inserts the priority or overwrites it, so the latest call wins.
        /// </summary>
        public void UpdateTactics(byte tacticId, byte priority)
        {
            if (!tactics.ContainsKey(tacticId))
            {
                tactics.Add(tacticId, priority);
            }
            else
            {
                tactics[tacticId] = priority;
            }
        }

        public List<TalentDTO> Talents
        {
            get
            {
                // A fighter that really has no talents re-reads the DTO on every access.
                if (talents.Count == 0 && fighterAdditionalDTO != null)
                {
                    talents = fighterAdditionalDTO.GetFighterTalents().ToList();
                }
                return talents;
            }
        }

        public List<FighterSkillDTO> Skills
        {
            get
            {
                if (skills.Count == 0 && fighterAdditionalDTO != null)
                {
                    skills = fighterAdditionalDTO.GetFighterSkills().ToList();
                }
                return skills;
            }
        }

        public void UpdateTalents(FighterTalentDTO fighterTalentDTO)
        {
            // A talent already cached by id is updated in place for slot and active state.
            // Otherwise the given DTO itself is added. This works on the field directly, without
            // the lazy refill.
            var index = talents.FindIndex(t => t.TalentId == fighterTalentDTO.TalentId);
            if (index >= 0)
            {
                talents[index].TalentSlot = fighterTalentDTO.TalentSlot;
                talents[index].Active = fighterTalentDTO.Active;
            }
            else
            {
                talents.Add(fighterTalentDTO);
            }
        }

        public void UpdateSkills(FighterSkillFullDTO fighterSkillDTO)
        {
            // A cached skill with the same id gets only its points updated. Otherwise the given
            // DTO is added.
            var index = skills.FindIndex(s => s.SkillId == fighterSkillDTO.SkillId);
            if (index >= 0)
            {
                skills[index].SkillPoints = fighterSkillDTO.SkillPoints;
            }
            else
            {
                skills.Add(fighterSkillDTO);
            }
        }

        public float GetKOWinsPercentage()
        {
            // The denominator is the total number of wins, not fights. Zero wins returns 0 instead
            // of dividing by zero.
            var fightsCount = fighterSimpleDTO.GetWinsCount();
            if (fightsCount == 0)
                return 0;
            float perc = ((float)fighterSimpleDTO.KoTkoWins() / (float)fightsCount);
            // The ratio is rounded to four places. For example, 3 KO/TKO wins out of 8 gives
            // 0.375.
            return (float)Math.Round(perc, 4);
        }

        public float GetSubmissionsWinsPercentage()
        {
            var fightsCount = fighterSimpleDTO.GetWinsCount();
            if (fightsCount == 0)
                return 0;
            // This is the submission share of all wins, with the same zero guard and rounding.
            float perc = ((float)fighterSimpleDTO.SubmissionWins() / (float)fightsCount);
            return (float)Math.Round(perc, 4);
        }

        public float GetPointsWinsPercentage()
        {
            var fightsCount = fighterSimpleDTO.GetWinsCount();
            if (fightsCount == 0)
                return 0;
            // This is the points-decision share of all wins. For example, 1 of 3 gives 0.3333.
            float perc = ((float)fighterSimpleDTO.PointsWins() / (float)fightsCount);
            return (float)Math.Round(perc, 4);
        }
    }
}
