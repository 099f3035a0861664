/*
 * Each constant is a byte grid key, grouped by service, whose field positions are listed in Index
 * under the matching GRSI or GSI name. The values 102 and 104 in StorageKeyType are grid keys too.
 */
namespace Common.Models.StorageModels.GridStorageItems
{
    // Grid keys of the tables, grouped by the service that reads them.
    public static class Network
    {
        public static class Services
        {
            public static class InFight
            {
                public const byte SKILL_GSI = 107;
                public const byte REGION_GSI = 109;
                public const byte SITUATION_GSI = 110;
                public const byte SITUATION_GROUP_GSI = 111;
                public const byte TACTIC_GSI = 112;
                /// <summary>
                /// Numbering has gaps, for example from 112 to 124, so values here cannot be
                /// derived by counting.
                /// </summary>
                public const byte TACTIC_GROUP_GSI = 124;
                public const byte TACTIC_DISCIPLINE_GSI = 125;
            }

            public static class InTown
            {
                public const byte TRAINER_GSI = 127;
                public const byte TRAINING_TYPE_GSI = 128;
                public const byte QUICK_FIGHT_GSI = 129;
            }

            public static class InStore
            {
                public const byte SKIN_GSI = 130;
                public const byte SKIN_TYPE_GSI = 131;
            }

            public static class Living
            {
                public const byte TALENT_GSI = 133;
                public const byte TALENT_GROUP_GSI = 134;
                public const byte TALENT_TYPE_GSI = 135;
                public const byte TALENT_EFFECT_GSI = 136;
                public const byte TALENT_EFFECT_CONDITION_GSI = 137;
                public const byte QUEST_ITEMS_GSI = 138;
                /// <summary>
                /// The D in DGSI stands as it is; the row field of this table is
                /// Index.TRAINING_COMPLETE_GRSI.FEE_PER_MINUTE.
                /// </summary>
                public const byte TRAINING_COMPLETE_DGSI = 139;
            }
        }
    }
}
