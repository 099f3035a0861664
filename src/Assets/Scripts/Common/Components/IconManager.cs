/*
 * Keeps rendered icon textures in an in-memory cache per IconType and icon ID, backed by PNG files
 * under the persistent data path, and builds any missing icon by rendering a scene object. Each
 * preload call records a single customer screen and starts a coroutine that walks the requested
 * IDs one at a time. Each ID is taken from memory, then from disk, and otherwise handed to
 * IconRenderInstantiator together with a receiver callback. The coroutine then waits until
 * readyForNext turns true, which in this class only ReceiveNewIcon does. When a batch ends, the
 * matching render helper is stopped and the customer is notified once; batches share the customer
 * and readyForNext fields. The RealTime methods instead return a live RenderTexture of a freshly
 * built object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using UnityEngine;
using System.IO;
using Common.Enums;
using Common.Helpers;
using Common.Operations.DataTransferObjects;

public class IconManager : Singleton<IconManager>
{
	/// <summary>
	/// Receiver signature passed to the render helpers; the private *Received methods match it and
	/// forward to ReceiveNewIcon with a fixed IconType.
	/// </summary>
	public delegate void IconReceiver(long iconID, Texture2D theTexture);

	/// <summary>
	/// Set once every IconType has an inner dictionary, so the enum scan in LoadedTextures runs
	/// only on first access.
	/// </summary>
	private bool checkedTheLoadedTexturesDict;
	/// <summary>
	/// Outer key is the icon kind, inner key is the icon ID within that kind.
	/// </summary>
	private Dictionary<IconType, Dictionary<long, Texture2D>> loadedTextures;

	public Dictionary<IconType, Dictionary<long, Texture2D>> LoadedTextures
	{
		// Creates the outer dictionary lazily and fills an empty inner dictionary for every
		// IconType. PreloadIcon and ReceiveNewIcon index LoadedTextures[type] directly and rely on
		// this fill to avoid KeyNotFoundException.
		get
		{
			if (loadedTextures == null)
			{
				loadedTextures = new Dictionary<IconType, Dictionary<long, Texture2D>>();
			}

			if (!checkedTheLoadedTexturesDict)
			{
				string[] types = Enum.GetNames(typeof(IconType));
				foreach (string typeName in types)
				{
					IconType value = (IconType)Enum.Parse(typeof(IconType), typeName);

					// Enum names that share a value parse to the same key, so the check stops a
					// duplicate Add from throwing.
					if (!loadedTextures.ContainsKey(value))
					{
						loadedTextures.Add(value, new Dictionary<long, Texture2D>());
					}
				}
				checkedTheLoadedTexturesDict = true;
			}

			return loadedTextures;
		}
	}

	/// <summary>
	/// False while a render requested by a coroutine is pending; the coroutines poll it to resume.
	/// </summary>
	private bool readyForNext = true;
	/// <summary>
	/// Single slot: a preload started while another is running overwrites it, and the last batch to
	/// finish notifies whatever screen is stored.
	/// </summary>
	MMAScreen customer;

	/// <summary>
	/// Reads only the memory cache and never touches disk, returning null when the type or ID is
	/// absent. Clamp is reapplied on every hit.
	/// </summary>
	public UnityEngine.Texture2D GetIcon(IconType theIconType, long itemID)
	{
		Dictionary<long, Texture2D> clls;
		LoadedTextures.TryGetValue(theIconType, out clls);
		if (clls != null)
		{
			Texture2D cl;
			clls.TryGetValue(itemID, out cl);
			if (cl != null)
			{
				cl.wrapMode = TextureWrapMode.Clamp;
			}
			return cl;
		}
		return null;
	}

	/// <summary>
	/// Drops the cached entry if present and deletes the PNG whether or not the icon was in memory.
	/// </summary>
	public void RemoveIcon(IconType theIconType, long itemID)
	{
		Dictionary<long, Texture2D> clls;
		LoadedTextures.TryGetValue(theIconType, out clls);
		if (clls != null)
		{
			Texture2D cl;
			clls.TryGetValue(itemID, out cl);
			if (cl != null)
			{
				clls.Remove(itemID);
			}
		}
		RemovePNG(GetPath(theIconType, itemID, true));

	}

	public static void RemovePNG(string filePath)
	{
		if (File.Exists(filePath))
		{
			File.Delete(filePath);
		}
	}

	public bool ReadyForNext()
	{
		return readyForNext;
	}

	/// <summary>
	/// Builds persistentDataPath/Icons/&lt;type&gt;/&lt;ID&gt;, appending ".png" only when asked.
	/// For example, GymItem 42 gives .../Icons/GymItem/42.png for LoadPNG. The render calls receive
	/// the path without the extension.
	/// </summary>
	private string GetPath(IconType iconType, long ID, bool withExtention = false)
	{
		if(withExtention)
		return Path.Combine(Application.persistentDataPath, Path.Combine(Path.Combine("Icons", iconType.ToString()), ID.ToString())) + ".png";
		else
		return Path.Combine(Application.persistentDataPath, Path.Combine(Path.Combine("Icons", iconType.ToString()), ID.ToString()));
	}

	public void PreloadIconsFromCategory(MMAScreen _customer, byte _category, bool loadAll)
	{
		customer = _customer;
		// Takes ItemGSI entries in the given category (or all of them when loadAll is set) whose
		// key, narrowed to byte, exists in the bundle, and removes duplicate keys.
		StartCoroutine(PreloadItemIconsCoroutine(GymItemIconReceived, Obravel.Storage.Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.ItemGSI>().Values.Where(item => (item.Value.ItemCategoryId == _category || loadAll) && MMABundleLoader.ContainsItem((byte)item.Key)).Select(item => item.Key).Distinct()));
	}

	public void PreloadSingleItemIcon(MMAScreen _customer, short id)
	{
		customer = _customer;
		IconReceiver callback = GymItemIconReceived;
		List<short> ids = new List<short>();
		ids.Add(id);
		StartCoroutine(PreloadItemIconsCoroutine(callback,ids));
	}

	public void PreloadPlacedItemIcons(MMAScreen _customer)
	{
		customer = _customer;
		// Keeps only placed gym items that resolve to a bought item, then renders the bought
		// item's ID once per distinct ID.
		StartCoroutine(PreloadItemIconsCoroutine(GymItemIconReceived, GymDesignManager.Instance.CurrentGym.ItemsInGym.Where(gi => GymManager.Instance.Gym.GetBoughtItem(gi) != null).Select(i=> GymManager.Instance.Gym.GetBoughtItem(i).ID).Distinct().ToArray()));
	}

	public void PreloadIconsFromInventory(MMAScreen _customer)
	{
		customer = _customer;
		StartCoroutine(PreloadItemIconsCoroutine(GymItemIconReceived, GymManager.Instance.Gym.Items.Select(i => i.Value.ID)));
	}

	public void PreloadFacilityIcons(MMAScreen _customer)
	{
		customer = _customer;
		// Covers every GymTypeGSI entry, not a caller-chosen subset.
		StartCoroutine(PreloadFacilityIconsCoroutine(IconType.GymType, GymIconReceived));
	}

	public void PreloadFightersFromList(IEnumerable<KeyValuePair<long, Assets.Scripts.User.FighterInfo>> fighters, 
		MMAScreen _customer, bool isStand)
	{
		customer = _customer;
		// Converts each fighter to the six-byte appearance array before the shared byte-based
		// path.
		PreloadFightersFromBytes(fighters.ToDictionary(key => key.Key, value => ExtractAppearanceFromDTO(value.Value.fighterSimpleDTO)), _customer, isStand);
	}

	public void PreloadFightersFromAppearanceDTOs(Dictionary<long, Common.Operations.DataTransferObjects.FighterAppearanceDTO> fighters,
		MMAScreen _customer, bool isStand)
	{
		customer = _customer;
		PreloadFightersFromBytes(fighters.ToDictionary(key => key.Key, value => ExtractAppearanceFromDTO(value.Value)), _customer, isStand);
	}

	/// <summary>
	/// isStand selects both the icon kind (FighterStand or FighterFace) and the matching receiver,
	/// so stand and face icons are cached separately.
	/// </summary>
	public void PreloadFightersFromBytes(Dictionary<long, byte[]> appearances,
	MMAScreen _customer, bool isStand)
	{
		customer = _customer;
		if (isStand)
		{
			StartCoroutine(PreloadFighterIconsFromBytesCoroutine(appearances, IconType.FighterStand, FighterStandIconReceived));
		}
		else
		{
			StartCoroutine(PreloadFighterIconsFromBytesCoroutine(appearances, IconType.FighterFace, FighterFaceIconReceived));
		}
	}

	/// <summary>
	/// Sets no customer and uses the caller's callback. The coroutine resumes after each render
	/// only if that callback leads to readyForNext becoming true, for example by calling
	/// ReceiveNewIcon.
	/// </summary>
	public void PreloadFightersFromBytesTutorial(Dictionary<long, byte[]> appearances, bool isStand, IconManager.IconReceiver receiveCallback)
	{
		StartCoroutine(PreloadFighterIconsFromBytesCoroutine(appearances, isStand ? IconType.FighterStand : IconType.FighterFace, receiveCallback));
	}

	/// <summary>
	/// Processes IDs strictly one at a time, because only one readyForNext flag tracks the pending
	/// render.
	/// </summary>
	private System.Collections.IEnumerator PreloadItemIconsCoroutine(IconReceiver callbackDelegate, IEnumerable<short> ids)
	{
		foreach (var id in ids)
		{
			if (!PreloadIcon(id, IconType.GymItem))
			{
				readyForNext = false;
				GameObject item =  IconRenderInstantiator.GetGymItemForRender(id, GetPath(IconType.GymItem, id), IconType.GymItem, callbackDelegate, true);
				
				// A null instance means no render was started, so nothing would ever set
				// readyForNext; the coroutine yields one frame and moves on instead of waiting.
				if (item != null)
				{
					yield return new WaitWhile(() => !readyForNext);
				}
				else
				{
					yield return new WaitForSeconds(0f);
				}
			}
		}
		// Stops the item renderer only after the whole batch, then notifies the customer.
		ItemsRenderSceneHelper.StopRenderingItem();
		ProvideIconsToCustomer();
	}

	private System.Collections.IEnumerator PreloadFacilityIconsCoroutine(IconType iconType, IconReceiver callbackDelegate)
	{
		foreach (var gym in Obravel.Storage.Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.GymTypeGSI>().Values)
		{
			if (!PreloadIcon(gym.Key, iconType))
			{
				readyForNext = false;
				GameObject item = IconRenderInstantiator.GetGymForRender(gym.Key, GetPath(iconType, gym.Key), callbackDelegate, true);

				if (item != null)
				{
					yield return new WaitWhile(() => !readyForNext);
				}
				else
				{
					yield return new WaitForSeconds(0f);
				}
			}
		}
		GymRenderSceneHelper.StopRenderingItem();
		ProvideIconsToCustomer();
	}

	/// <summary>
	/// Unlike the item and facility coroutines, this one does not check the instantiation result,
	/// so every uncached fighter waits for its receiver.
	/// </summary>
	private System.Collections.IEnumerator PreloadFighterIconsFromBytesCoroutine(Dictionary<long, byte[]> data, IconType fighterIconType, IconReceiver callbackDelegate)
	{
		bool isStand = fighterIconType == IconType.FighterStand ? true : false;
		foreach (KeyValuePair<long, byte[]> kvp in data)
		{
			if (!PreloadIcon(kvp.Key, fighterIconType))
			{
				readyForNext = false;
				IconRenderInstantiator.InstantiateFighterForRender(kvp.Key, kvp.Value, GetPath(fighterIconType, kvp.Key), callbackDelegate, isStand);
				yield return new WaitWhile(() => !readyForNext);
			}
			else
			{
				// Icons already cached or on disk are still pushed to the callback immediately, so
				// a caller-supplied receiver sees every requested ID.
				callbackDelegate(kvp.Key, GetIcon(fighterIconType, kvp.Key));
			}
		}
		// Stops only the helper that matches the icon kind used for this batch.
		if (isStand)
		{
			BodyRenderSceneHelper.StopRenderingPortrait();
		}
		else
		{
			PortraitRenderSceneHelper.StopRenderingPortrait();
		}
		ProvideIconsToCustomer();
	}

	/// <summary>
	/// Layout is {skin, hair, lips, eyes, chest, gender}. A slot missing from the deserialized
	/// appearance stays 0, because TryGetValue writes the default value on a miss. For example, an
	/// appearance with only Hair=3 and skin 2 gives {2,3,0,0,0,gender}.
	/// </summary>
	public static byte[] ExtractAppearanceFromDTO(Common.Operations.DataTransferObjects.FighterAppearanceDTO _a)
	{
		byte skin =_a.SkinType;
		Dictionary<AppearanceTypes, byte> appearance = AppearanceHelper.Deserialize(_a.Appearance);
		byte hairType = 0;
		appearance.TryGetValue(AppearanceTypes.Hair, out hairType);
		byte lipsType = 0;
		appearance.TryGetValue(AppearanceTypes.Lips, out lipsType);
		byte eyesType = 0;
		appearance.TryGetValue(AppearanceTypes.Eyes, out eyesType);
		byte chestType = 0;
		appearance.TryGetValue(AppearanceTypes.Chest, out chestType);
		return new byte[6] { skin, hairType, lipsType, eyesType, chestType, (byte)_a.Gender };
	}

    /// <summary>
    /// Same six-byte layout read from FighterSimpleDTO, with the last byte set to 1 for male and 0
    /// otherwise.
    /// </summary>
    public static byte[] ExtractAppearanceFromDTO(Common.Operations.DataTransferObjects.FighterSimpleDTO fighter)
    {
        byte skin = (byte)fighter.Info.GetFighterInfo().SkinType;
        byte hairType = 0;
        fighter.Info.GetFighterInfo().GetAppearance().TryGetValue(AppearanceTypes.Hair, out hairType);
        byte lipsType = 0;
        fighter.Info.GetFighterInfo().GetAppearance().TryGetValue(AppearanceTypes.Lips, out lipsType);
        byte eyesType = 0;
        fighter.Info.GetFighterInfo().GetAppearance().TryGetValue(AppearanceTypes.Eyes, out eyesType);
        byte chestType = 0;
        fighter.Info.GetFighterInfo().GetAppearance().TryGetValue(AppearanceTypes.Chest, out chestType);
        return new byte[6] { skin, hairType, lipsType, eyesType, chestType, (byte)(fighter.Info.GetFighterInfo().isMale() ? 1 : 0) };
    }

    /// <summary>
    /// Stops any running item render first, then instantiates the item with no save path or
    /// callback and rendering disabled, so nothing is written to disk. The size, default 650, is
    /// passed straight to the helper.
    /// </summary>
    public RenderTexture GetRealTimeTextureByItem(byte gymItemID, bool _shouldSpin, int size = 650)
	{
		ItemsRenderSceneHelper.StopRenderingItem();
		GameObject item = IconRenderInstantiator.GetGymItemForRender(gymItemID, null, IconType.GymItem,null,false);
		RenderTexture result = ItemsRenderSceneHelper.RealTimeRenderItem(item, size, _shouldSpin);
		return result;
	}

	public RenderTexture GetRealTimeTextureByGym(byte gymTypeID, bool _shouldSpin)
	{
		// Same sequence as the item version, using the gym helper and the gym instance with its
		// environment stripped.
		GymRenderSceneHelper.StopRenderingItem();
		GameObject item = IconRenderInstantiator.GetGymForRender(gymTypeID, null, null, false);
		RenderTexture result = GymRenderSceneHelper.RealTimeRenderItem(item, _shouldSpin);
		return result;
	}

	public RenderTexture GetRealTimeTextureByFighter(Common.Operations.DataTransferObjects.FighterSimpleDTO _id, bool _shouldSpin,
		UI_Fighter_Moves[] customMoves = null, string customFocusBone = null, Action<UI_Fighter_Animation> remoteControl = null)
	{
		// The previous body render is stopped before materializing a new fighter, so only the
		// latest request drives the shared body renderer.
		BodyRenderSceneHelper.StopRenderingPortrait();
		GameObject fighter = FighterBuilder.FighterMaterializer(_id, InstantiationSituation.UI, customMoves, remoteControl);
		RenderTexture result= BodyRenderSceneHelper.RealTimeRenderItem(fighter, _shouldSpin, customFocusBone);
		return result;
	}

	public RenderTexture GetRealTimeTextureByFighter(Common.Operations.DataTransferObjects.FighterInfoDTO _id, bool _shouldSpin,
		UI_Fighter_Moves[] customMoves = null, string customFocusBone = null, Action<UI_Fighter_Animation> remoteControl = null)
	{
		BodyRenderSceneHelper.StopRenderingPortrait();
		GameObject fighter = FighterBuilder.FighterMaterializer(_id, InstantiationSituation.UI, customMoves, remoteControl);
		RenderTexture result = BodyRenderSceneHelper.RealTimeRenderItem(fighter, _shouldSpin, customFocusBone);
		return result;
	}

	public RenderTexture GetRealTimeTextureByFighters(Common.Operations.DataTransferObjects.FighterSimpleDTO _idOne, 
		Common.Operations.DataTransferObjects.FighterSimpleDTO _idTwo, bool _shouldSpin,
		UI_Fighter_Moves[] customMoves = null, string customFocusBone = null, Action<UI_Fighter_Animation> remoteControl = null)
	{
		// Both fighters receive the same customMoves and remoteControl, and a single RenderTexture
		// shows the pair.
		BodyRenderSceneHelper.StopRenderingPortrait();
		GameObject fighter = FighterBuilder.FighterMaterializer(_idOne, InstantiationSituation.UI, customMoves, remoteControl);
		GameObject rival = FighterBuilder.FighterMaterializer(_idTwo, InstantiationSituation.UI, customMoves, remoteControl);
		RenderTexture result = BodyRenderSceneHelper.RealTimeRenderItem(fighter, rival, _shouldSpin, customFocusBone);
		return result;
	}

	public RenderTexture GetRealTimeTextureByBytes(byte [] appearance, bool _shouldSpin, UI_Fighter_Moves[] customMoves = null, string customFocusBone = null, bool isMale = true)
	{
		BodyRenderSceneHelper.StopRenderingPortrait();
		GameObject fighter = FighterBuilder.FighterMaterializerByBytes(appearance, InstantiationSituation.UI, isMale);
		RenderTexture result = BodyRenderSceneHelper.RealTimeRenderItem(fighter, _shouldSpin, customFocusBone);
		return result;
	}

	public RenderTexture GetExistingRealtimeFighter()
	{
		return BodyRenderSceneHelper.GetActiveRT();
	}

	/// <summary>
	/// Reads the PNG on every call and never adds it to the cache, returning null when the file is
	/// absent.
	/// </summary>
	public Texture2D ForceLoadIcon(long iconID, IconType theIconType)
	{
		string path = GetPath(theIconType, iconID, true);

		Texture2D myLoadedTexture = LoadPNG(path);

		if (myLoadedTexture != null)
		{
			myLoadedTexture.wrapMode = TextureWrapMode.Clamp;

			myLoadedTexture.name = theIconType.ToString() + iconID;
		}

		return myLoadedTexture;
	}

	// Preloading icons from disk, true if already in memory or loaded succesfully from disk to memory, else false
	bool PreloadIcon(long iconID, IconType theIconType)
	{
		// A cache hit returns true without disk access. A disk hit is cached under a name made of
		// type and ID, such as "GymItem42", before returning true.
		if (!LoadedTextures[theIconType].ContainsKey(iconID))
		{
			string path =GetPath(theIconType,iconID,true);

			Texture2D myLoadedTexture = LoadPNG(path);

			if (myLoadedTexture != null)
			{
				myLoadedTexture.wrapMode = TextureWrapMode.Clamp;

				myLoadedTexture.name = theIconType.ToString() + iconID;
				LoadedTextures[theIconType].Add(iconID, myLoadedTexture);
				return true;
			}
			else
			{
				return false; 
			}
		}
		else
		{
			return true;
		}
	}

	void FighterFaceIconReceived(long iconID, Texture2D theTexture)
	{
		ReceiveNewIcon(IconType.FighterFace, iconID, theTexture);
	}

	void FighterStandIconReceived(long iconID, Texture2D theTexture)
	{
		ReceiveNewIcon(IconType.FighterStand, iconID, theTexture);
	}

	void GymItemIconReceived(long iconID, Texture2D theTexture)
	{
		ReceiveNewIcon(IconType.GymItem, iconID, theTexture);
	}

	void CategoryIconReceived(long iconID, Texture2D theTexture)
	{
		ReceiveNewIcon(IconType.CategoryFront, iconID, theTexture);
	}

	void GymIconReceived(long iconID, Texture2D theTexture)
	{
		ReceiveNewIcon(IconType.GymType, iconID, theTexture);
	}

	public void ReceiveNewIcon(IconType iconType, long iconID, Texture2D theTexture)
	{
		// Copies the received texture into a new non-mipmapped texture of the same size and
		// format. The cache then holds its own texture rather than the object passed in by the
		// render source.
		Texture2D cpy = new Texture2D(theTexture.width, theTexture.height, theTexture.format, false);
		Graphics.CopyTexture(theTexture, cpy);
		cpy.Apply(false);

		cpy.name = iconType.ToString() + iconID;

		// The first texture stored for an ID wins; a later one for the same ID leaves the cache
		// unchanged, and the new copy is not stored.
		if (!LoadedTextures[iconType].ContainsKey(iconID))
		{
			LoadedTextures[iconType].Add(iconID, cpy);
		}

		// Always released, even for duplicates, so the waiting coroutine moves to the next ID.
		readyForNext = true;
	}

	public static Texture2D LoadPNG(string filePath)
	{

		Texture2D tex = null;
		byte[] fileData;

		// Returns null when the file is absent; otherwise it starts from a 2x2 ARGB32 texture that
		// LoadImage replaces.
		if (File.Exists(filePath))
		{
			fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2, TextureFormat.ARGB32,false);
			tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
		}
		return tex;
	}

	// Trigger customer moving forward
	void ProvideIconsToCustomer()
	{
		// The loading animation is hidden at the end of every batch, even when no customer is
		// stored.
		Singleton<PopupSystem>.Instance.HideLoadingAnimation();
		if (customer != null)
		{
			// The field is cleared before the callback runs, so a preload started from
			// OnResoursesLoaded can store its own customer without it being wiped here.
			MMAScreen scr = customer;
			customer = null;
			scr.OnResoursesLoaded();
		}
	}
}

/// <summary>
/// Creates scene instances of gym items, gyms and fighters and hands them to the render helpers
/// that produce icon textures.
/// </summary>
public static class IconRenderInstantiator
{
	const string gymPrefabPath = "Gyms/";

	public static GameObject GetGymItemForRender(short itemID, string _savePath, IconType iconType, IconManager.IconReceiver _callback, bool shouldRenerIcon)
	{
		// The bundle lookup narrows the short ID to byte.
		GameObject resObject = MMABundleLoader.GetItem((byte)itemID);
		GameObject result = GetResourceItemForRender(resObject, itemID, _savePath, iconType, _callback,shouldRenerIcon);
		if (result != null && result.GetComponent<GymMembersManager>() != null)
		{
			// The GymMembersManager component is removed from the render copy so it does not run
			// on that copy.
			UnityEngine.Object.Destroy(result.GetComponent<GymMembersManager>());
		}
		return result;
	}

	public static GameObject GetGymForRender(byte gymDataID, string _savePath, IconManager.IconReceiver _callback, bool shouldRenerIcon)
	{
		GameObject resObject = MMABundleLoader.GetGym(gymDataID);
		GameObject result = GetResourceItemForRender(resObject, gymDataID, _savePath, IconType.GymType, _callback, shouldRenerIcon);
		// A null result means neither the gym nor the fallback bundle item 0 could be found.
		if (result == null) return null;
		if (result.GetComponent<GymMembersManager>() != null)
		{
			UnityEngine.Object.Destroy(result.GetComponent<GymMembersManager>());
		}
		GymType gt = result.GetComponent<GymType>();
		if (gt != null)
		{
			// The gym's environment object is destroyed so the render shows the gym model only.
			UnityEngine.Object.Destroy(gt.enviromentGO);
		}
		return result;
	}

	private static GameObject GetResourceItemForRender(GameObject resObject, long iconID, string _savePath, IconType iconType, IconManager.IconReceiver _callback, bool shouldRenerIcon)
	{
		GameObject result=null;
		// When the requested prefab is missing, bundle item 0 is cloned in its place; null is
		// returned only if that item is missing too.
		if (resObject == null)
		{
			result = MMABundleLoader.GetItem(0);
			if(result==null) return null;
			result = UnityEngine.Object.Instantiate(result) as GameObject;
		}
		else
		{
			result = UnityEngine.Object.Instantiate(resObject) as GameObject;
		}

		if (shouldRenerIcon)
		{
			// Dispatches to the helper for the icon kind. FighterFace and FighterStand do nothing
			// here because fighters go through InstantiateFighterForRender.
			switch (iconType)
			{
				case IconType.FighterFace:
					break;
				case IconType.FighterStand:
					break;
				case IconType.GymType:
					GymRenderSceneHelper.RenderItem(iconID, result, _savePath, _callback);
					break;
				case IconType.GymItem:
					ItemsRenderSceneHelper.RenderItem(iconID, result, _savePath, _callback);
					break;
				case IconType.CategoryFront:
					CategoryRenderSceneHelper.RenderItem(iconID, result, _savePath, _callback);
					break;
			}
		}
		return result;
	}

	public static void InstantiateFighterForRender(long iconID, byte[] appearanceArray, 
		string _savePath, IconManager.IconReceiver _callback, bool isStand, bool isMale = true)
	{
		// Builds the fighter from the appearance bytes, then sends it to the portrait helper for
		// faces or the body helper for stand icons.
		GameObject result = FighterBuilder.FighterMaterializerByBytes(appearanceArray, InstantiationSituation.UI, isMale);

		if (!isStand)
		{
			PortraitRenderSceneHelper.RenderPortrait(iconID, result,
				_savePath, _callback);
		}
		else
		{
			BodyRenderSceneHelper.RenderPortrait(iconID, result,
				_savePath, _callback);
		}

		return;
	}
}
