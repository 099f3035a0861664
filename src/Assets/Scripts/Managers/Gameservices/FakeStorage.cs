/*
 * Reads and writes per-quest progress, status and completion time in PlayerPrefs, under keys built
 * as AP_<id>_<field>, for example AP_12_Progress.
 */
using Common.Operations.DataTransferObjects;
using UnityEngine;

public static class FakeStorage
{
    public static UserQuestDTO ReadProgressFromDisk(short _id)
    {
        string key = "AP_" + _id;
        int prog = PlayerPrefs.GetInt(key + "_Progress", 0);
        // A stored progress of 0 or less, including a missing key, counts as no record and yields
        // null.
        if (prog > 0)
        {
            byte status = (byte) PlayerPrefs.GetInt(key + "_QuestStatus", 0);
            return new UserQuestDTO((short) _id, status, prog, 0);
        }
        return null;
    }

    public static void AddProgressToDisk(short _id, int _progress)
    {
        string key = "AP_" + _id + "_Progress";
        // Adds to the stored total instead of overwriting it: a stored 3 plus 2 becomes 5.
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + _progress);
    }

    public static void SetQuestStatus(short _id, byte questStatus)
    {
        string key = "AP_" + _id + "_QuestStatus";
        PlayerPrefs.SetInt(key, questStatus);
    }

    public static void SetCompletedToDisk(short _id, System.DateTime _completed)
    {
        string key = "AP_" + _id + "_Completed";
        PlayerPrefs.SetString(key, _completed.ToString());
    }
}
