/*
 * Checks the storage layer that StorageFixture joins. Rows are built from field lists, then
 * serialized and stored through Put. They are read back either through their table with
 * Storage.GetGrid or by initializing a fresh row from the stored bytes. The cases cover a pinned
 * byte layout with translated text, the remaining field types, a static table's localized rows
 * under two languages, reads from a thread without the storage version, and a config value whose
 * row was never written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using Obravel.Storage;
using Xunit;

public class StorageTests : StorageFixture
{
    [Fact]
    public void RowIsWrittenInThePinnedFormatAndReadBackThroughItsTable()
    {
        // The quest table's own field is the key array {7}, which is why the row written here is
        // read back below as Values[7].
        StorageKey key = Table<QuestGSI>(new short[] { 7 }).GetInnerStorageKey(7);
        // The two leading nulls are the name and description, which come from translated texts and
        // not from the row's bytes.
        byte[] bytes = Put(new QuestGRSI(), key, new object[] { null, null, QuestType.Daily, QuestAction.TrainFighter, 123456,
            new short[] { 300, -2 }, new[] { new ItemIdCount(1000, 70000) }, new short[0] });
        // Only index 0, the name, gets a text, so the description reads back as an empty string.
        Text(key, 0, "First blood");

        // Translated texts take no bytes; enums 1 byte; arrays a ushort count; ItemIdCount = short id + int count.
        Assert.Equal("03-05-40-E2-01-00-02-00-2C-01-FE-FF-01-00-E8-03-70-11-01-00-00-00", BitConverter.ToString(bytes));
        QuestGRSI quest = Storage.GetGrid<QuestGSI>().Values[7];
        Assert.Equal(new object[] { "First blood", "", QuestType.Daily, QuestAction.TrainFighter, 123456 },
            new object[] { quest.Name, quest.Description, quest.Type, quest.Action, quest.ActionCount });
        Assert.Equal(new short[] { 300, -2 }, quest.QuestIds);
        Assert.Equal(new[] { new ItemIdCount(1000, 70000) }, quest.Reward);
        Assert.Empty(quest.NavigationValues);
    }

    [Fact]
    public void EveryOtherFieldTypeReadsBackFromItsRow()
    {
        // Nulls keep a row's defaults. 1L << 40 is 1,099,511,627,776, past the int range, and
        // -70000 is past the short range, so a narrowed field would not read back equal.
        RoundTrip(new MoveGRSI(), null, 1.5f, (byte)200, true);
        RoundTrip(new CurseWordGRSI(), "héllo wörld");
        RoundTrip(new QuickFightGRSI(), null, null, 1L << 40, null, (short)-5, short.MaxValue);
        RoundTrip(new EffectTacticGRSI(), new Dictionary<byte, int> { { 3, -70000 }, { 9, 1 } });
        RoundTrip(new TrainerGRSI(), (byte)40, (byte)2, (byte)10, new byte[] { 1, 255 }, new Dictionary<byte, short> { { 5, 7 }, { 6, -1 } });
        RoundTrip(new QuestItemsGRSI(), null, null, QuestType.Achivement, QuestActionWithItems.Spend);
    }

    /// <summary>
    /// Comparing Data of the written row with a row rebuilt from its bytes checks every field,
    /// defaults included, under the same key.
    /// </summary>
    private static void RoundTrip(BaseStorageItem row, params object[] fields)
    {
        var key = new StorageKey(99L);
        byte[] bytes = Put(row, key, fields);
        var back = (BaseStorageItem)Activator.CreateInstance(row.GetType());
        Assert.True(back.Init(key, bytes));
        Assert.Equal(row.Data, back.Data);
    }

    [Fact]
    public void StaticTableRowsReadBackWithTheirLocalizedNames()
    {
        // A static table's first field is its row count, here the two rows written below.
        var gyms = Table<GymTypeGSI>((byte)2);
        Text(Row(gyms, 1, (byte)1, null, null, new[] { new ItemIdCount(1000, 500) }), 1, "Street Gym");
        StorageKey second = Row(gyms, 2, (byte)3, null, null, null, (byte)4);
        Text(second, 1, "Boxing Club");
        Text(second, 2, "Where champions train");

        GymTypeGSI grid = Storage.GetGrid<GymTypeGSI>();
        Assert.Equal(new byte[] { 1, 2 }, grid.Values.Keys);
        Assert.Equal(new[] { "Street Gym", "Boxing Club" }, grid.Values.Values.Select(g => g.Name));
        Assert.Equal(new object[] { (byte)3, (byte)4, "Where champions train", "" }, new object[] { grid.Get(2).Tier, grid.Get(2).LocationId, grid.Get(2).Description, grid.Get(1).Description });
        Assert.Equal(500, grid.Get(1).Price.Single().Count);
        // Localized keys include the language, so under DE no text is found for row 1 and its name
        // reads empty.
        Storage.Language = "DE";
        Assert.Equal("", grid.Get(1).Name);
    }

    [Fact]
    public void NothingIsReadWithoutTheThreadsStorageVersion()
    {
        // The fixture sets Storage.Version only on the test's thread, so the same grid read finds
        // no rows on a new thread and one row here.
        Table<GymTypeGSI>((byte)1);
        int elsewhere = -1;
        var thread = new Thread(() => elsewhere = Storage.GetGrid<GymTypeGSI>().Count);
        thread.Start();
        thread.Join();
        Assert.Equal(0, elsewhere);
        Assert.Equal(1, Storage.GetGrid<GymTypeGSI>().Count);
    }

    [Fact]
    public void MissingRowReadsItsDefaults()
    {
        // No config rows are written, so the value comes from the row's defaults.
        Assert.Equal(0f, ConfigHelper.Get(ConfigTypes.round_max_time));
    }
}
