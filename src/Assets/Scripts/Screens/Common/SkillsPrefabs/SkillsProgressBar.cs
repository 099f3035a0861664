/*
 * Wraps an NGUI UIProgressBar and its background sprite so callers can set the fill value, size,
 * tint, foreground sprite and fill direction without touching the bar itself.
 */
using UnityEngine;
using System;

public class SkillsProgressBar : MonoBehaviour {
    [SerializeField]
    protected UIProgressBar ProgressBar;
    [SerializeField]
    protected UISprite background;
    
    public float value
    {
        get { return ProgressBar.value; }
        set 
		{
			// Any exception from assigning the bar value is written to the console and swallowed,
			// so this setter does not pass it on to the caller.
			try
			{
	            ProgressBar.value = value; 
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e);	
			}
		}
    }

    public void SetCustomSize(int _x, int _y)
    {
        background.width = _x;
        background.height = _y;
    }
	
	public void SetPurple()
	{
		ProgressBar.foregroundWidget.GetComponent<UISprite> ().spriteName = "purple_stats_bar";
	}

    public void SetDarkBG()
    {
        // A uniform 0.75 grey tint darkens the sprite by a quarter and keeps it fully opaque.
        background.color = new Color(0.75f, 0.75f, 0.75f, 1f);
    }

    public UIWidget GetForeground()
    {
        return ProgressBar.foregroundWidget;
    }

    public void FlipDirection()
    {
        ProgressBar.fillDirection = UIProgressBar.FillDirection.RightToLeft;
    }

}
