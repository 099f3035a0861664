// Stand-in for NGUI (renders nothing): buttons, toggles, progress bars, sliders, inputs, popup lists and event triggers; they keep their values and run their EventDelegate lists.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (current != null || !enabled) return;
		EventDelegate.Execute(onClick, ref current, this);
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value) return;
			mIsActive = value;
			EventDelegate.Execute(onChange, ref current, this);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public enum FillDirection { LeftToRight, RightToLeft }

	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public Transform thumb;
	public FillDirection fillDirection = FillDirection.LeftToRight;
	public int numberOfSteps;
	float mValue = 1f;
	bool mStarted;

	// A value set before the bar has started (while its screen is set up) tells no one; starting tells the value once, as in NGUI.
	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			float before = this.value;
			mValue = val;
			if (!mStarted || before == this.value || !isActiveAndEnabled) return;
			EventDelegate.Execute(onChange, ref current, this);
		}
	}

	protected void Start()
	{
		mStarted = true;
		if (current == null) EventDelegate.Execute(onChange, ref current, this);
	}
}

public class UISlider : UIProgressBar
{
	public Action<bool> OnThumbPress;

	// A finger put on the slider and lifted from it.
	void OnPress(bool isPressed)
	{
		if (OnThumbPress != null) OnThumbPress(isPressed);
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public UILabel label;
	string mValue = "";
	string mDefaultText;

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			Init();
			mValue = value;
			// An empty input shows the label's own text (its hint), as NGUI does.
			if (label != null) label.text = value.Length == 0 ? mDefaultText : value;
			EventDelegate.Execute(onChange, ref current, this);
		}
	}

	void Init()
	{
		if (mDefaultText == null && label != null) mDefaultText = label.text;
	}

	void Start() { Init(); }
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<string> items = new List<string>();
	public bool isAnimated = true;
	string mSelectedItem = "";

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			value = value ?? "";
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			EventDelegate.Execute(onChange, ref current, this);
		}
	}

	public void Clear() { items.Clear(); }

	public void AddItem(string text) { items.Add(text); }

	void Start()
	{
		if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) value = items[0];
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();

	void OnClick() { EventDelegate.Execute(onClick, ref current, this); }
}
