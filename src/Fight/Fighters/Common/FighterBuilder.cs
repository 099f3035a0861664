/*
 * Builds fighter GameObjects and dresses them in a fixed order. Each materializer instantiates a
 * template prefab and copies the body mesh and material from the Fighter_ prefab that matches skin
 * color and gender. It then customizes the fighter and, for the arena, swaps the animator.
 * Customizing calls CustomFighter in this order: SetSkinColor, then hair and beard models, then
 * their colors, then shorts or shirt, because the skin call replaces the body material and the
 * color calls tint whatever models are attached. Appearance comes from a FighterInfoDTO or from a
 * byte array of skin, hair, beard, hair color, beard color and an optional gender byte.
 */
using System;
using UnityEngine;

using Common.Enums;
using Common.Operations.DataTransferObjects;
using Common.Models.StorageModels.GridStorageItems;

using Obravel.Extentions;
using Obravel.Storage;

public static class FighterBuilder
{
	private static string fighterPartsPath = "Portraits/CustomFighterModel/";
	private static string BaseFighterPath = "Fight/Fighters/";

	public static GameObject FighterMaterializer(FighterSimpleDTO fighter, InstantiationSituation situation, UI_Fighter_Moves[] customMoves = null, Action<UI_Fighter_Animation> remoteControl = null)
	{
		return FighterMaterializer(fighter.Info.GetFighterInfo(), situation, customMoves, remoteControl);
	}

