/*
 * Keeps a screen's top panel pinned at its local origin while the screen is swiped in. The first
 * show after a hide makes the panel transparent. A coroutine, started once per swipe, resets the
 * panel's position every frame and makes it visible again after the frame ends, until SlideDone
 * clears swiping.
 */
using UnityEngine;
using System.Collections;

public class SwipingMMAScreen : MMAScreen
{
    [SerializeField]
    protected UIWidget topPanel;

    bool started;

    bool centered;

    public bool swiping;

    public override void CullShow()
    {
        swiping = true;

        if (!centered && topPanel!=null)
        {
            topPanel.alpha = 0f;
        }
        
        centered = true;

        base.CullShow();

        if(!started)
        {
            started = true;
            StartCoroutine(Fixate());
        }
    }

    IEnumerator Fixate()
    {
        while (swiping)
        {
            if(topPanel != null)
            {
                topPanel.transform.localPosition = Vector3.zero;
            }
            yield return new WaitForEndOfFrame();
            if (topPanel != null)
            {
                topPanel.alpha = 1f;
            }
        }
        // Cleared so that the next CullShow can start a new Fixate.
        started = false;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
    }

    public override void CullHide()
    {
        base.CullHide();
        centered = false;
    }
    
    public override void SlideDone()
    {
        base.SlideDone();

        swiping = false;
    }

    public override void ReturnTo(bool shouldAnimate = true)
    {
        base.ReturnTo(shouldAnimate);
        started = false;
    }
}
