/*
 * Shows one skill gain, a name plus a "+amount" label, and reports completion through the callback
 * given to Init. DropDone starts the AddUp coroutine, which rewrites the label and calls the
 * callback right away, within the same frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillChangeItem : MonoBehaviour {
    [SerializeField] private TweenScale labelTween;
    [SerializeField] private TweenScale bgTween;
    [SerializeField] private Transform singleRowAnchor;
    [SerializeField] private UILabel skillNameLabel;
    [SerializeField] private UILabel changeLabel;

    [SerializeField] private Animator anim;
    [SerializeField] private GameObject smoke;

    private int amount;

    public bool turbo;

    private System.Action whenImDone;

    public delegate float SpeedListener();

    public void Interrupt() {
        turbo = true;
    }

    public void Init(string _skillName, int _amount, System.Action _whenImDone, bool _singleRow, GameObject _dropStop, SpeedListener bandSpeed) {
        skillNameLabel.text = _skillName;
        amount = _amount;
        changeLabel.text = "+" + amount;

        whenImDone = _whenImDone;

        // A single-row layout moves both tween objects to the anchor's world position.
        if(_singleRow) {
            bgTween.transform.position = singleRowAnchor.position;
            labelTween.transform.position = singleRowAnchor.position;
        }

    }

    public void DropDone() {
        // The coroutine is started by its method name, so this string must match AddUp.
        StartCoroutine("AddUp");
        changeLabel.alpha = 1;
    }

    public void PopSmoke() {
        smoke.SetActive(true);
    }

    IEnumerator AddUp() {
        changeLabel.text = "+" + amount;
        PopDone();
        yield break;
    }

    public void PopDone() {
        // Does nothing when Init received a null callback.
        whenImDone?.Invoke();
    }
}
