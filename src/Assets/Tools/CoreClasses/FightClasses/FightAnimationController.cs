/*
 * Turns fight data into per-round lists of FightMove entries and plays them on the two fighters.
 * SetupRounds walks each step and carries the situation forward, so a move starts where the
 * previous step left the fighters; CreateFightMove resolves clip names through AnimationMoveList.
 * PerformMove takes one move by round and move index, switches the arena camera by camera group,
 * cross-fades both fighters and starts coroutines that pull them toward each other's calibration
 * transforms. LateUpdate meanwhile slides the pair toward the local origin until
 * StopMatchCalibration. Initialize must run first, since it assigns and prepares the fighters.
 */
using Common.Models.StorageModels.GridStorageItems;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obravel.Logger;
using Obravel.Storage;
public class FightAnimationController : MonoBehaviour 
{
    [SerializeField]
    FighterController fighter1;

    [SerializeField]
    FighterController fighter2;

    [SerializeField]
    AnimationMoveList moveList;

    [SerializeField]
    float slideSpeed = 1;   //Speed of sliding the fighters to center

    /// <summary>
    /// Moves built by SetupRounds or SetupTutorialRounds, read by PerformMove as
    /// rounds[roundIndex][moveIndex].
    /// </summary>
    [SerializeField]
    List<Round> rounds = new List<Round>();

    [SerializeField]
    Camera finishCam;

    [SerializeField]
    Camera groundCam;

    public static Situation defaultSituation = Situation.standing;

    Coroutine fightCoroutina;
    Coroutine roundCoroutina;

    /// <summary>
    /// Working round and step list while SetupRounds runs; afterwards they keep the last round's
    /// values.
    /// </summary>
    Round round;

    /// <summary>
    /// Start situation ID of the next move being built; reset to standing at the start of each
    /// round and after setup.
    /// </summary>
    byte currentSituation;
    
    List<FightSteps> dataFightSteps = new List<FightSteps>();

    /// <summary>
    /// Gates the LateUpdate centering slide; StopMatchCalibration clears it, and nothing in this
    /// class sets it back to true.
    /// </summary>
    bool shouldFightersMoveToCenter = true;

    /// <summary>
    /// Start method of the class.
    /// Assigns the first and second fighter controllers, initializes them
    /// </summary>
    public void Initialize(GameObject playerFighter, GameObject opponentFighter) {

        // Falls back to an AnimationMoveList on this same GameObject when none is assigned in the
        // Inspector.
        if (moveList == null)
        {
            moveList = GetComponent<AnimationMoveList>();
        }

        fighter1 = playerFighter.GetComponent<FighterController>();
        fighter2 = opponentFighter.GetComponent<FighterController>();

        // Each fighter records its current pose as its start pose here, so Reset later returns it
        // to where it stood at this call.
        fighter1.Initialize();
        fighter2.Initialize();
    }

    public void Reset()
    {
        // Needs Initialize to have run, since the fighters' start poses and renderers are set
        // there.
        fighter1.Reset();
        fighter2.Reset();

    }

