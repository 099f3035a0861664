/*
 * Holds the fight move table, parsed once from a JSON text asset, and looks up one move's
 * animation data by a composite key. FightAnimationController calls GetFightMoveData while
 * building each FightMove.
 */
using Common.Models.StorageModels.GridStorageItems;
using LitJson;
using System.Text;
using UnityEngine;
using Obravel.Logger;
using Obravel.Storage;
public class AnimationMoveList : MonoBehaviour {
	
    static FightMoveDataContainer _data;
    static readonly string moveDataAssetPath = "Fighters/Animators/FightMoveDataContainer.txt";
    /// <summary>
    /// Parsed on first access from the asset returned by MMABundleLoader, then cached in a static
    /// field that every instance shares.
    /// </summary>
    public static FightMoveDataContainer data
    {
        get
        {
            if (_data == null)
            {
                if (Application.isPlaying)
                {
                    TextAsset jsonTextFile = MMABundleLoader.GetFightAnimationData();
                    JsonData jsonData = JsonMapper.ToObject(jsonTextFile.text);
                    _data = new FightMoveDataContainer(jsonData);
                }
                else
                {
                    TextAsset jsonTextFile = MMABundleLoader.GetFightAnimationData();
                    JsonData jsonData = JsonMapper.ToObject(jsonTextFile.text);
                    _data = new FightMoveDataContainer(jsonData);
                }
            }

            return _data;
        }
    }

    public FightMove GetFightMove(FighterController aggressor, string moveName, string result, string endSituation)
    {
        return new FightMove();
    }

    public FightMoveData GetFightMoveData(string startSituation, string moveName, string result, string endSituation)
    {
        StringBuilder sb = new StringBuilder();
        // The key is the four parts lowercased and joined by underscores, e.g. Standing, Jab, Hit,
        // Clinch gives standing_jab_hit_clinch.
        sb.AppendFormat("{0}_{1}_{2}_{3}", startSituation.ToLower(), moveName.ToLower(), result.ToLower(), endSituation.ToLower());

        if (!data.FightMovesData.ContainsKey(sb.ToString()))
        {
            Log.e("[AnimationMoveList] Can't find animation data - " + sb);
            // An unknown key yields data with empty clip lists, zero duration and a generic name
            // containing Missing animation, which later makes FighterController freeze the fighter
            // and tint it red.
            return new FightMoveData("Missing animation " + sb, 0);
        }

        return data.FightMovesData[sb.ToString()];
    }
}
