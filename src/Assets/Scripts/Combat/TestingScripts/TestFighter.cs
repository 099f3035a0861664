/*
 * Per-fighter test controller. It holds the calibration transform set by TestFight and switches
 * the FighterController between animated and physics modes. Idle and PlayAnimationMove turn
 * physics off before playing, while Punch plays its animation and turns physics on after a delay.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class TestFighter : MonoBehaviour
{
	/************************************************************************/
	/* Script attached to each fighter during the testing scene. It stores the calibration
	 * transform that is later used to orient the figter in the fight.
	/************************************************************************/

	public Transform Calibration { get; set; }

	[SerializeField] private Rigidbody Pelvis;
	[SerializeField] private Rigidbody LeftHips;
	[SerializeField] private Rigidbody LeftKnee;
	[SerializeField] private Rigidbody RightHips;
	[SerializeField] private Rigidbody RightKnee;
	[SerializeField] private Rigidbody LeftArm;
	[SerializeField] private Rigidbody LeftElbow;
	[SerializeField] private Rigidbody RightArm;
	[SerializeField] private Rigidbody RightElbow;
	[SerializeField] private Rigidbody MiddleSpine;
	[SerializeField] private Rigidbody Head;
	[SerializeField] private Rigidbody PunchRigid;
	[SerializeField] private float punchStrength = 1000f;


	[SerializeField] private float delayActivateRigid = 0.7f;


	private void Start()
	{
		// Head is the fallback punch target when none is assigned, and physics starts off.
		if (PunchRigid == null)
		{
			PunchRigid = Head;
		}
		SetPhysics(false);
	}



	public void Punch()
	{
		GetComponent<Animator>().Play("standing_punch2_crit,success_standing_defender", 0);
		// After delayActivateRigid seconds (0.7 by default) the fighter switches to physics.
		// Invoke finds ActivateRigid by its name, so renaming that method silently stops this.
		Invoke("ActivateRigid", delayActivateRigid);
	}

	public void ActivateRigid()
	{
		SetPhysics(true);
		
	}

	public void Idle(bool isOffender)
	{
		SetPhysics(false);
		GetComponent<Animator>().Play("Standing_idle_Attacker");
	}


	private void SetPhysics(bool enabled)
	{
		var fctrl = GetComponent<FighterController>();
		fctrl.SetPhysicsMode(enabled);
	}

	public void PlayAnimationMove(string animationsMoveString, bool isOffender)
	{
		SetPhysics(false);
		// Blends into the named state over a quarter of its normalized length, starting from the
		// state's beginning; layer -1 leaves the layer choice to the Animator.
		GetComponent<Animator>().CrossFade(animationsMoveString, .25f, -1, 0f);
	}

}