    /// <summary>
    /// Method SetupRounds used to create internal container with right fight moves
    ///  and connect new controllers for each move
    /// </summary>
    /// <param name="data">Input data for move</param>
    public void SetupRounds(FightData data, long clientId) {

        // Clearing first makes each call replace the round list rather than extend it.
        rounds.Clear();
        string attackerSituation = string.Empty;
        for (int i = 0; i < data.FightRounds.Count; i++)            //FORE ROUND OVER ALL FIGHTROUNDS
        {
            round = new Round();
            dataFightSteps = data.FightRounds[i].FightSteps;
            // Every round starts from standing, whatever situation the previous round ended in.
            currentSituation = (byte)defaultSituation;      //initial situation
            for (int j = 0; j < dataFightSteps.Count; j++)        //  FOR MOVE OVER ALL fightsteps
            {
                FightStepStats attacker =                //get attacker for this move
                                    dataFightSteps[j].FightStepStats.Find(x => x.IsAttacker);

                // Defaults to this step's attacker, which stays for the last step or when roles do
                // not change.
                FightStepStats nextAttacker = attacker;
                FightStepStats nextStep = null;

                //get attacker for next move 
                if (j < dataFightSteps.Count - 1)
                {
                    // Follows the fighter at index 0 into the next step; if that fighter's
                    // attacker flag flips, roles swap, so the next situation comes from this
                    // step's non-attacker. E.g. A attacks in step j and defends in step j+1:
                    // nextAttacker becomes B's entry in step j.
                    long currentFighterID = dataFightSteps[j].FightStepStats[0].FighterID;
                    nextStep = dataFightSteps[j + 1].FightStepStats.Find(x => x.FighterID == currentFighterID);

                    if(nextStep.IsAttacker != dataFightSteps[j].FightStepStats[0].IsAttacker)
                    {
                        nextAttacker = dataFightSteps[j].FightStepStats.Find(x => x.IsAttacker == false);
                    }
                }

                // The fallbacks here and below keep setup running on malformed steps by taking the
                // first stat entry.
                if (attacker == null)
                {
                    Log.e("[FightAnimationController] Can't find the attacker");
                    attacker = dataFightSteps[j].FightStepStats[0];
                }

                if (nextAttacker == null)
                {
                    Log.e("[FightAnimationController] Can't find next attacker");
                    nextAttacker = dataFightSteps[j].FightStepStats[0];
                }

                // The attacker's situation name, spaces removed, becomes the end situation part of
                // the move lookup key.
                attackerSituation = Storage.GetGrid<SituationGSI>().Get(attacker.SituationId).NameEN.Replace(" ", string.Empty); 

                int agr;
                // agr 0 means the local client attacks, which PerformMove maps to fighter1; any
                // other attacker ID maps to fighter2.
                if (dataFightSteps[j].AttackerId == clientId)
                {
                    agr = 0;
                }
                else
                {
                    agr = 1;
                }
                // Spaces are stripped from the move name; lowercasing happens later, in
                // AnimationMoveList, when the key is built.
                round.AddFightMove(CreateFightMove(agr, currentSituation, dataFightSteps[j].MoveName.Replace(" ", string.Empty),
                                                                          dataFightSteps[j].MoveOutcome, attackerSituation, dataFightSteps[j].MoveDuration));

                // The next move starts from the situation of the fighter who attacks next.
                currentSituation = nextAttacker.SituationId;    //change situation for next move

            }//END FOR MOVE OVER ALL fightsteps
            rounds.Add(round);
        } //END FOR ROUND OVER ALL FIGHTROUNDS

        currentSituation = (byte)defaultSituation;  //here we reset current animation state on default standing.


    }
    /// <summary>
    /// Appends one round of scripted moves after any rounds already present. Each move's server
    /// duration comes from the MoveGSI grid, and each end state's numeric value becomes the next
    /// move's start situation ID.
    /// </summary>
    public void SetupTutorialRounds( List<FakeFightMove> moves)
    {
        Round r = new Round();
        rounds.Add(r);
        currentSituation = (byte)defaultSituation;
        foreach (var item in moves)
        {
            float time = Storage.GetGrid<MoveGSI>().Get((byte)item.moveStateEnum).MoveDuration;
            r.AddFightMove(CreateFightMove(item.Agressor, currentSituation, item.moveStateEnum.ToString().ToLower(), item.outcomeStateEnum.ToString().ToLower(), item.endStateEnum.ToString().ToLower(), time));
            currentSituation = (byte)item.endStateEnum;
        }
    }

    /// <summary>
    /// Activates the finish camera GameObject and halves Time.timeScale, slowing every time-scaled
    /// update.
    /// </summary>
    void LastMove()
    {
        if (finishCam != null)
            finishCam.gameObject.SetActive(true);
        Time.timeScale = 0.5f;
    }

