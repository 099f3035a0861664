/*
 * Shows one move group for two fighters side by side: a title from move-group storage, attempts
 * and success rate for each side, and two bars that animate from zero up to those rates. Init must
 * run before StartFilling, because Init creates the bars and sets leftGoal and rightGoal, which
 * the coroutine reads. The left bar is flipped to fill right-to-left, mirroring the right bar.
 * Both bars get a custom 614 by 54 size.
 */
using UnityEngine;
using System;
using System.Collections;

public class BreakdownStatItem : MonoBehaviour {

    [SerializeField]
    UILabel title;
    [SerializeField]
    UILabel leftValue;
    [SerializeField]
    UILabel leftPercent;
    [SerializeField]
    UILabel rightValue;
    [SerializeField]
    UILabel rightPercent;
    [SerializeField]
    GameObject leftBarAnchor;
    [SerializeField]
    GameObject rightBarAnchor;

    [SerializeField]
    SkillsProgressBar barPrefab;
    SkillsProgressBar leftBar;
    SkillsProgressBar rightBar;

    float leftGoal;
    float rightGoal;

    /// <summary>
    /// Progress added per step: progress goes 0, 0.03, up to 0.99, which is 34 steps, each waiting
    /// at least 0.01 s.
    /// </summary>
    float speed = 0.03f;

    public void Init(byte _t, float _la, float _ls, float _ra, float _rs)
    {
        title.text = Obravel.Storage.Storage.GetGrid<Common.Models.StorageModels.GridStorageItems.MoveGroupGSI>().Get(_t).Name;
        
        leftValue.text = _la.ToString();
        // Example: 8 attempts with 6 successes gives 0.75, shown as "75%".
        leftPercent.text = Mathf.Round(GetSuccessPercentage(_la, _ls) * 100).ToString() + "%";
        
        rightValue.text = _ra.ToString();
        rightPercent.text = Mathf.Round(GetSuccessPercentage(_ra, _rs) * 100).ToString() + "%";

        leftBar = NGUITools.AddChild(leftBarAnchor, barPrefab.gameObject).GetComponent<SkillsProgressBar>();
        rightBar = NGUITools.AddChild(rightBarAnchor, barPrefab.gameObject).GetComponent<SkillsProgressBar>();
        leftBar.SetCustomSize(614, 54);
        leftBar.FlipDirection();
        leftGoal = GetSuccessPercentage(_la, _ls);

        rightBar.SetCustomSize(614, 54);
        rightGoal = GetSuccessPercentage(_ra, _rs);
    }

    IEnumerator FillBars()
    {
        float progress = 0;
        while (progress <= 1)
        {
            // Both bars are set from the same progress, so they finish together even when their
            // goals differ.
            leftBar.value = Mathfx.Sinerp(0, leftGoal, progress);
            rightBar.value = Mathfx.Sinerp(0, rightGoal, progress);
            progress += speed;
            yield return new WaitForSeconds(.01f);
        }
    }

    public void StartFilling()
    {
        StartCoroutine(FillBars());
    }

    float GetSuccessPercentage(float _a, float _s)
    {
        // Zero attempts returns 0 instead of dividing by zero, so the label shows "0%" and the bar
        // stays empty.
        if (_a == 0)
        {
            return 0;
        }

        float ret = _s / _a;
        // The ratio is rounded to 4 decimals, e.g. 1/3 becomes 0.3333, which the label then shows
        // as "33%".
        ret = (float)Math.Round(ret, 4);

        return ret;
    }

}
