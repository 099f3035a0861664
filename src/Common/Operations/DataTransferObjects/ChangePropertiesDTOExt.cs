/*
 * Typed readers for a ChangePropertiesDTO, covering changed items, fighters and their parts, gym
 * items, trainers, trainings and quests. Each extension takes one of the DTO's stored collections
 * and converts it with ToDTOEnumerable into a sequence of the matching DTO type. Callers use these
 * instead of touching the raw collections. No state is kept between calls, and the getters can be
 * called in any order.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects
{ 
	public static class ChangePropertiesDTOExt
	{
		/// <summary>
		/// Each call runs a fresh ToDTOEnumerable conversion over the stored collection, so
		/// repeated calls convert again rather than reuse an earlier result.
		/// </summary>
		public static IEnumerable<CountableItemDTO> GetChangedCountableItems(this ChangePropertiesDTO dto)
		{
			return dto.ChangedCountableItems.ToDTOEnumerable<CountableItemDTO>();
		}
		
		public static IEnumerable<FighterGuestCoachDTO> GetChangedFighterGuestCoaches(this ChangePropertiesDTO dto)
		{
			return dto.ChangedFighterGuestCoaches.ToDTOEnumerable<FighterGuestCoachDTO>();
		}
		
		public static IEnumerable<FighterSimpleDTO> GetChangedFighters(this ChangePropertiesDTO dto)
		{
			return dto.ChangedFighters.ToDTOEnumerable<FighterSimpleDTO>();
		}
		
		public static IEnumerable<FighterSkillFullDTO> GetChangedFighterSkills(this ChangePropertiesDTO dto)
		{
			return dto.ChangedFighterSkills.ToDTOEnumerable<FighterSkillFullDTO>();
		}
		
		public static IEnumerable<FighterResultStatisticDTO> GetChangedFighterStatistics(this ChangePropertiesDTO dto)
		{
			return dto.ChangedFighterStatistics.ToDTOEnumerable<FighterResultStatisticDTO>();
		}
		
		public static IEnumerable<FighterTacticDTO> GetChangedFighterTactics(this ChangePropertiesDTO dto)
		{
			return dto.ChangedFighterTactics.ToDTOEnumerable<FighterTacticDTO>();
		}
		
		public static IEnumerable<FighterTalentDTO> GetChangedFighterTalents(this ChangePropertiesDTO dto)
		{
			return dto.ChangedFighterTalents.ToDTOEnumerable<FighterTalentDTO>();
		}
		
		public static IEnumerable<GymItemDTO> GetChangedGymItems(this ChangePropertiesDTO dto)
		{
			return dto.ChangedGymItems.ToDTOEnumerable<GymItemDTO>();
		}
		
		public static IEnumerable<GymTrainerDTO> GetChangedGymTrainers(this ChangePropertiesDTO dto)
		{
			return dto.ChangedGymTrainers.ToDTOEnumerable<GymTrainerDTO>();
		}
		
		/// <summary>
		/// Unlike its siblings, this reads the AddedRestingFighters property rather than a property
		/// named Changed..., so the sequence holds the resting fighters the DTO reports as added.
		/// </summary>
		public static IEnumerable<RestingFighterDTO> GetChangedRestingFighters(this ChangePropertiesDTO dto)
		{
			return dto.AddedRestingFighters.ToDTOEnumerable<RestingFighterDTO>();
		}
		
		public static IEnumerable<TrainingDTO> GetChangedTrainings(this ChangePropertiesDTO dto)
		{
			return dto.ChangedTrainings.ToDTOEnumerable<TrainingDTO>();
		}
		
		public static IEnumerable<UserQuestDTO> GetChangedUserQuests(this ChangePropertiesDTO dto)
		{
			return dto.ChangedUserQuests.ToDTOEnumerable<UserQuestDTO>();
		}
	}
}