    /// <summary>
    /// Disables the finish camera component and restores normal time scale.
    /// </summary>
    void LastMoveFinished()
    {
        if (finishCam != null)
            finishCam.enabled = false;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Indexes are not checked: both must point at an existing move, or the List indexer throws.
    /// </summary>
    public void PerformMove(int roundIndex, int moveIndex, float blendDuration)
    {
        FightMove move = rounds[roundIndex][moveIndex];
        Log.i("[FightAnimationController] Camera group - {0}", AnimationEnums.GetCameraGroup(move.startSituation));
        // The logged speed is clip length over backend duration, without the blend time that
        // CrossFade below adds.
        Log.i("[FightAnimationController] PerformMove: Attacker - {0}, Deffender - {1}, Speed - {2}, Agressor - {3}",
            move.offensiveMoveName, move.defensiveMoveName, move.moveAnimationDuration / move.moveBakendDuration, move.aggressor);
        // aggressor 0 selects fighter1, the player fighter passed to Initialize; the other fighter
        // is always the target.
        FighterController attacker = move.aggressor == 0 ?
            fighter1 : fighter2;

        FighterController target = attacker == fighter1 ?
            fighter2 : fighter1;

        // Entering a ground situation from the standard camera switches to the ground camera and
        // plays the takedown and enjoy sounds; a standing or clinch start while on the ground
        // camera switches back. Other combinations leave the camera as it is.
        if (AnimationEnums.GetCameraGroup(move.startSituation) == MoveCameraGroup.Ground && Singleton<FightManager>.Instance.arenaCameraManager.activeEnum == ArenaCameras.STANDARD)
        {
            Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.GROUND, false);
            Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.TAKEDOWN);
            Singleton<AudioManager>.Instance.SFXPlayOneShot(FightOneShots.ENJOY);
        }
        else if (Singleton<FightManager>.Instance.arenaCameraManager.activeEnum == ArenaCameras.GROUND &&
            AnimationEnums.GetCameraGroup(move.startSituation) == MoveCameraGroup.Standing)
        {
            Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.STANDARD, false);
        }
        else if (Singleton<FightManager>.Instance.arenaCameraManager.activeEnum == ArenaCameras.GROUND &&
        AnimationEnums.GetCameraGroup(move.startSituation) == MoveCameraGroup.Clinch)
        {
            Singleton<FightManager>.Instance.arenaCameraManager.SwitchToCamera(ArenaCameras.STANDARD, false);
        }

        // The server duration passed includes the blend, so animator speed is clip length over
        // backend plus blend, e.g. a 2 s clip with 1.5 s backend and 0.5 s blend plays at speed 1.
        attacker.CrossFade(move.offensiveMoveName, move.moveBakendDuration + blendDuration, move.moveAnimationDuration);
        target.CrossFade(move.defensiveMoveName, move.moveBakendDuration + blendDuration, move.moveAnimationDuration);

        //Check if the move isn't missing
        if (!move.offensiveMoveName.Contains("Missing animation"))
        {
            // Skipped for missing clips. The argument order pulls the attacker toward the target's
            // calibration transform and the target toward the attacker's, for as long as the
            // crossfade lasts.
            StartCoroutine(DebugCalibrationPosition(attacker.transform, target.transform,
                target.GetCalibration(), attacker.GetCalibration(), move.moveBakendDuration + blendDuration));
            StartCoroutine(MatchCalibrationPositions(attacker.transform, target.transform,
                target.GetCalibration(), attacker.GetCalibration(), move.moveBakendDuration + blendDuration));
        }
    }

    /// <summary>
    /// Turns off the LateUpdate centering slide so it no longer moves the fighters.
    /// </summary>
    public void StopMatchCalibration()
    {
        shouldFightersMoveToCenter = false;
        StopCoroutine("MatchCalibrationPositions");
    }

    /// <summary>
    /// The winner plays the victory state with equal durations, so animator speed is 1.
    /// </summary>
    public void PerformEndGamePoses(bool _playerVictory) {
        if (_playerVictory) {
            fighter1.CrossFade("victory",1,1);
        } else {
            fighter2.CrossFade("victory", 1, 1);
        }
    }

    /// <summary>
    /// Puts the chosen fighter into ragdoll mode: its rigidbodies stop being kinematic and its
    /// Animator is disabled.
    /// </summary>
    public void ActivateRigid(bool _playerRigid) {
        if (_playerRigid) {
            fighter1.SetPhysicsMode(true);
        } else {
            fighter2.SetPhysicsMode(true);
        }
    }

    /// <summary>
    /// Runs once per frame for time seconds, easing each fighter toward a target pose. The
    /// parameters shadow the fighter fields; PerformMove passes the attacker as fighter1.
    /// </summary>
    IEnumerator MatchCalibrationPositions(Transform fighter1, Transform fighter2, Transform calibration1, Transform calibration2, float time)
    {
        float startTime = Time.time;
        while (Time.time - startTime < time)
        {
            // timeRatio goes from 0 to 1. startEndValue is near 1 at both ends and 0 in the
            // middle, startValue grows from 0 to 8 and endValue shrinks from 8 to 0; at ratio 0.25
            // they are about 0.0002, 4 and 6.93.
            float timeRatio = (Time.time - startTime) / time;
            float startEndValue = Mathf.Pow(Mathf.Abs(timeRatio - 0.5f) * 2, 12);
            float startValue = Mathf.Pow(timeRatio, 0.5f) * 8;
            float endValue = Mathf.Pow(1 - timeRatio, 0.5f) * 8;
            
            var calibration1Pos = calibration1.position;
            var calibration2Pos = calibration2.position;
            
            var calibrationCenter = (calibration1Pos + calibration2Pos) * 0.5f;

            var fighter1Position = fighter1.position;
            var fighter2Position = fighter2.position;
            var fighterCenter = (fighter1Position + fighter2Position) * 0.5f;
            // Shifts both targets so their midpoint sits on the fighters' midpoint; only the
            // pair's relative layout is matched, and the pair as a whole is not moved.
            calibrationCenter -= fighterCenter;

            calibration1Pos -= calibrationCenter;
            calibration2Pos -= calibrationCenter;

            // fighter1 is pulled harder as the move goes on, fighter2 hardest at the start. At
            // ratio 0.25 the Lerp factors are about 6.75 and 4.98 times deltaTime; Lerp clamps
            // factors above 1.
            fighter1.position = Vector3.Lerp(fighter1Position, calibration1Pos, Time.deltaTime * (startValue * 1.5f + (1 - startEndValue) * 0.75f));
            fighter2.position = Vector3.Lerp(fighter2Position, calibration2Pos, Time.deltaTime * (0.5f + endValue) * 0.67f);

            var calibrationRot1 = calibration1.rotation;
            var calibrationRot2 = calibration2.rotation;

            // Rotation rates follow the same pattern: fighter1's is 8 times the fourth root of the
            // ratio, fighter2's is 0.5 plus 4 times its eighth root.
            fighter1.rotation = Quaternion.Lerp(fighter1.rotation, calibrationRot1, Time.deltaTime * Mathf.Pow(startValue / 8, 0.5f) * 8f);
            fighter2.rotation = Quaternion.Lerp(fighter2.rotation, calibrationRot2, Time.deltaTime * (0.5f + Mathf.Pow(startValue / 8, 0.25f) * 4));

            yield return null;
        }
    }

    /// <summary>
    /// Draws 10-unit vertical lines each frame for the same duration: red and blue at the fighters,
    /// white and yellow at the calibration transforms.
    /// </summary>
    IEnumerator DebugCalibrationPosition(Transform fighter1, Transform fighter2, Transform calibration1, Transform calibration2, float time)
    {
        float startTime = Time.time;
        while (Time.time - startTime < time)
        {
            Debug.DrawLine(fighter1.position, fighter1.position + new Vector3(0, 10, 0), Color.red);
            Debug.DrawLine(fighter2.position, fighter2.position + new Vector3(0, 10, 0), Color.blue);

            Debug.DrawLine(calibration1.position, calibration1.position + new Vector3(0, 10, 0), Color.white);
            Debug.DrawLine(calibration2.position, calibration2.position + new Vector3(0, 10, 0), Color.yellow);
            yield return null;
        }
    }

    /// <summary>
    /// The slide runs after the frame's Update calls, once both fighters exist.
    /// </summary>
    void LateUpdate()
    {
        if (fighter1 != null && fighter2 != null && shouldFightersMoveToCenter)
            SlideFightersToCenter();
    }


    /// <summary>
    /// Method SlideFightersToCenter used for sliding fighters to center of the scene.
    /// </summary>
    void SlideFightersToCenter()
    {
        // Midpoint of the two local positions; distanceToCenter points from it to the local
        // origin.
        Vector3 centerOfMass = fighter1.transform.localPosition + (fighter2.transform.localPosition - fighter1.transform.localPosition) / 2;
        Vector3 distanceToCenter = Vector3.zero - centerOfMass;

        Vector3 direction = distanceToCenter.normalized;
        //Calculating the slide speed. Note: When the fighters are near the middle of the scene,
        //their sliding speed is lower. Convergence when they are farther from each other.
        float slideSpeed = this.slideSpeed * Mathf.Pow(distanceToCenter.magnitude, 12) / Mathf.Pow(3, 11);

        // Both fighters get the same step, so the distance between them is unchanged.
        fighter1.transform.Translate(direction * slideSpeed * Time.deltaTime);
        fighter2.transform.Translate(direction * slideSpeed * Time.deltaTime);
    }

    FightMove CreateFightMove(int agressor, byte startSituation, string moveName, string result, string endSituation, float duration)
    {

        // The start situation ID is turned into its grid name, with spaces removed, to form the
        // first key part.
        string start = Storage.GetGrid<SituationGSI>().Get(startSituation).NameEN.Replace(" ", string.Empty);
        FightMoveData data = moveList.GetFightMoveData(start, moveName, result, endSituation);

        //Collections to random indexes
        data.AttackerAnimations.Sort();
        // Sorting in place changes the cached lists reached through AnimationMoveList.data, giving
        // a fixed name order so one index picks a matching attacker and defender clip pair.
        data.DefenderAnimations.Sort();

        FightMove move = new FightMove();
        // The index is drawn below the smaller list count, e.g. 3 attacker and 2 defender clips
        // give 0 or 1. If either list is empty, Range(0, 0) returns 0 and that side uses its
        // generic fallback.
        int index = Mathf.Min(data.AttackerAnimations.Count, data.DefenderAnimations.Count);
        index = UnityEngine.Random.Range(0, index);
        if (data.AttackerAnimations.Count>0) {
            move.offensiveMoveName = data.AttackerAnimations[index];
        } else {
            // For a missing key the generic name holds Missing animation, so the fallback names
            // carry that marker to FighterController.CrossFade and to the check in PerformMove.
            move.offensiveMoveName = "Attacker " + data.GenericAnimation;
        }
        if (data.DefenderAnimations.Count>0) {
            move.defensiveMoveName = data.DefenderAnimations[index];
        } else {
            move.defensiveMoveName = "Deffender " + data.GenericAnimation;
        }
        
        move.aggressor = agressor;
		// Clip length from the move table; the server step duration is stored separately, and
		// their ratio sets playback speed.
		move.moveAnimationDuration = (float)data.MoveDuration;
        move.moveBakendDuration = duration;
        move.endSituation = endSituation;
        move.startSituation = startSituation;

        return move;
    }

    #region Classes_FightMove

    /// <summary>
    /// Round class stores moves for one round.
    /// </summary>
    [Serializable]
    public class Round
    {
        /// <summary>
        /// Moves in the order they were added; the indexer throws for any index outside 0 to Count
        /// - 1.
        /// </summary>
        [SerializeField]
        List<FightMove> moves = new List<FightMove>();

        public int Count
        {
            get { return moves.Count; }
        }

        public void AddFightMove(FightMove move)
        {
            moves.Add(move);
        }

        public FightMove this[int index]
        {
            get { return moves[index]; }
        }
    }

    #endregion
}
