/*
 * Destroys its GameObject when AnimationFinished is called, ignoring the animation name.
 */
using UnityEngine;

public class DestroyOnAnimFin : MonoBehaviour, AnimationListener {
    public void AnimationFinished(string _name) {
        Destroy(gameObject);
    }
}
