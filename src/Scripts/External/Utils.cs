/*
 * Packs a directory tree into a zip archive, and turns tutorial configuration JSON into typed data
 * for the tutorial flow. ZipManager.CreateZip gathers every reachable file through DirExplore,
 * then writes each one as its own entry with a CRC computed by hand. TutorialData reads the
 * settings object into lookup tables and grid positions and builds one TutorialStepData for each
 * entry of the steps array, in order. Its two fake fights are loaded from the bundle on first
 * access and cached. The TutorialJSONDTO classes are plain serializable containers with public
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using I2.Loc;
using LitJson;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public abstract class ZipManager
{
    /// <summary>
    /// Both paths are made absolute first, because entry names come from cutting the root prefix
    /// off each file's full path. Each file is read whole into memory, and the archive is written
    /// with maximum compression.
    /// </summary>
    static public void CreateZip(string stZipPath, string stDirToZip)
    {
        try
        {
            stDirToZip = Path.GetFullPath(stDirToZip);
            stZipPath = Path.GetFullPath(stZipPath);

            Stack<FileInfo> sfiPath = DirExplore(stDirToZip);


            ZipEntry ZpEntry;
            ICSharpCode.SharpZipLib.Zip.ZipOutputStream ZpStream = null;
            // Removes any archive already at the target path before the new one is created.
            if (File.Exists(stZipPath))
            {
                File.Delete(stZipPath);
            }
            ICSharpCode.SharpZipLib.Checksum.Crc32 Crc32 = new ICSharpCode.SharpZipLib.Checksum.Crc32();
            ZpStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(System.IO.File.Create(stZipPath));
            // Level 9 is the highest deflate setting SharpZipLib accepts, on its 0 to 9 scale.
            ZpStream.SetLevel(9);
            int Cout = 0;

            // A Stack enumerates last-pushed first, so entries are written in the reverse of the
            // order DirExplore found the files.
            foreach (FileInfo sfiCurr in sfiPath)
            {
                Cout++;

                FileStream fsToZip = File.OpenRead(sfiCurr.FullName);
                Byte[] bBytes = new Byte[fsToZip.Length];
                fsToZip.Read(bBytes, 0, bBytes.Length);

                // Strips the root directory and the following separator to get the path inside the
                // archive, e.g. root "C:\data" and file "C:\data\sub\a.txt" give "sub\a.txt".
                string stTemp = sfiCurr.FullName.Remove(0, stDirToZip.Length + 1);


                ZpEntry = new ZipEntry(stTemp);
                ZpEntry.DateTime = DateTime.Now;

                // Size and Crc are set before PutNextEntry so the local entry header carries them.
                ZpEntry.Size = fsToZip.Length;

                fsToZip.Close();

                // One Crc32 instance is shared by all entries, so it must be reset each time.
                // Without the reset, each checksum would include the bytes of earlier files and
                // would not match its entry.
                Crc32.Reset();
                Crc32.Update(bBytes);

                ZpEntry.Crc = Crc32.Value;
                ZpStream.PutNextEntry(ZpEntry);

                ZpStream.Write(bBytes, 0, bBytes.Length);
            }
            // Finish writes the zip central directory, and Close also closes the FileStream that
            // File.Create opened.
            ZpStream.Finish();
            ZpStream.Close();
            ZpStream = null;
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Walks the tree depth-first with an explicit stack instead of recursion, and returns every
    /// file found at any depth. A directory whose listing throws is skipped along with everything
    /// below it, and the walk continues.
    /// </summary>
    static private Stack<FileInfo> DirExplore(string stSrcDirPath)
    {
        try
        {
            Stack<DirectoryInfo> sdiSrcPath = new Stack<DirectoryInfo>();
            Stack<FileInfo> sfiPath = new Stack<FileInfo>();

            DirectoryInfo diInit = new DirectoryInfo(Path.GetFullPath(stSrcDirPath));
            sdiSrcPath.Push(diInit);

            while (sdiSrcPath.Count > 0)
            {
                DirectoryInfo diCurr = sdiSrcPath.Pop();
                try
                {
                    foreach (FileInfo fiFile in diCurr.GetFiles())
                    {
                        sfiPath.Push(fiFile);
                    }

                    foreach (DirectoryInfo diDir in diCurr.GetDirectories())
                    {
                        sdiSrcPath.Push(diDir);
                    }
                }
                catch (Exception)
                {
                }

            }

            return sfiPath;
        }
        catch (Exception)
        {
            throw;
        }
    }
}

public class TutorialData
{
    public int RecruitFightersCount = 0;
    public int FighterInformationCount = 0;

    /// <summary>
    /// Backing fields for the lazy properties below; they stay null until first read.
    /// </summary>
    private FakeFight fakeFight_lose;
    private FakeFight fakeFight_win;

    public List<TutorialStepData> tutorialSteps { get; private set; }

    public string FighterName { get; private set; }

    public int RealGymStepLoad { get; private set; }
    public int SkillsDistributionHighlightID { get; private set; }

    public string[] ItemPopularityPopupNames { get; private set; }

    public int ItemTrainingId { get; private set; }
    public GridVector ItemTrainingPos { get; private set; }

    public int ItemFirstBuyId { get; private set; }
    public int ItemFirstCategoryId { get; private set; }
    public int ItemSecondBuyId { get; private set; }
    public int ItemSecondBuyCategoryId { get; private set; }

    public int DifficultySelect { get; private set; }
    public int TrainerId { get; private set; }
    public List<List<byte>> SkillsHighlight { get; private set; }
    public List<Dictionary<byte, float>> TacticsCheckIds { get; private set; }
    public List<GridVector> JunkItemsPos { get; private set; }

    public Dictionary<long, byte[]> RecruitAppearances { get; private set; }
    public Dictionary<long, byte[]> MemberAppearances { get; private set; }
    public Dictionary<short, int> StartCurrencies { get; private set; }

    public FakeFight FakeFight_Lose 
    {
        get
        {
            // Loads once and caches. If the loader returns null, the next read tries again.
            if (fakeFight_lose == null)
            {
                fakeFight_lose = MMABundleLoader.GetTutorialFakeFight("FightMoveData_Lose");
            }
            return fakeFight_lose;
        }
    }
    public FakeFight FakeFight_Win 
    {
        get
        {
            if (fakeFight_win == null)
            {
                fakeFight_win = MMABundleLoader.GetTutorialFakeFight("FightMoveData_Win");
            }
            return fakeFight_win;
        }
    }

    /// <summary>
    /// Every list in settingsObj is read by index, and Dictionary.Add throws if two entries share a
    /// key.
    /// </summary>
    public TutorialData(LitJson.JsonData settingsObj, LitJson.JsonData stepsObj)
    {
        RealGymStepLoad = settingsObj.ParseToInt("RealGymStepLoad");

        RecruitAppearances = new Dictionary<long, byte[]>();
        MemberAppearances = new Dictionary<long, byte[]>();
        StartCurrencies = new Dictionary<short, int>();

        // Each entry is an int array whose first value is the key and whose next five values are
        // appearance bytes, e.g. [12,1,2,3,4,5] gives key 12 with {1,2,3,4,5}. The cast to byte
        // keeps only the low 8 bits, so 256 becomes 0.
        for (int i = 0; i < settingsObj["RecruitScreenFighterInfo"].Count; i++)
        {
            int[] temp = settingsObj["RecruitScreenFighterInfo"][i].ParseToIntArray();
            byte[] gO = new byte[5];
            for (int j = 0; j < gO.Length; j++)
            {
                gO[j] = (byte)temp[j + 1];
            }
            RecruitAppearances.Add(temp[0], gO);
        }

        // Same layout as the recruit entries but with six appearance bytes, so each array needs at
        // least seven values.
        for (int i = 0; i < settingsObj["GymMembersAppearances"].Count; i++)
        {
            int[] temp = settingsObj["GymMembersAppearances"][i].ParseToIntArray();
            byte[] gO = new byte[6];
            for (int j = 0; j < gO.Length; j++)
            {
                gO[j] = (byte)temp[j + 1];
            }
            MemberAppearances.Add(temp[0], gO);
        }

        for (int i = 0; i < settingsObj["GymStartCurrencies"].Count; i++)
        {
            // Each entry is a pair: the currency key cast to short, then the starting amount.
            int[] temp = settingsObj["GymStartCurrencies"][i].ParseToIntArray();
            StartCurrencies.Add((short)temp[0], temp[1]);
        }

        ItemTrainingId = settingsObj.ParseToInt("ItemTrainingId");
        ItemTrainingPos = new GridVector(settingsObj.ParseToInt("TutBoughtPosX"), settingsObj.ParseToInt("TutBoughtPosY"));
        ItemFirstBuyId = settingsObj.ParseToInt("ItemFirstBuyId");
        ItemFirstCategoryId = settingsObj.ParseToInt("ItemFirstBuyCategoryId");
        ItemSecondBuyId = settingsObj.ParseToInt("ItemSecondBuyId");
        ItemSecondBuyCategoryId = settingsObj.ParseToInt("ItemSecondBuyCategoryId");
        DifficultySelect = settingsObj.ParseToInt("DifficultySelect");
        TrainerId = settingsObj.ParseToInt("TrainerId");
        SkillsDistributionHighlightID = settingsObj.ParseToInt("SkillsDistributionHighlightID");

        ItemPopularityPopupNames = new string[settingsObj["ItemPopularityPopupNames"].Count];
        for (int i = 0; i < settingsObj["ItemPopularityPopupNames"].Count; i++)
        {
            ItemPopularityPopupNames[i] = settingsObj["ItemPopularityPopupNames"][i].ToString();
        }

        FighterName = settingsObj.ParseToString("FighterName");

        TacticsCheckIds = new List<Dictionary<byte, float>>();
        // Each outer entry becomes one dictionary, built from objects that each carry an "id"
        // (cast to byte) and a float "value".
        for (int i = 0; i < settingsObj["TacticsCheckIds"].Count; i++)
        {
            TacticsCheckIds.Add(new Dictionary<byte, float>());
            for (int j = 0; j < settingsObj["TacticsCheckIds"][i].Count; j++)
            {
                TacticsCheckIds[i].Add((byte)settingsObj["TacticsCheckIds"][i][j].ParseToInt("id"),
                                        settingsObj["TacticsCheckIds"][i][j].ParseToFloat("value"));
            }
        }

        SkillsHighlight = new List<List<byte>>();
        for (int i = 0; i < settingsObj["SkillsHiglightIds"].Count; i++)
        {
            // The JSON key is spelled "SkillsHiglightIds", and that spelling must match the data.
            SkillsHighlight.Add(new List<byte>(settingsObj["SkillsHiglightIds"][i].ParseToByteArray().ToList()));
        }

        JunkItemsPos = new List<GridVector>();
        int[] xPos = settingsObj["JunkPosX"].ParseToIntArray();
        int[] yPos = settingsObj["JunkPosY"].ParseToIntArray();
        // X and Y coordinates come from two parallel arrays matched by index. The loop count
        // follows JunkPosX, so JunkPosY must be at least as long.
        for (int i = 0; i < xPos.Length; i++)
        {
            JunkItemsPos.Add(new GridVector(xPos[i], yPos[i]));
        }

        tutorialSteps = new List<TutorialStepData>();
        LitJson.JsonData steps = stepsObj["steps"];
        for (int i = 0; i < steps.Count; i++)
        {
            // Steps keep their JSON order, and TutorialStepData resolves their localized text as
            // each one is built.
            tutorialSteps.Add(new TutorialStepData(steps[i]));
        }
        FighterInformationCount = settingsObj.ParseToInt("fightersInformationCount");
    }
}

public class TutorialStepData
{
    public byte StepID { get; private set; }

    public string MessageText { get; private set; }
    public Vector2 MessagePosition { get; private set; }

    public bool BlockActions { get; private set; }
    public bool UseButton { get; private set; }
    public bool HidenMode { get; private set; }
    public bool ContinueAfterClose { get; private set; }
    public bool CloseAllPreviosUI { get; private set; }

    public float DelayBeforeHide { get; private set; }
    public float DelayBeforeShow { get; private set; }

    public bool SyncTutorial { get; private set; }

    public bool ShowAppearAnimation{get; private set;}

    public TutorialStepData(LitJson.JsonData dataObj)
    {
        // The step ID builds the localization key, e.g. step 7 looks up
        // "Tutorial/Steps/message_7".
        StepID = (byte)dataObj.ParseToInt("stepID");
        MessageText = ScriptLocalization.Get("Tutorial/Steps/message_" + StepID);
        // The Vector3 is implicitly converted to Vector2 when assigned, dropping its zero z.
        MessagePosition = new Vector3(dataObj.ParseToFloat("messagePosX"), dataObj.ParseToFloat("messagePosY"));
        UseButton = dataObj.ParseToBool("useButton");
        ContinueAfterClose = dataObj.ParseToBool("continueAfterClose");
        CloseAllPreviosUI = dataObj.ParseToBool("closePreviousUI", true);
        HidenMode = dataObj.ParseToBool("hiddenMode");
        // Both delays use -1 when their key is absent. Note the key casing differs:
        // "delayBeforeHide" versus "DelayBeforeShow".
        DelayBeforeHide = dataObj.ParseToFloat("delayBeforeHide", -1);
        DelayBeforeShow = dataObj.ParseToFloat("DelayBeforeShow", -1);
        SyncTutorial = dataObj.ParseToBool("SyncTutorial");
        BlockActions = dataObj.ParseToBool("BlockActions", true);
        ShowAppearAnimation = dataObj.ParseToBool("ShowAppearAnimation", true); //default value

        // A step with no localized text is forced into hidden mode, whatever "hiddenMode" said.
        if (string.IsNullOrEmpty(this.MessageText))
        {
            HidenMode = true;
        }
    }

    /// <summary>
    /// Replaces only the text. HidenMode keeps the value set at construction, even if that was
    /// forced by empty text.
    /// </summary>
    public void UpdateText(string messageText)
    {
        MessageText = messageText;

    }

    /// <summary>
    /// Builds a step without JSON. StepID and every flag keep their default of zero or false, so
    /// unlike JSON steps, BlockActions and CloseAllPreviosUI are false here.
    /// </summary>
    public TutorialStepData(string messageText, Vector2 messagePosition, float delayBeforeHide = -1)
    {
        this.MessageText = messageText;
        this.MessagePosition = messagePosition;
        DelayBeforeHide = delayBeforeHide;
    }
}

namespace TutorialJSONDTO
{
    /// <summary>
    /// Containers with public fields only, marked Serializable so a serializer can fill them from
    /// tutorial JSON.
    /// </summary>
    [Serializable]
    public class TutorialBreakdownData
    {
        public List<FighterStatisticsMoveEntryJson> LeftFighterData;
        public List<FighterStatisticsMoveEntryJson> RightFighterData;
    }

    [Serializable]
    public class TutorialResultData
    {
        public string JudgesScore;
        public byte WinType;
        public byte RoundN;
        public List<string> ProfessionalRecord;
    }

    [Serializable]
    public class TutorialGymData
    {
        public List<TutorialItemData> GymItems;
    }

    [Serializable]
    public class TutorialItemData
    {
        /// <summary>
        /// BoughtID and ItemID are separate shorts. PosX and PosY are floats, unlike the int
        /// GridVector positions in TutorialData.
        /// </summary>
        public short BoughtID;
        public short ItemID;
        public float PosX;
        public float PosY;
        public byte Rotation;

    }

    [Serializable]
    public class TutorialTableFightersData
    {
        public List<FighterSimpleDataJson> Fighters;
    }

    [Serializable]
    public class TutorialRecruitableFighters
    {
        public List<FighterInfoJsonData> Fighters;
    }
}
