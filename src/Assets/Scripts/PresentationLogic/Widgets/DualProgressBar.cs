/*
 * Shows a second bar on top of the inherited skills bar, tinted reddish when its value is at least
 * the base value and greenish when below.
 */
using UnityEngine;

public class DualProgressBar : SkillsProgressBar
{
    [SerializeField]
    private UIProgressBar extraBar;
    public float extraValue
    {
        get { return extraBar.value; }
        set
        {
            try
            {
                extraBar.value = value;
                // Example: base 0.4 and extra 0.6 picks the reddish tint, while extra 0.3 picks
                // the greenish one; both use alpha 178.
                extraBar.foregroundWidget.color = value >= this.value ? new Color32(255, 28, 28, 178) : new Color32(32, 255, 61, 178);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }
    }
}
