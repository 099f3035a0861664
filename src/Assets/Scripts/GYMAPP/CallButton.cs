/*
 * Drives one call button. Init binds it to a CallData and sets its portrait. OnClicked either asks
 * the parent CallButtonManager to select it or, while cooling down, fires the "onCD" trigger.
 * Select and Activate set the animator's "position" integer: 0 when selected, 2 when deselected
 * and 1 when activated. CoolDown starts the CDtimer coroutine, which greys the portrait and drains
 * the curtain fill until the button can be used again.
 */
using System.Collections;
using UnityEngine;

public class CallButton : MonoBehaviour, AnimationListener
{
	public UISprite curtain;

	public UISprite frame;
		
	public UISprite portrait;

	private bool selected;

	public float coolDownTime;

	private float cdLeft;

	private bool onCD;

	private bool global;

	public float stepSize;

	private CallData call;

	public ParticleSystem dust;

	private Animator anim;

	public void Init(CallData _call)
	{
		this.call = _call;
		this.coolDownTime = this.call.GetCoolDown();
		this.portrait.spriteName = this.call.GetSpriteName();
		this.anim = base.GetComponent<Animator>();
	}

	public void OnClicked()
	{
		if (!this.onCD)
		{
			base.GetComponentInParent<CallButtonManager>().CallSelected(this);
		}
		else
		{
			this.anim.SetTrigger("onCD");
		}
	}

	public bool IsSelected()
	{
		return this.selected;
	}

	public CallData GetCallData()
	{
		return this.call;
	}

	public void Select(bool _s)
	{
		if (_s)
		{
			this.anim.SetInteger("position", 0);
		}
		else
		{
			this.anim.SetInteger("position", 2);
		}
		this.selected = _s;
		this.frame.enabled = this.selected;
	}

	public void Activate()
	{
		this.anim.SetInteger("position", 1);
		this.frame.enabled = (this.selected = false);
	}

	private void DustFX()
	{
		this.dust.Emit(60);
		this.CoolDown(false);
	}

	public void CoolDown(bool _global)
	{
		// The onCD guard makes a button that is already cooling down ignore further calls, so a
		// global cooldown never restarts or shortens a running one.
		if (!this.onCD)
		{
			this.onCD = true;
			this.global = _global;
			base.StartCoroutine("CDtimer");
		}
	}

	public bool OnCoolDown()
	{
		return this.onCD;
	}

	private IEnumerator CDtimer()
	{
		// The button's own cooldown is saved here and restored after the loop, because a global
		// cooldown temporarily overwrites coolDownTime with UIstatics.globalCoolDown.
		float oldTime = this.coolDownTime;
		if (this.global)
		{
			this.coolDownTime = UIstatics.globalCoolDown;
		}
		this.cdLeft = this.coolDownTime;
		this.portrait.color = Color.gray;
		while (this.cdLeft > 0f)
		{
			this.cdLeft -= this.stepSize;
			// This equals cdLeft / coolDownTime: with coolDownTime 4 and stepSize 0.5, the first
			// pass leaves cdLeft at 3.5 and the curtain fill at 0.875.
			this.curtain.fillAmount = 1f / (this.coolDownTime / this.cdLeft);
			yield return new WaitForSeconds(this.stepSize);
		}
		this.coolDownTime = oldTime;
		this.onCD = false;
		this.anim.SetTrigger("cdOver");
		this.portrait.color = Color.white;
		yield break;
	}

	public void AnimationFinished(string _name)
	{
	}
}
