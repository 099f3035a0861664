/*
 * Shows a damage number one texture per digit, filling at most three containers. It blends a heavy
 * animation layer by the amount of damage, sizes a flare to the digit count, and hides itself 1.2
 * seconds after the latest call.
 */
using UnityEngine;

public class DamageQuadNumbersDisplayer : MonoBehaviour
{
	private const float timeToHide = 1.2f;

	public Texture[] textures;

	public MeshRenderer[] containers;

	public Animator anim;

	public Transform flare;

	public UIGrid grid;

	public bool Hidden
	{
		get
		{
			return base.gameObject.activeSelf;
		}
	}

	public void DisplayThis(int _dmg)
	{
		Util.ResetTransform(this.grid.transform.parent);
		// Damage from 0 to 100 maps to layer-1 weight 0 to 1, so 40 gives 0.4 and anything over
		// 100 gives full weight.
		float numIndex = Mathf.Clamp((float)_dmg, 0f, 100f);
		float w = Mathf.InverseLerp(0f, 100f, numIndex);
		if (!this.anim.isInitialized)
		{
			this.anim.Rebind();
		}
		this.anim.SetLayerWeight(1, w);
		this.anim.Play("3dDmgNumLight", 0, 0f);
		this.anim.Play("3dDmgNumHeavy", 1, 0f);
		byte currentNumberOfDigits = 0;
		// Digits go right to left into containers 2, 1 and 0. For 47, container 2 gets 7 and
		// container 1 gets 4; container 0 is then hidden and the flare width is 4. Zero or
		// negative damage hides all three.
		while (_dmg > 0)
		{
			this.containers[(int)(2 - currentNumberOfDigits)].gameObject.SetActive(true);
			this.containers[(int)(2 - currentNumberOfDigits)].material.mainTexture = this.textures[_dmg % 10];
			currentNumberOfDigits += 1;
			_dmg /= 10;
		}
		for (byte i = 0; i < 3 - currentNumberOfDigits; i += 1)
		{
			this.containers[(int)i].gameObject.SetActive(false);
		}
		this.flare.localScale = new Vector3((float)(currentNumberOfDigits * 2), 2f, 1f);
		this.grid.Reposition();
		// Cancelling first means repeated hits keep the number visible until 1.2 seconds after the
		// last one.
		base.CancelInvoke("Hide");
		base.Invoke("Hide", 1.2f);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
	}
}
