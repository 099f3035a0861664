/*
 * Drives one fighter's Animator, ragdoll rigidbodies and mesh tint. Initialize captures the start
 * pose, makes the rigidbodies kinematic and resets to the idle state. CrossFade plays a named
 * state at a speed derived from client and server durations, or freezes the fighter and tints it
 * red when given a missing-animation name. SetPhysicsMode switches between animation and ragdoll.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FighterController : MonoBehaviour
{
    public Animator anim;
    Transform trans;
    public Transform FootL2;
    public Transform FootR2;

    [SerializeField]
    private Transform calibration;

    /// <summary>
    /// World pose captured by Initialize and restored by every Reset.
    /// </summary>
    Vector3 startPosition;
    Quaternion startRotation;

    /// <summary>
    /// Distinct names passed to CrossFade, split by whether they carried the missing-animation
    /// marker.
    /// </summary>
    public List<string> FoundAnimations = new List<string>();
    public List<string> MissingAnimations = new List<string>();

    string[] allAnimNames;
    private const string idleAnimName = "Standing_idle_Attacker";

    Rigidbody[] ragdollPhysics;
    List<Collider> ragdollColliders;

    private SkinnedMeshRenderer meshRenderer;

    /// <summary>
    /// Method Initialize
    /// </summary>
    public void Initialize()
    {
        // Runs first so the rigidbodies are kinematic and the Animator enabled before Reset plays
        // idle.
        InitRigids();

        trans = transform;
        startPosition = trans.position;
        startRotation = trans.rotation;

        if (anim == null)
        {
            anim = GetComponent<Animator>();
        }

        anim.speed = 1;

        if (meshRenderer == null)
        {
            meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        }

        Reset();

    }


    public void Reset()
    {
        trans.position = startPosition;
        trans.rotation = startRotation;

        // Reading material gives this renderer its own instance, so the tint affects only this
        // fighter; this also clears any red set by CrossFade.
        meshRenderer.material.color = Color.white;
        // Restarts the idle state on layer 0 from its beginning.
        anim.Play(idleAnimName, 0, 0);
    }

    public Transform GetCalibration()
    {
        return calibration;
    }

    public void CrossFade(string animName, float serverAnimationDuration = 1f, float clientAnimationDuration = 1f)
    {
        // A missing move freezes the Animator and turns the mesh red; its name is recorded after
        // removing a Missing animation: prefix when present.
        if (animName.Contains("Missing animation"))
        {
            anim.speed = 0;
            MissingAnimations.Add(animName.Replace("Missing animation: ", string.Empty));
            MissingAnimations = MissingAnimations.Distinct().ToList<string>();
            meshRenderer.material.color = Color.red;
        }
        else
        {
            FoundAnimations.Add(animName);
            FoundAnimations = FoundAnimations.Distinct().ToList<string>();
            meshRenderer.material.color = Color.white;
            // Speed is client clip length over server duration, e.g. a 3 s clip with 1.5 s of
            // server time plays at 2x, so the clip ends with the server step.
            anim.speed = clientAnimationDuration / serverAnimationDuration;
            // The transition lasts 0.25 of the state's normalized length, on whichever layer holds
            // the state, and starts the target state from its beginning.
            anim.CrossFade(animName, 0.25f, -1, 0);
        }
    }

    /// <summary>
    /// Fills the array lazily through InitRigids, which also turns physics off.
    /// </summary>
    private Rigidbody[] RagdollPhysics
    {
        get
        {
            if (ragdollPhysics == null)
            {
                InitRigids();
            }
            return ragdollPhysics;
        }
    }

    private List<Collider> RagdollColliders
    {
        get
        {
            // Colliders are gathered once from the rigidbodies' GameObjects and cached.
            if (ragdollColliders == null)
            {
                ragdollColliders = new List<Collider>();
                foreach (Rigidbody item in RagdollPhysics)
                {
                    Collider coll = item.GetComponent<Collider>();
                    if (coll != null)
                    {
                        ragdollColliders.Add(coll);
                    }
                }
            }
            return ragdollColliders;
        }
    }

    public void InitRigids()
    {
        ragdollPhysics = gameObject.GetComponentsInChildren<Rigidbody>();
        if (ragdollPhysics == null)
        {
            ragdollPhysics = new Rigidbody[0];
        }
        SetPhysicsMode(false);
    }

    /// <summary>
    /// true gives ragdoll physics with the Animator off; false makes the rigidbodies kinematic and
    /// lets the Animator drive the pose.
    /// </summary>
    public void SetPhysicsMode(bool enable)
    {
        foreach (Rigidbody rig in RagdollPhysics)
        {
            rig.isKinematic = !enable;
        }
        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().enabled = !enable;
        }
    }

    public void SetCollidersEnableMode(bool enable)
    {
        foreach (Collider collider in RagdollColliders)
        {
            collider.enabled = enable;
        }
    }

    /// <summary>
    /// Same effect as SetCollidersEnableMode, but looks the colliders up again on each call instead
    /// of using the cache.
    /// </summary>
    public void SetCollidersEnabled(bool enable)
    {
        foreach (Rigidbody rig in RagdollPhysics)
        {
            Collider collider = rig.GetComponent<Collider>();
            if (collider != null)
            {
                collider.enabled = enable;
            }
        }
    }
}
