/*
 * Turns the object to face a target every frame; the target can be swapped at runtime.
 */
using UnityEngine;

public class AlwaysLookAt : MonoBehaviour
{
    [SerializeField] Transform target;

    void Update ()
    {
        transform.LookAt(target);
    }

    public void SetTarget(Transform _target)
    {
        target = _target;
    }
}
