/*
 * Lays out a grid of items cloned from one prefab inside a scroll view and plays their entry
 * animations either all at once or one after another. Init sizes the grid cells from the prefab
 * and resets the scroll. CreateNewGridItem records each clone in listItems and leaves its Animator
 * off when sequenced, so PlaySequence can switch the Animators on at intervals of frequency
 * seconds. PlaySequence also keeps the list that Reappear replays when the screen is returned to.
 * While enabled, the screen listens for notification refreshes and passes them on to items that
 * carry GIBigSelect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GridScreen : MMAScreen {
	[SerializeField]
	protected UIGrid Grid;
	[SerializeField]
	protected GridItem GridItemPrefab;
	[SerializeField]
	protected UIScrollView ItemsScroll;
	[SerializeField]
	protected UIAtlas _screenAtlas;
	[SerializeField]
	private int indicatorAmount = 3;

	public bool sequenced;
	public float frequency;

	private IndicatorGrid indicatorGrid;
	public List<GameObject> listItems;
	private List<GridItem> myItems;

	public override void Init()
	{
		if (Grid != null)
		{
			// Each cell is the item size plus one padding, so the padding becomes the gap between
			// neighbouring items.
			Grid.cellWidth = GridItemPrefab.ItemWidth + GridItemPrefab.Pading;
			Grid.cellHeight = GridItemPrefab.ItemHeight + GridItemPrefab.Pading;
			Grid.Reposition();
		}
		else
			Obravel.Logger.Log.w("[GridScreen] Init. The grid is null");
		
		if (ItemsScroll != null)
		{
			ItemsScroll.enabled = true;
			ItemsScroll.ResetPosition();
		}

		if (listItems == null)
		{
			listItems = new List<GameObject>();
		}

		base.Init(); //init after initializing everything due to animation overlap
	}

	public void AddIndicatorGrid()
	{
		indicatorGrid = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("GUI/IndicatorsGrid")).GetComponent<IndicatorGrid>();
		indicatorGrid.Init();
		indicatorGrid.SetIndicators(indicatorAmount);
		ItemsScroll.onDragFinished += UpdateIndicators;
	}

	void UpdateIndicators()
	{
		// Maps the 0..1 scroll position onto indicator indices; with 3 indicators a position of
		// 0.6 gives Lerp(0, 2, 0.6) = 1.2, which rounds to indicator 1.
		indicatorGrid.UpdateIndicator(Mathf.RoundToInt(Mathf.Lerp(0, indicatorAmount - 1, ItemsScroll.GetCurrentScrollPosition())));
	}

	protected GameObject CreateNewGridItem()
	{
		GameObject newItem = NGUITools.AddChild(Grid.gameObject, GridItemPrefab.gameObject);
		if (newItem.GetComponent<Animator>() != null)
		{
			// Sequenced items start with their Animator off, and PlaySequence turns them on one at
			// a time.
			newItem.GetComponent<Animator>().enabled = !sequenced;
		}
		listItems.Add(newItem);
		return newItem;
	}

	protected IEnumerator PlaySequence(List<GridItem> items)
	{
		myItems = items;
		foreach (GridItem gi in items)
		{
			if (gi.GetComponent<Animator>() != null)
			{
				gi.GetComponent<Animator>().enabled = true;
			}
			yield return new WaitForSeconds(frequency);
		}
	}

	protected IEnumerator ReplaySequence(List<GridItem> items)
	{
		// Every item is hidden first, so each one visibly reappears in turn.
		foreach (GridItem c in items)
		{
			c.Disappear();
		}

		foreach (GridItem gi in items)
		{
			gi.Reappear();
			yield return new WaitForSeconds(frequency);
		}
	}

	protected void Reappear()
	{
		// Stays null until PlaySequence has run, and in that case nothing is replayed.
		if (myItems != null)
		{
			if (sequenced)
			{
				StartCoroutine(ReplaySequence(myItems));
			}
			else
			{
				foreach (GridItem gi in myItems)
				{
					gi.Reappear();
				}
			}
		}
	}

	public void AddToGrid(GridItem item)
	{
		item.transform.SetParent(Grid.transform, false);
	}

	public override void ReturnTo(bool shouldAnimate = true)
	{
		base.ReturnTo(shouldAnimate);
		RefreshScreen();
		Reappear();
	}

	public override void RefreshScreen()
	{
		base.RefreshScreen();
		Singleton<NotificationManager>.Instance.RefreshNotifications();
	}
    
	void NotificationsRefreshed()
	{
		if(gameObject == null)
		{
			return;
		}

		foreach (GameObject os in listItems)
		{
			
			if (os.GetComponent<GIBigSelect>() != null)
			{
				os.GetComponent<GIBigSelect>().RefreshNotifications();
			}
		}
	}

	void OnEnable()
	{
		Singleton<NotificationManager>.Instance.OnRefreshNotifications += NotificationsRefreshed;
	}

	void OnDisable()
	{
		Singleton<NotificationManager>.Instance.OnRefreshNotifications -= NotificationsRefreshed;
	}

}
