/*
 * Describes skills and picks out the fight skills among them. SkillGRSI rows carry localized name,
 * description and short name, plus a Types byte. SkillGRSIExt reads bits of that byte to decide
 * whether a skill is basic. SkillGSIExt walks every row of a SkillGSI and yields only the keys of
 * skills that are not basic.
 */
using System;
using System.Collections.Generic;
using Common.Helpers;
using Obravel.Storage;
using Obravel.Types;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InFight.SKILL_GSI)]
    public class SkillGRSI : GridRowStorageItem
    {
        public SkillGRSI()
        { }

        [Data(Index = Index.SKILL_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get
            {
                return GetLocalized(Index.SKILL_GRSI.NAME);
            }
        }

        [Data(Index = Index.SKILL_GRSI.DESCRIPTION, Desc = "Description", Value = typeof(Dictionary<string,string>))]
        public Dictionary<string, string> DescriptionTranslate { get { return new Dictionary<string, string>(); } }

        public string Description
        {
            get
            {
                return GetLocalized(Index.SKILL_GRSI.DESCRIPTION);
            }
        }

        /// <summary>
        /// A packed byte: IsSkillBasic below tests only the bits from the fourth one upward.
        /// </summary>
        [Data(Index = Index.SKILL_GRSI.TYPES, Desc = "Types", Value = typeof(byte))]
        public byte Types { get { return Get<byte>(Index.SKILL_GRSI.TYPES); } }

        [Data(Index = Index.SKILL_GRSI.SHORT_NAME, Desc = "Short Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> ShortNameTranslate { get { return new Dictionary<string, string>(); } }

        public string ShortName
        {
            get
            {
                return GetLocalized(Index.SKILL_GRSI.SHORT_NAME);
            }
        }
    }

    [Grid(GridKey = Network.Services.InFight.SKILL_GSI)]
    public class SkillGSI : ByteStaticGSI<SkillGRSI>
    {
        public override byte GridKey { get { return Network.Services.InFight.SKILL_GSI; } }
    }

    public static class SkillGRSIExt
    {
        /// <summary>
        /// Shifting right by 3 drops the low three bits, so Types values 8 through 15 count as
        /// basic. For example, 9 &gt;&gt; 3 is 1 and so true, while 16 &gt;&gt; 3 is 2 and 7
        /// &gt;&gt; 3 is 0, both false.
        /// </summary>
        public static bool IsSkillBasic(this SkillGRSI skillGRSI)
        { return skillGRSI.Types >> 3 == (byte)1; }
    }

    public static class SkillGSIExt
    {
        /// <summary>
        /// Lazy: the rows are read and tested only as the caller enumerates. Keys come out in the
        /// order Values yields them.
        /// </summary>
        public static IEnumerable<byte> FightSkills(this SkillGSI skillGSI)
        {
            foreach (KeyValuePair<byte, SkillGRSI> x in skillGSI.Values)
                if (!x.Value.IsSkillBasic())
                    yield return x.Key;
        }
    }
}
