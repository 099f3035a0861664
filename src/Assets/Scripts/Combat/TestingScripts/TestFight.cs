/*
 * Sets up a test arena. On Start, ArenaFighterOutfitter builds two fighters from the serialized
 * appearance arrays. They are named, parented under FightersOffset and given a TestFighter that
 * carries their FighterController calibration, and the floor camera is aimed at the first.
 * ResetFighters places them facing each other, with firstFighterAttacker deciding which one stands
 * on the left.
 */
using UnityEngine;
using Obravel.Common;
using Common.Operations.DataTransferObjects;
using Obravel.Logger;

public class TestFight : MonoBehaviour
{
	/************************************************************************/
	/* Testing Fight script. It allows for fights between 2 fighters animations which the calibration transforms can match */
	/************************************************************************/
	[SerializeField]
	private Transform FightersOffset;
	
	private TestFighter testFighter1;
	private TestFighter testFighter2;
	
	/// <summary>
	/// Returns the first fighter whatever firstFighterAttacker says; TestDeffender likewise always
	/// returns the second.
	/// </summary>
	public TestFighter TestOffender {
		get {
           return testFighter1;
		}
	}
	public TestFighter TestDeffender {
		get {
            return testFighter2;			
		}
	}

	[SerializeField]
	private byte[] fighterAppearance = new byte[] { 4, 4, 9, 1, 1 };
	[SerializeField]
	private bool isFighterMale = true;

	[SerializeField]
	private byte[] opponentAppearance = new byte[] { 2, 1, 7, 0, 0 };
	[SerializeField]
	private bool isOpponentMale = true;

	[SerializeField]
	private bool firstFighterAttacker = true;

	private void Start() {
		PrepareFighters();
	}


	private void PrepareFighters() {
		var attirer = GetComponent<ArenaFighterOutfitter>();
		attirer.OutfitFighters(fighterAppearance, isFighterMale, opponentAppearance, isOpponentMale, false);
		SetupFighters(attirer.PlayerFighterObject, attirer.OpponentFighterObject);
	}

	private void SetupFighters (GameObject fighter, GameObject challenger)
	{
		fighter.name         = "Fighter 1";
		challenger.name      = "Fighter 2";
		fighter.transform.SetParent (FightersOffset);
		challenger.transform.SetParent (FightersOffset);

		Singleton<FightManager>.Instance.arenaCameraManager.SetFloorCamTarget (fighter.transform);

		// ResetFighters reads testFighter1 and testFighter2, so both must be assigned before it
		// runs.
		testFighter1   = fighter.GetOrAddComponent<TestFighter> ();
		testFighter2   = challenger.GetOrAddComponent<TestFighter> ();
		ResetFighters();

		testFighter1.Calibration = testFighter1.GetComponent <FighterController> ().GetCalibration();
		testFighter2.Calibration = testFighter2.GetComponent <FighterController> ().GetCalibration();
	}

	/// <summary>
	/// Replaces a named child anywhere in the hierarchy with an instance of the Arenas/Pelvis
	/// resource under the same parent, keeping world placement. If either lookup fails, an error is
	/// logged and the hierarchy is left unchanged.
	/// </summary>
	private void SetRagdoll(GameObject ragdollObj, string ragdollRootObjName) {
		var ragdollRoot = Util.FindDeepChild(ragdollObj.transform, ragdollRootObjName);
		
		if (ragdollRoot == null) {
			Debug.LogError("Can't set ragdoll, the object not found in hierarchy " + ragdollRootObjName);
			return;
		}

		GameObject physicalPelvis = Resources.Load<GameObject>("Arenas/Pelvis");

		if (physicalPelvis == null) {
			Debug.LogError("Can't get the physic pelvis from resources");
			return;
		}

		// Destroy is deferred to the end of the frame, so the old root is renamed first, leaving
		// the new instance as the only object with that name.
		ragdollRoot.name = ragdollRootObjName + "_removing";
		GameObject loadedGameObject = (GameObject)Instantiate(physicalPelvis);
		loadedGameObject.transform.SetParent(ragdollRoot.parent, true);
		loadedGameObject.name = ragdollRootObjName;
		
		Destroy(ragdollRoot.gameObject);
	}

    /// <summary>
    /// The attacker stands at x = -0.4 with yaw 90 and the other fighter at x = 0.4 with yaw -90.
    /// This puts them 0.8 units apart in FightersOffset space, facing each other.
    /// </summary>
    public void ResetFighters ()
    {
		if (firstFighterAttacker){
			testFighter1.transform.localScale = new Vector3 (1, 1 , 1);
			testFighter1.transform.localPosition = new Vector3 (-.4f, 0, 0);
			testFighter1.transform.localEulerAngles = new Vector3 (0, 90, 0);
			testFighter2.transform.localScale = new Vector3 (1, 1 , 1);
			testFighter2.transform.localPosition = new Vector3 (.4f, 0, 0);
			testFighter2.transform.localEulerAngles = new Vector3 (0, -90, 0);

		}else{
			testFighter2.transform.localScale = new Vector3 (1, 1 , 1);
			testFighter2.transform.localPosition = new Vector3 (-.4f, 0, 0);
			testFighter2.transform.localEulerAngles = new Vector3 (0, 90, 0);
			testFighter1.transform.localScale = new Vector3 (1, 1 , 1);
			testFighter1.transform.localPosition = new Vector3 (.4f, 0, 0);
			testFighter1.transform.localEulerAngles = new Vector3 (0, -90, 0);

		}
	}



}