	public static GameObject FighterMaterializer(FighterInfoDTO fighter, InstantiationSituation situation, UI_Fighter_Moves[] customMoves = null, Action<UI_Fighter_Animation> remoteControl = null)
	{
		GameObject physical = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("CustomizeableFighter"));
		SkinColor skinColor = GetSkinColor(fighter.SkinType);
		GameObject resource = GetFighterResourceObject(skinColor, fighter.isMale());
		physical.GetComponent<CustomFighter>().meshRenderer.sharedMesh = resource.GetComponent<CustomFighter>().meshRenderer.sharedMesh;
		physical.GetComponent<CustomFighter>().meshRenderer.sharedMaterial = resource.GetComponent<CustomFighter>().meshRenderer.sharedMaterial;
		// Shorts index 0 is passed, so fighters built from DTOs get no shorts texture.
		FighterCustomizer(physical, fighter, 0);
		AdjustAnimatorToSituation(physical.GetComponent<Animator>(), situation);
		// The animation queue is touched only when moves or a callback were supplied.
		// remoteControl receives the UI_Fighter_Animation after its queue has been set.
		if(customMoves != null || remoteControl != null)
		{
			UI_Fighter_Animation animation = physical.GetComponent<UI_Fighter_Animation>();
			if(animation != null)
			{
				animation.SetNewQueue(customMoves, false);
				if(remoteControl != null)
				{
					remoteControl(animation);
				}
			}
		}
		return physical;
	}

	public static GameObject FighterMaterializerByBytes(byte[] appearance, InstantiationSituation situation, bool _isMale = true, int shortsIndex = 0, bool opponentIsBoss = false)
	{
		bool isMale = _isMale;
		// A sixth byte equal to 0 forces a female fighter; otherwise _isMale stands. For example,
		// {3,5,0,1,1,0} gives a female even when _isMale is true, while a five-byte array keeps
		// _isMale.
		if(appearance.Length > 5 && appearance[5] == 0)
		{
			isMale = false;
		}
		GameObject physical = null;
		if(situation != InstantiationSituation.ARENA)
		{
			physical = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("CustomizeableFighter"));
		}
		else
		{
			physical = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("ArenaFighterTemplate"));
		}
		SkinColor skinColor = GetSkinColor(appearance[0]);
		GameObject resource = GetFighterResourceObject(skinColor, isMale);
		physical.GetComponent<CustomFighter>().meshRenderer.sharedMesh = resource.GetComponent<CustomFighter>().meshRenderer.sharedMesh;
		physical.GetComponent<CustomFighter>().meshRenderer.sharedMaterial = resource.GetComponent<CustomFighter>().meshRenderer.sharedMaterial;
		FighterCustomizerByBytes(physical, appearance, isMale, shortsIndex, opponentIsBoss, false, false);
		AdjustAnimatorToSituation(physical.GetComponent<Animator>(), situation);
		return physical;
	}

	public static void FighterCustomizer(GameObject _physical, FighterSimpleDTO fighter, int shortsIndex = 0)
	{
		FighterCustomizer(_physical, fighter.Info.GetFighterInfo(), shortsIndex);
	}

	public static void FighterCustomizer(GameObject _physical, FighterInfoDTO fighter, int shortsIndex = 0)
	{
		// Here a fighter counts as male only when Gender equals 1.
		bool isMale = fighter.Gender == 1;
		_physical.GetComponent<CustomFighter>().SetSkinColor(fighter.SkinType, isMale);

		byte hair = 0;
		fighter.GetAppearance().TryGetValue(AppearanceTypes.Hair, out hair);
		// A disallowed hair id skips SetHair, so any hair model already attached stays.
		if(AllowedHair(fighter.SkinType, hair))
		{
			SetHair(_physical, hair);
		}

		if(isMale)
		{
			byte beard = 0;
			fighter.GetAppearance().TryGetValue(AppearanceTypes.Beard, out beard);
			if(AllowedBeard(fighter.SkinType, beard))
			{
				SetBeard(_physical, beard);
			}
		}

		byte hairColor = 0;
		fighter.GetAppearance().TryGetValue(AppearanceTypes.HairColor, out hairColor);
		// Colors come after the models because SetHairColor and SetBeardColor tint the currently
		// attached models and do nothing when none is attached.
		_physical.GetComponent<CustomFighter>().SetHairColor(hairColor);

		if(isMale)
		{
			byte beardColor = 0;
			fighter.GetAppearance().TryGetValue(AppearanceTypes.BeardColor, out beardColor);
			_physical.GetComponent<CustomFighter>().SetBeardColor(beardColor);
		}

		if(shortsIndex > 0)
		{
			_physical.GetComponent<CustomFighter>().SetShorts(shortsIndex);
		}
	}

	public static void FighterCustomizerByBytes(GameObject _physical, byte[] appearance, bool isMale, int shortsIndex, bool opponentIsBoss, bool hasShirt = false, bool reloadMesh = false)
	{
		CustomFighter customFighter = _physical.GetComponent<CustomFighter>();
		// With reloadMesh, the mesh and material are copied again from the skin and gender prefab,
		// so an existing fighter can change body. appearance[0] is cast straight to SkinColor,
		// just as GetSkinColor does.
		if(reloadMesh)
		{
			GameObject resource = GetFighterResourceObject((SkinColor)appearance[0], isMale);
			_physical.GetComponent<CustomFighter>().meshRenderer.sharedMesh = resource.GetComponent<CustomFighter>().meshRenderer.sharedMesh;
			_physical.GetComponent<CustomFighter>().meshRenderer.sharedMaterial = resource.GetComponent<CustomFighter>().meshRenderer.sharedMaterial;
		}
		customFighter.SetSkinColor(appearance[0], isMale);
		if(AllowedHair(appearance[0], appearance[1]))
		{
			SetHair(_physical, appearance[1]);
		}
		if(isMale && AllowedBeard(appearance[0], appearance[2]))
		{
			SetBeard(_physical, appearance[2]);
		}
		customFighter.SetHairColor(appearance[3]);
		if(isMale)
		{
			customFighter.SetBeardColor(appearance[4]);
		}
		// A boss opponent always gets shorts texture 3, whatever shortsIndex says. Otherwise
		// shorts are applied only for an index above 0.
		if(!opponentIsBoss)
		{
			if(shortsIndex > 0)
			{
				customFighter.SetShorts(shortsIndex);
			}
		}
		else
		{
			customFighter.SetShorts(3);
		}
		if(hasShirt)
		{
			customFighter.SetShirtImproved();
		}
	}

	public static GameObject MemberRandomizer()
	{
		GameObject physical = UnityEngine.Object.Instantiate<GameObject>((GameObject)Resources.Load("CustomizeableFighter"));
		// An enum name is picked with the RandomElement extension and parsed back, so the skin
		// type is always a named SkinColor member before it is cast to a byte.
		byte skinType = (byte)(SkinColor)Enum.Parse(typeof(SkinColor), Enum.GetNames(typeof(SkinColor)).RandomElement());
		// Random.Range with int bounds excludes the upper bound, so this yields 0 or 1, and 0
		// means male.
		bool isMale = UnityEngine.Random.Range(0, 2) == 0;
		GameObject resource = GetFighterResourceObject((SkinColor)skinType, isMale);
		physical.GetComponent<CustomFighter>().meshRenderer.sharedMesh = resource.GetComponent<CustomFighter>().meshRenderer.sharedMesh;
		physical.GetComponent<CustomFighter>().meshRenderer.sharedMaterial = resource.GetComponent<CustomFighter>().meshRenderer.sharedMaterial;
		// Each entry is drawn from 0 up to, but not including, the MaxValue stored for that
		// appearance type in the AppearanceGSI grid. For example, a MaxValue of 10 gives ids 0 to
		// 9, and id 0 removes the hair or beard.
		byte[] appearance = new byte[]
		{
			skinType,
			(byte)UnityEngine.Random.Range(0, (int)Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.Hair).MaxValue),
			(byte)UnityEngine.Random.Range(0, (int)Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.Beard).MaxValue),
			(byte)UnityEngine.Random.Range(0, (int)Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.HairColor).MaxValue),
			(byte)UnityEngine.Random.Range(0, (int)Storage.GetGrid<AppearanceGSI>().Get(AppearanceTypes.BeardColor).MaxValue)
		};
		FighterCustomizerByBytes(physical, appearance, isMale, 0, false, true, false);
		return physical;
	}

	public static bool AllowedBeard(byte skinType, byte beard)
	{
		// Only skin type 1 restricts beards: beard 9 with skin 1 returns false, while the same
		// beard with skin 3 returns true.
		if(skinType != 1)
		{
			return true;
		}
		if(beard == 6 || beard == 7 || beard == 9 || beard == 14 || beard == 15)
		{
			return false;
		}
		return true;
	}

	public static bool AllowedHair(byte skinType, byte hair)
	{
		// Likewise, only skin type 2 restricts hair, and it rejects ids 3, 13 and 20.
		if(skinType != 2)
		{
			return true;
		}
		if(hair == 20 || hair == 3 || hair == 13)
		{
			return false;
		}
		return true;
	}

	public static GameObject GetFighterResourceObject(SkinColor skinColor, bool isMale)
	{
		string gender = isMale ? "Male" : "Female";
		// The enum name is part of the path, so SkinColor.WHITE and male give
		// "Fight/Fighters/Fighter_WHITE_Male". Resources.Load returns null when no prefab exists
		// there.
		string fighterName = "Fighter_" + skinColor + "_" + gender;
		string path = BaseFighterPath + fighterName;
		return Resources.Load<GameObject>(path);
	}

	private static void AdjustAnimatorToSituation(Animator animator, InstantiationSituation situation)
	{
		if(animator == null)
		{
			return;
		}
		// Only the arena changes the animator, taking the controller from MMABundleLoader and the
		// FighterRig avatar; other situations keep the prefab's setup.
		if(situation == InstantiationSituation.ARENA)
		{
			animator.runtimeAnimatorController = MMABundleLoader.GetFightAnimator();
			animator.avatar = Resources.Load<Avatar>("Avatars/FighterRig");
		}
	}

	public static SkinColor GetSkinColor(byte skinType)
	{
		return (SkinColor)skinType;
	}

	public static void SetHair(GameObject _base, byte _id)
	{
		CustomFighter customFighter = _base.GetComponent<CustomFighter>();
		if(customFighter == null)
		{
			return;
		}
		// Id 0 means no hair and removes the current model. Any other id loads
		// "Portraits/CustomFighterModel/hair_<id>", so id 5 loads hair_5. A missing asset is
		// logged and the current hair stays.
		if(_id != 0)
		{
			GameObject hairResource = (GameObject)Resources.Load(fighterPartsPath + "hair_" + _id);
			if(hairResource != null)
			{
				GameObject hair = UnityEngine.Object.Instantiate<GameObject>(hairResource);
				customFighter.SetHair(hair);
			}
			else
			{
				Obravel.Logger.Log.e("[Fighter Builder] Can't load hair model with ID {0}", _id);
			}
		}
		else
		{
			customFighter.RemoveHair();
		}
	}

	public static void SetBeard(GameObject _base, byte _id)
	{
		CustomFighter customFighter = _base.GetComponent<CustomFighter>();
		if(customFighter == null)
		{
			return;
		}
		// Same rules as SetHair, using beard_<id> models: id 0 removes the beard, and a missing
		// asset is logged and changes nothing.
		if(_id != 0)
		{
			GameObject beardResource = (GameObject)Resources.Load(fighterPartsPath + "beard_" + _id);
			if(beardResource != null)
			{
				GameObject beard = UnityEngine.Object.Instantiate<GameObject>(beardResource);
				customFighter.SetBeard(beard);
			}
			else
			{
				Obravel.Logger.Log.e("[Fighter Builder] Can't load beard model with ID {0}", _id);
			}
		}
		else
		{
			customFighter.RemoveBeard();
		}
	}
}
