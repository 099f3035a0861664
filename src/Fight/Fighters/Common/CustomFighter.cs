/*
 * Holds the look of one fighter rig: the body's skinned mesh renderer, plus hair and beard models
 * hung under two anchor transforms. Callers first call SetSkinColor, which places the anchors for
 * the skin type and gender and swaps in the body material. They then attach models with SetHair
 * and SetBeard, tint them, and layer shorts, tattoo or shirt textures onto the body material.
 * SetShirt works over several frames through a coroutine and hides the fighter until the combined
 * texture arrives.
 */
using System;
using UnityEngine;
using Obravel.Logger;
using Common.Operations.DataTransferObjects;

public class CustomFighter : MonoBehaviour 
{
	[SerializeField]
	private Transform hairAnchor;
	private GameObject hairModel;

	[SerializeField]
	private Transform beardAnchor;
	private GameObject beardModel;

	public SkinnedMeshRenderer meshRenderer;

	Action<Texture2D> CombineTextureComplete;

	/// <summary>
	/// Each anchor preset is three vectors in the order AdjustAnchor reads them: local position,
	/// local Euler angles in degrees, and local scale. Hair presets go to hairAnchor and beard
	/// presets to beardAnchor.
	/// </summary>
	Vector3[] whiteBeardTransform = new Vector3[] 
	{
		new Vector3(0f, -0.013f, -0.003f),
		new Vector3(-60f, 180f, 180),
		new Vector3(1,1,1),
	};

	Vector3[] asianBeardTransform = new Vector3[] 
	{
		new Vector3(0f, 0.009f, -0.019f),
		new Vector3(-72.72296f, 179.9739f, -179.9666f),
		new Vector3(1.12931f, 1, 1)
	};

	Vector3[] prettyAsianBeardTransform = new Vector3[] 
	{
		new Vector3(0f, 0.021f, -0.009f),
		new Vector3(-67.5907f, 179.9818f, -179.974f),
		new Vector3(1.012469f, 1, 1)
	};

	Vector3[] asianHairTransform = new Vector3[] 
	{
		new Vector3(0f, -0.001f, -0.048f),
		new Vector3(-79.42136f, -179.9439f, 179.8761f),
		new Vector3(1.285969f, 0.9590576f, 1.031873f),
	};

	Vector3[] prettyAsianHairTransform = new Vector3[] 
	{
		new Vector3(0.001f, 0f, -0.007f),
		new Vector3(-63.31744f, 179.9796f, 179.9493f),
		new Vector3(1.061106f, 1.061491f, 1.031873f)
	};

	Vector3[] blackBeardTransform = new Vector3[] 
	{
		new Vector3(0f, -0.0083f, 0.0042f),
		new Vector3(-56.72046f, 179.9927f, 179.975f),
		new Vector3(0.9847245f, 1, 1)
	};

	Vector3[] blackHairTransform = new Vector3[] 
	{
		new Vector3(0f, 0.005f, -0.0172f),
		new Vector3(-62.47406f, 179.9913f, 179.9646f),
		new Vector3(1.093295f, 0.9661337f, 1)
	};

	Vector3[] femaleHairTransform = new Vector3[] 
	{
		new Vector3(-0.003f, -0.042f, 0.014f),
		new Vector3(-66.76532f, 176.9717f, -177.8182f),
		new Vector3(1.119423f, 1, 1.122234f)
	};

