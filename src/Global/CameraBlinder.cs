/*
 * Covers the screen with a sprite that fades in, runs a callback at full cover, then fades out, so
 * a caller can swap views unseen. The parent panel is enabled only while IsBlinding is true. A new
 * Blind call first runs any callback still pending, so no swap is lost when fades overlap.
 */
using System;
using System.Collections;
using UnityEngine;

public class CameraBlinder : MonoBehaviour
{
    [SerializeField]
    private UIPanel parentPanel;

    [SerializeField]
    private UISprite blinder;

    [SerializeField]
    private float speed;

    private bool isBlinding;

    public bool IsBlinding
    {
        get
        {
            return isBlinding;
        }

        set
        {
            isBlinding = value;
            parentPanel.enabled = value;
        }
    }

    private Action blindCallback;

    public void Blind(Action callback, float customBlinOnSpeed = 0, float customBlindOffSpeed = 0)
    {
        if(blindCallback != null)
        {
            blindCallback();
            blindCallback = null;
        }

        StopAllCoroutines();
        StartCoroutine(BlindCoroutine(callback, customBlinOnSpeed, customBlindOffSpeed));
    }

    private IEnumerator BlindCoroutine(Action callback, float customBlinOnSpeed, float customBlindOffSpeed)
    {
        blindCallback = callback;
        // Speed is alpha progress per second with a floor of 0.05, so a fade lasts at most 20
        // seconds, and a speed of 2 gives about half a second. Progress uses scaled deltaTime, so
        // time scale changes stretch the fade.
        var usedSpeed = customBlinOnSpeed > 0 ? customBlinOnSpeed : speed;
        if(usedSpeed<0.05f)
        {
            usedSpeed=0.05f; //Minimum speed
        }

        IsBlinding = true;
        var progress = 0.0f;

        while(progress < 1)
        {
            progress += usedSpeed * Time.deltaTime;
            blinder.alpha = Mathfx.Sinerp(0, 1, progress);

            yield return new WaitForEndOfFrame();
        }

        if(blindCallback != null)
        {
            blindCallback();
            blindCallback = null;
        }
        StartCoroutine(BlindOff(customBlindOffSpeed));
    }

    private IEnumerator BlindOff(float customSpeed)
    {
        var usedSpeed = customSpeed > 0 ? customSpeed : speed;
        if(usedSpeed<0.05f)
        {
            usedSpeed=0.05f; //Minimum speed
        }

        var progress = 0.0f;
        while(progress < 1)
        {
            progress += usedSpeed * Time.deltaTime;
            blinder.alpha = Mathfx.Coserp(1, 0, progress);

            yield return new WaitForEndOfFrame();
        }

        IsBlinding = false;
    }

    /// <summary>
    /// Discards the pending callback. BlindOff always starts its curve at alpha 1, whatever the
    /// current alpha is.
    /// </summary>
    public void StopBlinding(float customBlindOffSpeed = 1)
    {
        blindCallback = null;
        StopAllCoroutines();
        StartCoroutine(BlindOff(customBlindOffSpeed));
    }

}
