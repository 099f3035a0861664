/*
 * A single topic tab: Init keeps the topic id and shows the topic name from storage, OnSelect
 * reports the tab to the screen's callback, and ToggleSelected switches between the selected and
 * unselected sprite and text colour.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

public class HelpTopicTab : MonoBehaviour
{
	private Action<HelpTopicTab> Callback;

	public byte topicID { get; private set; }
	[SerializeField]
	private UILabel titleLabel;
	[SerializeField]
	private UISprite bg;

	private SortedDictionary<byte, List<byte>> subMenuData;

	public void Init(byte topicID, SortedDictionary<byte, List<byte>> subMenuData, Action<HelpTopicTab> callback)
	{
		this.subMenuData = subMenuData;
		this.topicID = topicID;
		titleLabel.text = Storage.GetGrid<HelpTopicsGSI>().Get(topicID).Name;
		Callback = callback;
	}

	public void OnSelect()
	{
		// Without a callback, selecting the tab does nothing.
		if (Callback != null)
		{
			Callback(this);
		}
	}

	public void ToggleSelected(bool _select)
	{
		if (_select)
		{
			bg.spriteName = "semiRoundPanelWhite";
			titleLabel.color = UIstandardColors.DarkGray();
		}
		else
		{
			bg.spriteName = "roundedPanelBlueGray";
			titleLabel.color = UIstandardColors.LightGray();
		}
	}
}
