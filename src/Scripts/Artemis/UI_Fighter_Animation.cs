/*
 * Drives a UI fighter's Animator through a queue of moves. Each frame, Update asks TimeForNext
 * whether the active move's state has ended; if so, it writes that move to the "move" integer
 * parameter and advances the queue. SetNewQueue replaces the queue and raises an interrupt, so the
 * next Update jumps to "nostate" and restarts from the front. SetNonLoopingMode swaps controllers
 * and stops the queue wrapping.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class UI_Fighter_Animation : MonoBehaviour
{
	private Animator _anim;

	public UI_Fighter_Moves[] actionNames;

	private UI_Fighter_Moves activeName;

	public int index;

	private bool interrupt;

	private bool repeating = true;

	public Animator anim
	{
		get
		{
			if (this._anim == null)
			{
				this._anim = base.GetComponent<Animator>();
			}
			return this._anim;
		}
	}

	private RuntimeAnimatorController nonLoopingController
	{
		get
		{
			return MMABundleLoader.GetUIFighterAnimator(false);
		}
	}

	private RuntimeAnimatorController loopingController
	{
		get
		{
			return MMABundleLoader.GetUIFighterAnimator(true);
		}
	}

	private void Awake()
	{
		this.anim.runtimeAnimatorController = this.loopingController;
	}

	private void Start()
	{
		this.anim.speed = UnityEngine.Random.Range(0.9f, 1.1f);
		if (this.actionNames != null && this.actionNames.Length > 0)
		{
			this.activeName = this.actionNames[0];
		}
		else
		{
			this.activeName = UI_Fighter_Moves.IDLE;
		}
	}

	private bool TimeForNext()
	{
		// A move counts as ended when layer 0 is neither in a state named after the lowercased
		// move nor transitioning; a pending interrupt forces true.
		return (!this.anim.GetCurrentAnimatorStateInfo(0).IsName(this.activeName.ToString().ToLower()) && !this.anim.IsInTransition(0)) || this.interrupt;
	}

	private void UpdateQueue()
	{
		// At the last entry with repeating off, index and activeName stay put, so the final move
		// is re-sent whenever its state ends.
		if (this.index + 1 < this.actionNames.Length)
		{
			this.index++;
		}
		else if (this.repeating)
		{
			this.index = 0;
		}
		this.activeName = this.actionNames[this.index];
	}

	private void SendAnimNextMove()
	{
		this.anim.SetInteger("move", (int)this.activeName);
	}

	private void Update()
	{
		if (this.TimeForNext())
		{
			if (this.interrupt)
			{
				this.anim.Play("nostate");
				// Minus one, so UpdateQueue's increment lands on entry 0 of the new queue.
				this.index = -1;
				this.interrupt = false;
			}
			if (this.actionNames != null && this.actionNames.Length > 0)
			{
				this.SendAnimNextMove();
				this.UpdateQueue();
			}
		}
	}

	public void SetLayerWeight(int layer, float weight, float speed)
	{
		// Layers beyond the controller's count are ignored.
		if (this.anim.layerCount <= layer)
		{
			return;
		}
		if (speed == 0f)
		{
			this.anim.SetLayerWeight(layer, weight);
		}
		else
		{
			base.StartCoroutine(this.TweenWeight(layer, weight, speed));
		}
	}

	private IEnumerator TweenWeight(int layer, float weight, float speed)
	{
		float startWeight = this.anim.GetLayerWeight(layer);
		float progress = 0f;
		// Lerp clamps progress, so the last step sets exactly the target; speed 2 at 60 fps takes
		// about 30 frames.
		while (progress <= 1f)
		{
			progress += speed * Time.deltaTime;
			this.anim.SetLayerWeight(layer, Mathf.Lerp(startWeight, weight, progress));
			yield return new WaitForEndOfFrame();
		}
		yield break;
	}

	public void SetNonLoopingMode()
	{
		this.anim.runtimeAnimatorController = this.nonLoopingController;
		this.repeating = false;
	}

	public void SetNewQueue(UI_Fighter_Moves[] _queue, bool applyRootMotion = false)
	{
		if (_queue == null)
		{
			return;
		}
		if (applyRootMotion)
		{
			this.anim.applyRootMotion = true;
		}
		this.actionNames = _queue;
		this.index = 0;
		this.interrupt = true;
	}
}