	#region RemoveHair
	public void RemoveHair()
	{
		// Unity's Destroy takes effect only at the end of the frame, so the reference is cleared
		// at once. This stops later calls in the same frame from treating the doomed model as
		// still attached.
		if(hairModel != null)
		{
			GameObject.Destroy(hairModel.gameObject);
			hairModel = null;
		}
	}
	#endregion
	#region SetHair
	public void SetHair(GameObject _go)
	{
		// The previous model is destroyed first, so only one hair model hangs under the anchor,
		// and this component now owns the new object.
		RemoveHair();
		_go.transform.SetParent(hairAnchor);
		Util.ResetTransform(_go.transform);
		// The model takes the anchor's layer instead of keeping its prefab layer, so
		// layer-filtered cameras treat it like the rig.
		_go.layer = hairAnchor.gameObject.layer;

		hairModel = _go;
	}
	#endregion
	#region RemoveBeard
	public void RemoveBeard()
	{
		if(beardModel != null)
		{
			GameObject.Destroy(beardModel.gameObject);
			beardModel = null;
		}
	}
	#endregion
	#region SetBeard
	public void SetBeard(GameObject _go)
	{
		RemoveBeard();
		_go.transform.SetParent(beardAnchor);
		Util.ResetTransform(_go.transform);
		_go.layer = beardAnchor.gameObject.layer;
		
		beardModel = _go;
	}
	#endregion

	#region ToggleBeard
	public void ToggleBeard(bool beard)
	{
		if(beardModel != null)
		{
			beardModel.GetComponent<MeshRenderer>().enabled = beard;
		}
	}
	#endregion

	#region SetHairColor
	public void SetHairColor(byte _colorID)
	{
		if(hairModel != null && hairModel.GetComponent<MeshRenderer>() != null) 
		{
			// Reading material gives this renderer its own material instance, so the tint does not
			// reach the prefab's shared material. Ids past the palette's end get its last color.
			hairModel.GetComponent<MeshRenderer>().material.color = HairColors.GetColor(_colorID);
		}
	}
	#endregion
	#region SetBeardColor
	public void SetBeardColor(byte _colorID)
	{
		if(beardModel != null && beardModel.GetComponent<MeshRenderer>() != null)
		{
			beardModel.GetComponent<MeshRenderer>().material.color = HairColors.GetColor(_colorID);
		}
	}
	#endregion
	
	public void SetTattoos(int _tattooIndex = 1)
	{
		// Only index 1 has a texture; any other value leaves the body texture unchanged.
		if(_tattooIndex != 1)
		{
			return;
		}
		meshRenderer.material.mainTexture = TextureCombiner.CombineTextures((Texture2D)meshRenderer.material.mainTexture, (Texture2D)Resources.Load("tattoos1"));
	}
	#region SetSkinColor
	public void SetSkinColor(byte ethnicity,bool isMale = true)
	{
		SkinColor ethinicitySkin = FighterBuilder.GetSkinColor(ethnicity);
		// For a female fighter only the hair anchor moves, to femaleHairTransform; the beard
		// anchor is left where it was.
		if(!isMale)
		{
			hairAnchor.transform.localPosition = femaleHairTransform[0];
			hairAnchor.transform.localEulerAngles = femaleHairTransform[1];
			hairAnchor.transform.localScale = femaleHairTransform[2];
		}
		else
		{
			// A skin color with no case here leaves both anchors where they were.
			switch(ethinicitySkin)
			{
			case(SkinColor.WHITE):
				// The white preset resets the hair anchor and tilts it -120 degrees about local X
				// instead of using a stored array.
				Util.ResetTransform(hairAnchor.transform);
				hairAnchor.transform.Rotate(-120f, 0f, 0f);
				beardAnchor.transform.localPosition = whiteBeardTransform[0];
				beardAnchor.transform.localEulerAngles = whiteBeardTransform[1];
				beardAnchor.transform.localScale = whiteBeardTransform[2];
				break;
				
			case(SkinColor.BLACK):
			case(SkinColor.BLACK_AFRICAN):
				AdjustAnchor(blackHairTransform, blackBeardTransform);
				break;	
				
			case(SkinColor.ASIANHAPPY):
				AdjustAnchor(asianHairTransform, asianBeardTransform);
				break;

			case(SkinColor.ASIANSTERN):
				AdjustAnchor(prettyAsianHairTransform, prettyAsianBeardTransform);
				break;
			}
		}
		// This runs for every gender and skin. The body material is replaced by the shared
		// material of the matching Fighter_ prefab, which drops any shorts, tattoo or shirt
		// texture combined earlier, so those must be applied after this call.
		meshRenderer.material = FighterBuilder.GetFighterResourceObject(ethinicitySkin, isMale).GetComponent<CustomFighter>().meshRenderer.sharedMaterial;
	}
	private void AdjustAnchor(Vector3[] hairT, Vector3[] beardT)
	{	
		hairAnchor.transform.localPosition = hairT[0];
		hairAnchor.transform.localEulerAngles = hairT[1];
		hairAnchor.transform.localScale = hairT[2];
		beardAnchor.transform.localPosition = beardT[0];
		beardAnchor.transform.localEulerAngles = beardT[1];
		beardAnchor.transform.localScale = beardT[2];
	}
	#endregion
	readonly string shortsResourcesPath = "ShortGloves_";
	public void SetShorts(int shortsIndex)
	{
		// The index is appended to the resource name, so shortsIndex 3 loads "ShortGloves_3". If
		// no such texture exists, the error is logged and the body texture is kept.
		Texture2D shorts = Resources.Load<Texture2D>(shortsResourcesPath + shortsIndex);
		if(shorts == null)
		{
			Obravel.Logger.Log.e("[CustomFighter] Can't find the short texture - " + shortsResourcesPath + shortsIndex);
			return;
		}
		meshRenderer.material.mainTexture = TextureCombiner.CombineTextures((Texture2D)meshRenderer.material.mainTexture, shorts);
	}

