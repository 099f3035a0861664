/*
 * Moves a gym member character along a list of 2D waypoints on the ground plane, where each
 * Vector2's y is used as world z, and shows a name widget when the member is clicked. Init stores
 * a callback that fires when the last waypoint is reached. StartMoving sets the path and picks a
 * random speed. Update moves nothing until AvatarAttached has been called and the path has at
 * least two points. Each frame it steers toward a point sliding along the current segment and
 * eases toward it along its facing.
 */
using System;
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using UnityEngine;
using Obravel.Logger;

public class GymMember : MonoBehaviour
{
    [SerializeField] private Animator theAnimator;
    [SerializeField] private GameObject BlobShadow;
    /// <summary>
    /// Multiplies the measured world speed to get the animator playback speed.
    /// </summary>
    private float koefAnimSpeed = 0.19f;
    public MemberGymState CurrentState;


    [SerializeField] private GameObject widgetPrefab;


    private FighterSimpleDTO simpleDTO;
    [SerializeField] private float distSmoothKoef = 0.75f;
    [SerializeField] private float angleSmoothKoef = 0.1f;

    private GymMemberWidget memberWidget;

    private List<Vector2> currentWalkingPath;
    private Action<GymMember> FinishedWalkingCallback;

    private float CurrentMoveSpeed;
    private float targetMovingSpeedValue;
    private float currentTargetMovingSpeed;

    /// <summary>
    /// Lower and upper bounds of the random walking speed in world units per second, which
    /// AdjustMovingSpeed turns into a per-segment lerp rate.
    /// </summary>
    Vector2 targetMovingSpeed = new Vector2(1f, 3f);

    /// <summary>
    /// -1 means no path has been started, so Update skips movement.
    /// </summary>
    private int currentWalkingPathIndex = -1;
    private Vector2 currentMoveVector;
    /// <summary>
    /// Fraction from 0 to 1 of the way from the current waypoint to the next.
    /// </summary>
    private float currentCheckpointLerp;

    private bool avatarAttached = false;
    
    private void Awake()
    {
        if(theAnimator == null)
        {
            theAnimator = GetComponentInChildren<Animator>();
        }
    }

    public void SetSimpleDTO(FighterSimpleDTO dto)
    {
        simpleDTO = dto;
    }

    /// <summary>
    /// A click over NGUI (non-null currentTouch) is ignored. A raycast that hits this object's own
    /// collider shows the name, and any other click hides an existing widget.
    /// </summary>
    private bool CheckSelection()
    {
        Ray ray = GymDesignManager.Instance.CameraManager.Camera.ScreenPointToRay(Input.mousePosition);

        //if touching second ui block
        if (UICamera.currentTouch != null)
        {
            return false;
        }

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if(hit.collider.gameObject == gameObject)
            {
                DisplayName();
                return true;
            }
        }
        if (memberWidget != null)
        {
            memberWidget.Disappear();
        }

