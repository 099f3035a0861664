/*
 * Caches this object's Animator and the AnimationMoveList found on its parent transform on Awake.
 */
using UnityEngine;

public class FighterGymController : MonoBehaviour
{
    AnimationMoveList moveList;
    Animator fighterAnimator;

    private void Awake()
    {
        fighterAnimator = gameObject.GetComponent<Animator>();
        moveList = transform.parent.GetComponent<AnimationMoveList>();
    }
}
