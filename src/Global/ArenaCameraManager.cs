/*
 * Switches the arena between a fixed set of scene cameras and hides each cut behind a
 * CameraBlinder fade. It also runs per-camera setup, such as the slowed intro shots, win cameras
 * attached to a fighter's head, and the travel cinematic. SwitchToCamera checks the lock, sets
 * activeEnum and then calls SetupCamera; the activeEnum setter records the previous camera and
 * asks the blinder to swap cameras once the screen is covered. The intro chain runs in TimeLerper,
 * which bends Time.timeScale and moves from the player shot to the opponent shot before
 * InterruptIntro forces the START camera and shows the versus screen. Listeners learn of every
 * completed swap through CameraSwitched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obravel.Common;
using Obravel.Extentions;
using I2.Loc;
using Obravel.ByteParser;
using System.Linq;
using Obravel.Logger;
using Obravel.Operations;
using Common.Operations.Enums;
using Common.Operations.DataTransferObjects;
using Common.Helpers;
using Newtonsoft.Json;
using Assets.Scripts.User;
using UnityStandardAssets.Utility;

public class ArenaCameraManager : MonoBehaviour
{
    [SerializeField]
    private GameObject tutorialCinematic;

    [SerializeField]
    private Camera startCam;

    [SerializeField]
    private Camera standardCam;

    [SerializeField]
    private Camera groundCam;

    [SerializeField]
    private Camera topCam;

    [SerializeField]
    private Camera winCam;

    [SerializeField]
    private Camera introPlayerCam;

    [SerializeField]
    private Camera introOpponentCam;

    [SerializeField]
    private Camera travelCam;

    [SerializeField]
    private Camera GVSGCam;

    [SerializeField]
    private Camera groupCam;

    [SerializeField]
    private Camera tournamentCam;

    [SerializeField]
    private Transform playerHead;

    [SerializeField]
    private Transform opponentHead;

    /// <summary>
    /// When true, SwitchToCamera ignores every request that is not forced; InterruptIntro clears
    /// it.
    /// </summary>
    private bool cameraLock;

    [SerializeField]
    private UILabel playerName;

    [SerializeField]
    private UILabel opponentName;

    [SerializeField]
    private UILabel playerGymName;

    [SerializeField]
    private UILabel opponentGymName;

    public Camera activeCamera
    {
        get
        {
            return GetCamera(activeEnum);
        }
    }

    private Camera cameraToDiscard
    {
        get
        {
            return GetCamera(previousEnum);
        }
    }

    /// <summary>
    /// WINPLAYER and WINOPPONENT share winCam and differ only in SetupCamera; NONE and any unlisted
    /// value fall back to standardCam.
    /// </summary>
    private Camera GetCamera (ArenaCameras cameraEnum)
    {
        switch (cameraEnum) {
            case ArenaCameras.INTROPLAYER:
                return introPlayerCam;
            case ArenaCameras.INTROOPPONENT:
                return introOpponentCam;
            case ArenaCameras.START:
                return startCam;
            case ArenaCameras.STANDARD:
                return standardCam;
            case ArenaCameras.GROUND:
                return groundCam;
            case ArenaCameras.TOP:
                return topCam;
            case ArenaCameras.WINPLAYER:
                return winCam;
            case ArenaCameras.WINOPPONENT:
                return winCam;
            case ArenaCameras.TRAVEL:
                return travelCam;
            case ArenaCameras.GVSG:
                return GVSGCam;
            case ArenaCameras.GROUP:
                return groupCam;
            case ArenaCameras.TOURNAMENT:
                return tournamentCam;
            default:
                return standardCam;
        }
    }

    /// <summary>
    /// The camera being replaced by the pending swap; ActualSwitch disables
    /// GetCamera(previousEnum).
    /// </summary>
    private ArenaCameras previousEnum;


    private ArenaCameras _activeEnum;

    public ArenaCameras activeEnum 
    {
        get 
        {
            return _activeEnum;
        }
        // The enum changes at once, but the visible swap waits until the blinder is fully opaque,
        // unless there was no previous camera.
        private set
        {
            // A fade still running means an earlier swap may not have happened yet; completing it
            // here, while previousEnum still names the old pair, keeps that camera from staying
            // enabled once previousEnum is overwritten.
            if(blinder.IsBlinding)
            {
                ActualSwitch();
            }

            previousEnum = _activeEnum;
            _activeEnum = value;

            // The shadow distance tracker follows the new camera immediately, before the visible
            // swap.
            GetComponent<CameraShadowsDist>().ActiveCamera = GetCamera(_activeEnum);

            // Leaving NONE, as on the first switch, swaps instantly with no fade.
            if(previousEnum != ArenaCameras.NONE)
            {
                blinder.Blind(ActualSwitch);
            }
            else
            {
                ActualSwitch();
            }
        }
    }

    public void SetLockCamera (bool lockedState)
    {
        cameraLock = lockedState;
    }

    /// <summary>
    /// force bypasses cameraLock; a request for the camera already active does nothing, and
    /// SetupCamera is not repeated.
    /// </summary>
    public void SwitchToCamera(ArenaCameras _cam, bool force = false) 
    {
        if(cameraLock && !force)
        {
            return;
        }

        if(activeEnum != _cam)
        {
            // GetCamera maps NONE to standardCam, so on the first switch standardCam is the camera
            // that gets discarded.
            if (activeEnum == ArenaCameras.NONE) 
            {
                Camera standard = GetCamera(ArenaCameras.STANDARD);
                SetCameraEnabled(standardCam, false);
            }

            activeEnum = _cam;

            // Runs right after the enum change, before the blinder swaps cameras, so setup on
            // activeCamera already targets the new camera while the old one is still shown.
            SetupCamera(_cam);
        }
    }

    bool interrupted;

    CameraBlinder _blinder;

    public delegate void CameraSwitchEventHandler(Camera newCamera, ArenaCameras cameraEnum);
    public event CameraSwitchEventHandler CameraSwitched;

    /// <summary>
    /// Called by the blinder at full cover, or directly. It disables the previous camera before
    /// enabling the active one and then raises CameraSwitched.
    /// </summary>
    private void ActualSwitch()
    {
        SetCameraEnabled(cameraToDiscard, false);
        SetCameraEnabled(activeCamera, true);

        if(CameraSwitched != null) CameraSwitched(activeCamera, activeEnum);
    }

    /// <summary>
    /// Toggles any AudioListener on the same object along with the camera, so the listener follows
    /// whichever camera is shown.
    /// </summary>
    private void SetCameraEnabled (Camera theCamera, bool state)
    {
        theCamera.enabled = state;

        var listener = theCamera.GetComponent<AudioListener>();
        if (listener != null) 
        {
            listener.enabled = state;
        }
    }

    private void SetupCamera(ArenaCameras cameraSetup)
    {
        switch(cameraSetup) 
        {
            // Intro shots show only one side's labels and start the slow-motion ramp; 0.1 is the
            // target time scale and 1.75 the ramp speed.
            case ArenaCameras.INTROPLAYER:
                playerName.gameObject.SetActive(true);
                playerGymName.gameObject.SetActive(true);
                opponentName.gameObject.SetActive(false);
                opponentGymName.gameObject.SetActive(false);
                StartCoroutine(TimeLerper(0.1f, 1.75f));
                break;
            case ArenaCameras.INTROOPPONENT:
                playerName.gameObject.SetActive(false);
                playerGymName.gameObject.SetActive(false);
                opponentName.gameObject.SetActive(true);
                opponentGymName.gameObject.SetActive(true);
                StartCoroutine(TimeLerper(0.1f, 1.75f));
                break;
            case ArenaCameras.WINPLAYER:
                // The camera's parent rig is reparented to the winner's head, passed through
                // ResetTransform and turned 180 degrees about Y.
                activeCamera.transform.parent.parent = playerHead;
                activeCamera.transform.parent.ResetTransform();
                activeCamera.transform.parent.Rotate(0,180,0);
                break;
            case ArenaCameras.WINOPPONENT:
                activeCamera.transform.parent.parent = opponentHead;
                activeCamera.transform.parent.ResetTransform();
                activeCamera.transform.parent.Rotate(0,180,0);
                break;
            case ArenaCameras.TRAVEL:
                tutorialCinematic.SetActive(true);
                // A fresh fast-forward button is created under the UI root each time TRAVEL is set
                // up; ffButtonInstance keeps only the newest one for HideFFbutton.
                ffButtonInstance = NGUITools.AddChild(Singleton<ScreensManager>.Instance.UIRoot, ffButtonPrefab);
                EventDelegate.Add(ffButtonInstance.GetComponent<UIEventTrigger>().onClick, FastForwardIntro);
                ffButtonInstance.transform.localPosition = new Vector3(0, -492, 0);

                break;
            case ArenaCameras.GVSG:
                GVSGCam.GetComponent<Animator>().enabled = true;
                break;
            case ArenaCameras.GROUP:
                groupCam.GetComponent<AutoMoveAndRotate>().enabled = true;
                break;
            case ArenaCameras.TOURNAMENT:
                tournamentCam.GetComponentInParent<AutoMoveAndRotate>().enabled = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Lerps Time.timeScale from its current value to the target as progress climbs from 0 to 1 by
    /// speed times deltaTime, holds briefly, then lerps back three times faster. Time.deltaTime is
    /// scaled, so the ramp slows as time slows: at 60 fps and scale 1 a step is 1.75 x 0.0167,
    /// about 0.029, but near scale 0.1 it is ten times smaller.
    /// </summary>
    private IEnumerator TimeLerper(float to, float speed)
    {
        activeCamera.GetComponent<AutoMoveAndRotate>().enabled = true;

        float progress = 0;
        float from = Time.timeScale;

        while (progress <= 1)
        {
            Time.timeScale = Mathf.Lerp(from, to, progress);

            progress += speed * Time.deltaTime;
            // A tap released at any point ends the whole intro.
            if (Input.GetMouseButtonUp(0))
            {
                InterruptIntro();
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        // This is a scaled wait, so with the scale near 0.1 it lasts roughly half a real second.
        yield return new WaitForSeconds(0.05f);

        while (progress >= 0)
        {
            Time.timeScale = Mathf.Lerp(from, to, progress);
            progress -= speed * Time.deltaTime * 3;
            if (Input.GetMouseButtonUp(0))
            {
                InterruptIntro();
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        // Chains the intro: after the player shot comes the opponent shot, whose own TimeLerper
        // then ends the intro. Once InterruptIntro has set interrupted, this chain is skipped.
        if(!interrupted)
        {
            activeCamera.GetComponent<AutoMoveAndRotate>().enabled = false;
            if(activeEnum == ArenaCameras.INTROPLAYER)
            {
                SwitchToCamera(ArenaCameras.INTROOPPONENT);
            }
            else if(activeEnum == ArenaCameras.INTROOPPONENT)
            {
                InterruptIntro();
            }
        }
        
        yield break;
    }

    public void FeedNames(string player, string opponent, string playerGym, string opponentGym) 
    {
        playerName.text = player;
        opponentName.text = opponent;
        playerGymName.text = playerGym;
        opponentGymName.text = opponentGym;
    }

    /// <summary>
    /// StopAllCoroutines halts TimeLerper and WaitForClick on this component. Time scale returns to
    /// 1 and camera motion stops before the forced switch to START.
    /// </summary>
    public void InterruptIntro()
    {
        StopCoroutine(WaitForClick());
        cameraLock = false;
        interrupted = true;
        StopAllCoroutines();
        Time.timeScale = 1;

        if (activeCamera.GetComponent<AutoMoveAndRotate>() != null) 
        {
            activeCamera.GetComponent<AutoMoveAndRotate>().enabled = false;
        }

        SwitchToCamera(ArenaCameras.START, true);

        playerName.gameObject.SetActive(false);
        opponentName.gameObject.SetActive(false);
        // Expects a Fight component in the scene to show the versus screen after the intro.
        var fight = FindObjectOfType<Fight>();
        fight.ShowVersusScreen();
    }

    /// <summary>
    /// Found lazily among Camera.main's children and cached on first use.
    /// </summary>
    CameraBlinder blinder
    {
        get
        {
            if (_blinder == null) 
            {
                _blinder = Camera.main.GetComponentInChildren<CameraBlinder>();
            }

            return _blinder;
        }
    }

    /// <summary>
    /// Restarts the wait for a click that cuts the intro short.
    /// </summary>
    public void ListenInterupClick()
    {
        StopCoroutine(WaitForClick());
        StartCoroutine(WaitForClick());
    }
    
    /// <summary>
    /// Polls once per frame until the left mouse button or a tap is released.
    /// </summary>
    private IEnumerator WaitForClick()
    {
        while(!Input.GetMouseButtonUp(0))
        {
            yield return null;
        }

        InterruptIntro();
        yield break;
    }

    [SerializeField]
    private Transform groupPositionsParent;

    /// <summary>
    /// Does nothing when groundCam has no AlwaysLookAt.
    /// </summary>
    public void SetFloorCamTarget(Transform target)
    {
        if(groundCam.GetComponent<AlwaysLookAt>() != null)
        {
            groundCam.GetComponent<AlwaysLookAt>().SetTarget(target);
        }
    }

    [SerializeField]
    private UILabel teamName;

    List<CustomFighter> endingTeamAvatars;

    /// <summary>
    /// team must be non-empty, since First() throws otherwise. It must not have more entries than
    /// groupPositionsParent has children, since entry i goes under child i. The team name comes
    /// from the first entry's association only.
    /// </summary>
    public void ShootGvsgEnding(List<KeyValuePair<long, FighterInfo>> team)
    {
        teamName.text = team.First().Value.fighterSimpleDTO.Association.UppercaseFirst();
        teamName.gameObject.SetActive(true);

        endingTeamAvatars = new List<CustomFighter>();

        var i = 0;
        foreach(var item in team)
        {
            var materialized = FighterBuilder.FighterMaterializer(item.Value.fighterSimpleDTO, InstantiationSituation.UI).GetComponent<CustomFighter>();
            
            materialized.transform.parent = groupPositionsParent.GetChild(i);
            materialized.transform.ResetTransform();
            // Only the first SkinnedMeshRenderer found is moved to layer 16.
            materialized.GetComponentInChildren<SkinnedMeshRenderer>().gameObject.layer = 16;

            endingTeamAvatars.Add(materialized);
            i++;
        }
    }

    /// <summary>
    /// Stopping here clears the pending callback and fades the cover out, so the screen is not left
    /// blanked after this object goes away.
    /// </summary>
    private void OnDestroy()
    {
        if(_blinder != null && _blinder.IsBlinding)
        {
            _blinder.StopBlinding(0.5f);
        }
    }

    [SerializeField]
    private GameObject ffButtonPrefab;
    private GameObject ffButtonInstance;

    /// <summary>
    /// Time stays at ten times speed until something resets it, such as InterruptIntro setting it
    /// back to 1.
    /// </summary>
    public void FastForwardIntro()
    {
        Time.timeScale = 10;
    }

    /// <summary>
    /// Only hides the button; the instance stays in the UI tree.
    /// </summary>
    public void HideFFbutton()
    {
        if(ffButtonInstance != null)
        {
            ffButtonInstance.SetActive(false);
        }
    }
}