        return false;
    }

    /// <summary>
    /// Needs the DTO set first. The first call creates the widget under the world UI root, and
    /// later calls ask that same widget to disappear.
    /// </summary>
    private void DisplayName()
    {
        if(simpleDTO != null)
        {
            if(memberWidget == null)
            {
                memberWidget = NGUITools.AddChild(GymDesignManager.Instance.worldUIroot.gameObject, widgetPrefab).GetComponent<GymMemberWidget>();
                memberWidget.Init(simpleDTO.Info.GetFighterInfo().GetFullname(), transform);
            }
            else
            {
                memberWidget.Disappear();
            }
        }
    }

    public void AvatarAttached()
    {
        avatarAttached = true;
        theAnimator = GetComponentInChildren<Animator>();
    }

    public bool HasAvatarAttached()
    {
        return avatarAttached;
    }

    /// <summary>
    /// Moves a set fraction of the remaining gap along the member's own forward axis. For example,
    /// a gap of 2 with distSmoothKoef 0.75 moves it 1.5 forward, and the speed it reports is 2
    /// divided by deltaTime.
    /// </summary>
    private Vector3 DirectionVector(float deltaTime, out float speed)
    {
        float dist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), currentMoveVector);
        speed = dist / deltaTime;
        return transform.TransformPoint(0, 0, dist * distSmoothKoef); 
    }

    public void Init(Action<GymMember> finishedWalkingCallback)
    {
        FinishedWalkingCallback = finishedWalkingCallback;
        CurrentState = MemberGymState.walking;
    }

    /// <summary>
    /// A one-point path is accepted, but Update will not move it because index 0 is already the
    /// last index.
    /// </summary>
    public bool StartMoving(List<Vector2> movingPath, MemberGymState movingState = MemberGymState.walking)
    {
        if (movingPath == null || movingPath.Count == 0)
        {
            Log.w("[Gym Member] Wrong entrance set");
            return false;
        }
        currentWalkingPath = movingPath;
        currentWalkingPathIndex = 0;
        currentCheckpointLerp = 0f;
        targetMovingSpeedValue = currentTargetMovingSpeed = UnityEngine.Random.Range(targetMovingSpeed.x, targetMovingSpeed.y);
        if (movingPath.Count > 1)
            currentTargetMovingSpeed = AdjustMovingSpeed(movingPath[0], movingPath[1], targetMovingSpeedValue);

        CurrentState = movingState;
        return true;

    }

    private void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            CheckSelection();
        }

        // Movement needs a segment ahead (index below Count - 1) and an attached avatar.
        if (currentWalkingPath == null || currentWalkingPathIndex < 0 || currentWalkingPathIndex >= currentWalkingPath.Count -1 || !avatarAttached)
        {
            return;
        }
        currentMoveVector = Vector2.Lerp(currentWalkingPath[currentWalkingPathIndex], currentWalkingPath[currentWalkingPathIndex + 1], currentCheckpointLerp);
        Vector3 newLookVector = new Vector3(currentMoveVector.x, transform.position.y , currentMoveVector.y) - transform.position;
        Quaternion lookRotation = Quaternion.LookRotation(newLookVector);
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, angleSmoothKoef);
        Vector3 newPosition = DirectionVector(Time.deltaTime,out CurrentMoveSpeed);
        transform.position = new Vector3(newPosition.x, transform.position.y ,newPosition.z);
        if (currentCheckpointLerp >= 1f)
        {
            currentWalkingPathIndex++;
            currentCheckpointLerp = 0f;
            // Reaching the last waypoint fires the callback and returns, which skips the animator
            // update for that frame.
            if (currentWalkingPathIndex == (currentWalkingPath.Count - 1))
            {
                if (FinishedWalkingCallback != null)
                    FinishedWalkingCallback(this);
                return;
            }
            else
            {
                if (currentWalkingPathIndex < (currentWalkingPath.Count - 1))
                {
                    currentTargetMovingSpeed = AdjustMovingSpeed(currentWalkingPath[currentWalkingPathIndex], currentWalkingPath[currentWalkingPathIndex + 1], targetMovingSpeedValue);
                }
            }
           
        }
        else
        {

            currentCheckpointLerp += currentTargetMovingSpeed * Time.deltaTime;
        }


        theAnimator.speed = CurrentMoveSpeed * koefAnimSpeed;
        // With InverseLerp(2, 1, v), a speed of 1 gives weight 1, a speed of 1.5 gives 0.5, and a
        // speed of 2 or more gives 0. Slower members lean more on layer 1.
        theAnimator.SetLayerWeight(1, Mathf.InverseLerp(2f, 1f, targetMovingSpeedValue));
    }

    private float AdjustMovingSpeed(Vector2 startPoint, Vector2 endPoint, float moveSpeed)
    {
        // Turns world speed into lerp fraction per second. A segment of length 4 at speed 2 gives
        // 0.5, so it takes 2 seconds.
        return 1f / (Vector2.Distance(startPoint, endPoint)) * moveSpeed;
    }

    public void UpdateShadowSystem(bool useDynamic)
    {
        // The blob shadow is shown only while dynamic shadows are off.
        BlobShadow.SetActive(!useDynamic);
    }

}
