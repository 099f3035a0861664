/*
 * A row with an info sprite and a name label that passes info-button press and release to
 * callbacks given in Init. Awake hides the info sprite only if Init has not run yet, so an Init
 * call made before Awake keeps the visibility it chose.
 */
using UnityEngine;
using System;

public class TrainingTypeItem : MonoBehaviour {
	private bool inited = false;

    public UISprite trainingTypeInfo;
    public UILabel trainingTypeName;

    private Action<TrainingTypeItem> OnPressInfo;
    private Action<TrainingTypeItem> OnReleaseInfo;

    void Awake()
	{
		// If Init already ran, its showInfo choice is left in place.
		if (inited) 
		{
			return;
		}

		SetInfoVisible (false);
    }

    void SetInfoVisible(bool showInfo)
    {
        trainingTypeInfo.gameObject.SetActive(showInfo);
        if (showInfo)
        {
            // Anchors are refreshed after activation so the sprite lines up with its anchors once
            // it is shown.
            trainingTypeInfo.ResetAndUpdateAnchors();
        }
    }

    public void Init(bool showInfo, Action<TrainingTypeItem> OnPressInfo, Action<TrainingTypeItem> OnReleaseInfo)
    {
        this.OnPressInfo = OnPressInfo;
        this.OnReleaseInfo = OnReleaseInfo;

        SetInfoVisible(showInfo);
		inited = true;
    }

    public void OnButtonInfoPressed()
    {
        if (OnPressInfo != null)
        {
            OnPressInfo(this);
        }
    }
    public void OnButtonInfoReleased()
    {
        if (OnReleaseInfo != null)
        {
            OnReleaseInfo(this);
        }
    }
}
