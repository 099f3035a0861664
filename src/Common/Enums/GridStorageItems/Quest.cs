/*
 * Read-only quest contract: names and descriptions with string-keyed translations, rewards, quest
 * ids, type and navigation values.
 */
using Common.Enums;
using Common.Types;
using System;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems
{
  public interface IQuest
  {
        /// <summary>
        /// Only getters are declared, so implementers decide how each value is produced.
        /// </summary>
        int ActionCount {get;}
        string Description  {get; }
        System.Collections.Generic.Dictionary<string, string> DescriptionTranslate  { get;}
        string Name  { get; }
        System.Collections.Generic.Dictionary<string, string> NameTranslate  { get;}
        Common.Types.ItemIdCount[] Reward  { get;}
        short[] QuestIds  {get;}
        Common.Enums.QuestType Type  {get;}
        short[] NavigationValues {get;}
  }
}
