/*
 * Draws four debug IMGUI buttons that drive the fighter Animator: three fire idle direction
 * triggers, and the fourth picks a random Blend and fires IdleBlend.
 */
using UnityEngine;
using Obravel.Logger;

public class GymAnimationManager : MonoBehaviour {
	[SerializeField] private Animator fighterAnimationController;

	void OnGUI()
	{
		if(GUI.Button(new Rect(100,10,300,70),"Left"))
		{
			fighterAnimationController.SetTrigger("idleLeft");
		}
		if(GUI.Button(new Rect(100,80,300,70),"Right"))
		{
			fighterAnimationController.SetTrigger("idleRight");
		}
		if(GUI.Button(new Rect(100,150,300,70),"Up"))
		{
			fighterAnimationController.SetTrigger("idleUp");
		}
		if(GUI.Button(new Rect(100,220,300,70),"StartSomeAnimation"))
		{
			StartSomeAnimation();
		}
	
	}

	/// <summary>
	/// Acts only when layer 0 is in the idle or EmptyState state, and otherwise logs a warning.
	/// Blend gets a random float from 0 to 0.6 inclusive and is set before the trigger, so the
	/// value is in place when the transition starts.
	/// </summary>
	private void StartSomeAnimation()
	{
		var stateInfo = fighterAnimationController.GetCurrentAnimatorStateInfo(0);

		if(stateInfo.IsName("idle") || fighterAnimationController.GetCurrentAnimatorStateInfo(0).IsName("EmptyState"))
		{
			fighterAnimationController.SetFloat("Blend", Random.Range(0f, 0.6f));
			fighterAnimationController.SetTrigger("IdleBlend");
		}
		else
		{
			Log.w("Not valid state");
		}


	}
}
