// Stand-in for NGUI (renders nothing): grids and tables that place their children, scroll views and centering on a child.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal }
	public enum Sorting { None, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;
	[NonSerialized] public Comparison<Transform> onCustomSort;

	public List<Transform> GetChildList()
	{
		var list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			var t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeInHierarchy) list.Add(t);
		}
		if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	// The children go in one row, a cell apart, shifted so that the pivot point of the row sits on the grid's origin.
	public void Reposition()
	{
		var list = GetChildList();
		float shift = (list.Count - 1) * cellWidth * ((int)pivot % 3) * 0.5f;
		for (int i = 0; i < list.Count; i++)
			list[i].localPosition = new Vector3(cellWidth * i - shift, 0f, list[i].localPosition.z);
	}

	void Start()
	{
		Reposition();
		enabled = false;
	}

	void Update()
	{
		Reposition();
		enabled = false;
	}
}

public class UITable : MonoBehaviour
{
	public bool repositionNow { set { if (value) enabled = true; } }

	// The active children go one under the other, each cell as tall as its widget.
	public void Reposition()
	{
		float y = 0f;
		for (int i = 0; i < transform.childCount; ++i)
		{
			var t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			var w = t.GetComponent<UIWidget>();
			t.localPosition = new Vector3(0f, y, t.localPosition.z);
			y -= w != null ? w.height : 0f;
		}
	}

	void Start()
	{
		Reposition();
		enabled = false;
	}

	void LateUpdate()
	{
		Reposition();
		enabled = false;
	}
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public UICenterOnChild centerOnChild;
	[NonSerialized] public OnDragNotification onDragStarted;
	[NonSerialized] public OnDragNotification onDragFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void ResetPosition()
	{
		if (horizontalScrollBar != null) horizontalScrollBar.value = 0f;
		if (verticalScrollBar != null) verticalScrollBar.value = 0f;
	}

	// How far the view is scrolled, from 0 (start) to 1 (end), as its scroll bar shows it.
	public float GetCurrentScrollPosition()
	{
		if (horizontalScrollBar != null) return horizontalScrollBar.value;
		return verticalScrollBar != null ? verticalScrollBar.value : 0f;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	[NonSerialized] public OnCenterCallback onCenter;
	UIScrollView mScrollView;

	public void SetScrollView(UIScrollView scrollView)
	{
		mScrollView = scrollView;
		if (mScrollView != null) mScrollView.centerOnChild = this;
	}

	void OnEnable()
	{
		if (mScrollView == null) SetScrollView(GetComponentInParent<UIScrollView>());
	}

	public void CenterOn(Transform target)
	{
		if (onCenter != null) onCenter(target != null ? target.gameObject : null);
	}
}
