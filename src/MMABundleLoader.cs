/*
 * Loads game assets from Unity Resources folders by joining a folder prefix with a name or numeric
 * id, so "Items/" plus id 12 gives "Items/12". Item lookups fall back to id 0, and existence
 * checks are cached. The other getters return whatever Resources.Load yields for their path.
 */
using System.Collections.Generic;
using UnityEngine;

public class MMABundleLoader
{
    const string AnimatorResourcesPath = "Animators/";
    const string ItemsResourcesPath = "Items/";
    const string GymsResourcesPath = "Gyms/";
    const string TutorialResourcesPath = "Tutorial/";

    /// <summary>
    /// Returns the item prefab for the given id, or the item with id 0 when none is found.
    /// </summary>
    /// <param name="itemID">The id of the item</param>
    public static GameObject GetItem(byte itemID)
    {
        // Resources.Load returns null when no asset of this type sits at the path, and that null
        // is what triggers the fallback below.
        var item = Resources.Load<GameObject>(string.Format("{0}{1}", ItemsResourcesPath, itemID));

        if(item == null)
        {
            // If item 0 is also absent, null is returned.
            item = Resources.Load<GameObject>(string.Format("{0}{1}", ItemsResourcesPath, 0));
        }

        return item;
    }

    /// <summary>
    /// Stores both hits and misses per id for the lifetime of the app, so each id is loaded at most
    /// once here. The byte key caps the cache at 256 entries.
    /// </summary>
    private static Dictionary<byte, bool> containItemsCache = new Dictionary<byte, bool>();
    public static bool ContainsItem(byte itemID)
    {
        if (containItemsCache.ContainsKey(itemID))
        {
            return containItemsCache[itemID];
        }

        var item = Resources.Load<GameObject>(string.Format("{0}{1}", ItemsResourcesPath, itemID));
        containItemsCache.Add(itemID, item != null);

        return item != null;
    }

    public static GameObject GetGym(byte gymID)
    {
        return Resources.Load<GameObject>(string.Format("{0}{1}", GymsResourcesPath, gymID));
    }

    public static RuntimeAnimatorController GetUIFighterAnimator(bool isLooping)
    {
        if (isLooping)
        {
            return Resources.Load<RuntimeAnimatorController>(string.Format("{0}{1}", AnimatorResourcesPath, "UI_Fighter_Looping_Animator"));
        }
        return Resources.Load<RuntimeAnimatorController>(string.Format("{0}{1}", AnimatorResourcesPath, "UI_Fighter_Animator"));
    }

    public static RuntimeAnimatorController GetFightAnimator()
    {
        return Resources.Load<RuntimeAnimatorController>(string.Format("{0}{1}", AnimatorResourcesPath, "Fighter"));
    }

    /// <summary>
    /// Unlike GetItem there is no fallback. The named prefab must exist under Tutorial/ and carry a
    /// FakeFight component.
    /// </summary>
    public static FakeFight GetTutorialFakeFight(string dataName)
    {
        return Resources.Load<GameObject>(string.Format("{0}{1}", TutorialResourcesPath, dataName)).GetComponent<FakeFight>();
    }

    public static TextAsset GetTutorialTextAsset(string assetName)
    {
        return Resources.Load<TextAsset>(string.Format("{0}{1}", TutorialResourcesPath, assetName));
    }

    public static TextAsset GetFightAnimationData()
    {
        return Resources.Load<TextAsset>(string.Format("{0}{1}", AnimatorResourcesPath, "FightMoveDataContainer"));
    }
}
