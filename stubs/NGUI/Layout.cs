// Stand-in for NGUI (renders nothing): grids and tables that place their children, scroll views and centering on a child.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine;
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
		if (sorting == Sorting.None) return list;
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.Compare(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		else if (onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	public void Reposition()
	{
		var list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (var t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			maxX = Math.Max(maxX, x);
			maxY = Math.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (pivot == UIWidget.Pivot.TopLeft) return;
		// Shift the cells so that the pivot point of the whole block sits on the grid's origin.
		int px = (int)pivot % 3, py = (int)pivot / 3;
		float w = (arrangement == Arrangement.Horizontal ? maxX : maxY) * cellWidth;
		float h = (arrangement == Arrangement.Horizontal ? maxY : maxX) * cellHeight;
		var offset = new Vector3(w * px * 0.5f, -h * py * 0.5f, 0f);
		foreach (var t in list) t.localPosition -= offset;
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
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;

	public bool repositionNow { set { if (value) enabled = true; } }

	// Children go one under the other (or in rows of `columns`), each cell as tall as its widget.
	public void Reposition()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			var t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeInHierarchy) continue;
			var w = t.GetComponent<UIWidget>();
			float cw = w != null ? w.width : 0f, ch = w != null ? w.height : 0f;
			t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
			rowHeight = Math.Max(rowHeight, ch + padding.y * 2f);
			x += cw + padding.x * 2f;
			if (columns <= 0 || ++col >= columns)
			{
				col = 0;
				x = 0f;
				y -= rowHeight;
				rowHeight = 0f;
			}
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
	GameObject mCenteredObject;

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
		mCenteredObject = target != null ? target.gameObject : null;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}
