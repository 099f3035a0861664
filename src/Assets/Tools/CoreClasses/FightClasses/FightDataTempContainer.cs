/*
 * Holds fight move animation data parsed from JSON. FightMoveData is one move's attacker clips,
 * defender clips, generic clip name and duration, and FightMoveDataContainer maps lookup keys to
 * those entries. AnimationMoveList builds the container once and reads entries by key.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine.UI;

public class FightMoveData 
{    
	/// <summary>
	/// Builds an entry with empty clip lists; AnimationMoveList uses it when a lookup key is not
	/// found.
	/// </summary>
	public FightMoveData(string genericAnimationValue, float moveDurationValue)
	{
        MoveDuration = moveDurationValue;
		GenericAnimation = genericAnimationValue;
        DefenderAnimations = new List<string>();
        AttackerAnimations = new List<string>();
    }

    /// <summary>
    /// Reads both clip arrays through the Add methods, so a name repeated in the JSON is kept once.
    /// </summary>
    public FightMoveData(JsonData jsonData)
    {
        DefenderAnimations = new List<string>();
        AttackerAnimations = new List<string>();
        GenericAnimation = jsonData.ParseToString ("GenericAnimation", string.Empty);
		MoveDuration = jsonData.ParseToFloat("MoveDuration",0);
        for (int i = 0; i < jsonData["AttackerAnimations"].Count; i++)
        {
            AddAttackerAnimation(jsonData["AttackerAnimations"][i].ToString());
        }
        for (int i = 0; i < jsonData["DefenderAnimations"].Count; i++)
        {
            AddDefenderAnimation(jsonData["DefenderAnimations"][i].ToString());
        }
    }

    public string GenericAnimation { get; private set; }

    public List<string> AttackerAnimations { get; private set; }

    public List<string> DefenderAnimations { get; private set; }

	public double MoveDuration { get; set; }
	
    /// <summary>
    /// Returns false and leaves the list unchanged when the name is already present; the check is a
    /// linear search.
    /// </summary>
    public bool AddAttackerAnimation(string animationName)
    {
        if (AttackerAnimations.Contains(animationName)) return false;

        AttackerAnimations.Add(animationName);
        return true;
    }

    public bool AddDefenderAnimation(string animationName)
    {
        if (DefenderAnimations.Contains(animationName)) return false;

        DefenderAnimations.Add(animationName);
        return true;
    }
}

public class FightMoveDataContainer
{
    /// <summary>
    /// Each key under the FightMovesData object becomes one entry parsed by the JSON constructor.
    /// </summary>
    public FightMoveDataContainer(JsonData jsonData) {
        FightMovesData = new Dictionary<string, FightMoveData>();
        JsonData data = jsonData["FightMovesData"] as JsonData;
        foreach (var key in data.Keys)
        {
            FightMovesData.Add(key, new FightMoveData(data[key]));
        }
    }

    public Dictionary<string, FightMoveData> FightMovesData { get; private set; }

    /// <summary>
    /// Never overwrites: an existing key returns false.
    /// </summary>
    public bool AddData(string key, FightMoveData data)
    {
        if (FightMovesData.ContainsKey(key)) return false;

        FightMovesData.Add(key, data);
        return true;
    }

    /// <summary>
    /// Serializes this object to JSON and overwrites the file at path.
    /// </summary>
    public void WriteData(string path)
    {
        var fileContent = JsonMapper.ToJson(this);
        File.WriteAllText(path, fileContent);
    }
}