	readonly string shirtResourcesPath = "Shirt_";
	public void SetShirt()
	{
		Texture2D shirt = Resources.Load<Texture2D>(shirtResourcesPath);
		if(shirt == null)
		{
			Obravel.Logger.Log.e("[CustomFighter] Can't find the shirt texture - " + shirtResourcesPath);
			return;
		}
		// Hair, beard and body are hidden while the coroutine combines textures, so nothing shows
		// until the result is ready. CombineCompleted re-enables them, but only if the coroutine
		// finishes, which requires this GameObject to stay active.
		if(hairModel != null && hairModel.GetComponent<MeshRenderer>() != null) 
		{            
			hairModel.GetComponent<MeshRenderer>().enabled = false;
		}
		if(beardModel != null && beardModel.GetComponent<MeshRenderer>() != null)
		{
			beardModel.GetComponent<MeshRenderer>().enabled = false;
		}
		meshRenderer.enabled = false;
		CombineTextureComplete = CombineCompleted;
		StartCoroutine(TextureCombiner.CombineTexturesEnumerator((Texture2D)meshRenderer.material.mainTexture, shirt, CombineTextureComplete));
	}

	void CombineCompleted(Texture2D texture)
	{
		meshRenderer.material.mainTexture = texture;
		meshRenderer.enabled = true;
		if(hairModel != null && hairModel.GetComponent<MeshRenderer>() != null) 
		{            
			hairModel.GetComponent<MeshRenderer>().enabled = true;
		}
		if(beardModel != null && beardModel.GetComponent<MeshRenderer>() != null)
		{
			beardModel.GetComponent<MeshRenderer>().enabled = true;
		}
	}

	public void SetShirtImproved()
	{
		Texture2D shirt = Resources.Load<Texture2D>(shirtResourcesPath);
		if(shirt == null)
		{
			Obravel.Logger.Log.e("[CustomFighter] Can't find the shirt texture - " + shirtResourcesPath);
			return;
		}
		
		// Unlike SetShirt, nothing is combined here: the shirt goes into the material's _DetailTex
		// slot with an opaque black _DetailColor, and the renderers stay visible.
		meshRenderer.material.SetTexture("_DetailTex", shirt);
		meshRenderer.material.SetColor("_DetailColor", new Color(0,0,0,1));
	}
}
