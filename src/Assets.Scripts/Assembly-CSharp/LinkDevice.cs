/*
 * Drives a multi-page linking panel whose pages sit in a scroll view, centring on one page at a
 * time. Forward buttons push the current page index onto a history list before moving, and the
 * back button pops it, so going back retraces the path taken. The back button is hidden on the
 * first page and the not-logged-in page. Closing toggles an alpha tween, and the tween's
 * completion destroys the panel.
 */
using Common.Operations.RequestAndResponse;
using Common.Types;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;

public class LinkDevice : MonoBehaviour {
	private enum LinkViews // set map gameobject positions in the same order as these views
	{
		OLD_OR_NEW = 0,
		TYPE_OF_DEVICE = 1,
		SYNC_WITH_GOOGLE = 2,
		SYNC_WITH_OTHER = 3,
		ENTER_CODE = 4,
		LOAD_PROGRESS = 5,
		NOT_LOGGED_IN = 6
	}

	[SerializeField] GameObject[] viewObjects;
	/// <summary>
	/// Starts with the first page, so after one forward move and one back press the list still
	/// holds one entry.
	/// </summary>
	public List<int> viewHistory = new List<int>() { (int)LinkViews.OLD_OR_NEW };
	int index = 0;
	[SerializeField] UIScrollView scroll;
	[SerializeField] GameObject backButton;

	#region Button Functions
	public void ClickOldDevice() {
		ScrollTo(LinkViews.TYPE_OF_DEVICE);
	}

	public void ClickNewDevice() {
		ScrollTo(LinkViews.ENTER_CODE);
	}

	public void ClickAndroidConnect() {
		ScrollTo(LinkViews.SYNC_WITH_GOOGLE);
	}

	public void ClickOtherConnect() {
		ScrollTo(LinkViews.SYNC_WITH_OTHER);
	}

	public void ClickTryCode() {
	}

	public void ClickLoadProgress() {
	}

	public IEnumerator NotLoggedIn() {
		// The scroll happens only after the frame ends, so this must be started as a coroutine.
		yield return new WaitForEndOfFrame();
		ScrollTo(LinkViews.NOT_LOGGED_IN);
	}

	public void ClickClose() {
		GetComponent<TweenAlpha>().Toggle();
	}

	public void TweenComplete() {
		Destroy(this.gameObject);
	}

	public void ClickBack() {
		// Centres on the last recorded page, makes it current, then drops it from history: history
		// [0,0,1] at page 2 moves to page 1 and leaves [0,0].
		scroll.centerOnChild.CenterOn(viewObjects[viewHistory[viewHistory.Count - 1]].transform);
		index = viewHistory[viewHistory.Count - 1];
		ToggleBackButton();
		viewHistory.RemoveAt(viewHistory.Count - 1);
	}
	#endregion

	private void ToggleBackButton() {
		if (index == (int)LinkViews.OLD_OR_NEW || index == (int)LinkViews.NOT_LOGGED_IN) {
			backButton.SetActive(false);
		} else {
			backButton.SetActive(true);
		}
	}

	void ScrollTo(LinkViews _view) {
		viewHistory.Add(index);
		index = (int)_view;
		ToggleBackButton();
		scroll.centerOnChild.CenterOn(viewObjects[(int)_view].transform);
	}
}
