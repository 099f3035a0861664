/*
 * Each nested class lists the field positions of one table: GRSI classes for its rows and GSI
 * classes for the table itself. The class names match the grid keys in Network, such as SKILL_GSI
 * 107 for SKILL_GRSI. The numbers must match the stored layout, since a changed value reads
 * another field.
 */
namespace Common.Models.StorageModels.GridStorageItems
{
    // Field indexes of the tables: row fields from 0, table fields from 1 (0 holds the row count).
    public static class Index
    {
        public static class QUICK_FIGHT_GRSI
        {
            /// <summary>
            /// PRICE leads at 0 here, unlike TRAINER_GRSI, where PRICE is 5.
            /// </summary>
            public const byte PRICE = 0;
            public const byte REWARD = 1;
            public const byte COLOR = 2;
            public const byte NAME = 3;
            public const byte FROM_PERCENT = 4;
            public const byte TO_PERCENT = 5;
        }

        /// <summary>
        /// These are table-level fields, so numbering starts at 1: NEXT_OPPONENT_FEE is the first
        /// field after the row count at 0.
        /// </summary>
        public static class QUICK_FIGHT_GSI
        {
            public const byte NEXT_OPPONENT_FEE = 1;
            public const byte RESTING_TIME = 2;
            public const byte COMPLETE_RESTING_FEE = 3;
        }

        /// <summary>
        /// A single NAME at 0, the same layout that NameTypeGRSI reads with GetLocalized(0);
        /// SKIN_TYPE_GRSI and TACTIC_GROUP_GRSI share it.
        /// </summary>
        public static class REGION_GRSI
        {
            public const byte NAME = 0;
        }

        public static class SITUATION_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
            public const byte SUBMISSIVE = 2;
            public const byte SITUATION_GROUP_ID = 3;
            public const byte TARGET_ALLOWED_MOVE_IDS = 4;
            public const byte SITUATION_ALLOWED_MOVE_IDS = 5;
        }

        public static class SITUATION_GSI
        {
            /// <summary>
            /// The name is spelled DEFALUT, and code that reads this field must use that spelling.
            /// </summary>
            public const byte DEFALUT_SITUATION_ID = 1;
        }

        public static class SITUATION_GROUP_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
        }

        public static class SKILL_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
            public const byte TYPES = 2;
            /// <summary>
            /// Name and description take 0 and 1 as in most row tables; SHORT_NAME comes last, at
            /// 3.
            /// </summary>
            public const byte SHORT_NAME = 3;
        }

        public static class SKIN_TYPE_GRSI
        {
            public const byte NAME = 0;
        }

        public static class TACTIC_DISCIPLINE_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
        }

        public static class TACTIC_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
            public const byte DISCIPLINE_TYPE_ID = 2;
            public const byte TACTIC_GROUP_TYPE_ID = 3;
            public const byte GROUP_ORDER = 4;
        }

        public static class TACTIC_GROUP_GRSI
        {
            public const byte NAME = 0;
        }

        public static class TALENT_EFFECT_CONDITION_GRSI
        {
            public const byte TALENT_EFFECT_ID = 0;
            public const byte CONDITION_ID = 1;
            public const byte CONDITION_SIGN_ID = 2;
            /// <summary>
            /// VALUE is 3 here but 2 in TALENT_EFFECT_GRSI, so the same field name stands at
            /// different positions in the two talent effect tables.
            /// </summary>
            public const byte VALUE = 3;
        }

        public static class TALENT_EFFECT_GRSI
        {
            public const byte TECHNIQUE_ID = 0;
            public const byte EFFECT_ID = 1;
            public const byte VALUE = 2;
        }

        public static class TALENT_GROUP_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
        }

        public static class TALENT_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
            public const byte TALENT_TYPE_ID = 2;
            public const byte GROUP_ID = 3;
            public const byte SEPARATED = 4;
            public const byte PURCHASABLE = 5;
        }

        public static class TALENT_TYPE_GRSI
        {
            public const byte NAME = 0;
            public const byte DESCRIPTION = 1;
        }

        /// <summary>
        /// Numbering is not grouped by kind: NAME is 10 and BIOGRAPHY is 12, after the numeric
        /// fields, so each field keeps its stored position.
        /// </summary>
        public static class TRAINER_GRSI
        {
            public const byte AGE = 0;
            public const byte NATIONALITY_ID = 1;
            public const byte DISCIPLINE_TYPE_ID = 2;
            public const byte TRAINING_TYPE_IDS = 3;
            public const byte TRAINING_SKILL_POINTS = 4;
            public const byte PRICE = 5;
            public const byte TRAINING_FEE = 6;
            public const byte POPULARITY = 7;
            public const byte TIER = 8;
            public const byte TRAINING_POINTS = 9;
            public const byte NAME = 10;
            public const byte ADD_DURATION_IN_MINUTES = 11;
            public const byte BIOGRAPHY = 12;
        }

        /// <summary>
        /// A single field; its table's key is TRAINING_COMPLETE_DGSI, 139, in Network.
        /// </summary>
        public static class TRAINING_COMPLETE_GRSI
        {
            public const byte FEE_PER_MINUTE = 0;
        }

        public static class TRAINING_TYPE_GRSI
        {
            /// <summary>
            /// NAME is 2 here but 0 in most tables, so positions cannot be assumed from a field's
            /// name.
            /// </summary>
            public const byte DURATION = 0;
            public const byte TRAINING_SKILLS = 1;
            public const byte NAME = 2;
            public const byte SHORT_NAME = 3;
        }

        public static class TRAINING_TYPE_GSI
        {
            public const byte COMPLETE_TRAINING_BASE_ITEM_ID = 1;
        }
    }
}
