/*
 * A selectable row in a help submenu list. Init stores the topic and submenu IDs and the caller's
 * callback, and takes the title from the HelpSubmenuGSI grid entry for submenuID; OnSelect hands
 * the row back to that callback, and ToggleSelected switches its background and text color.
 */
using System.Collections.Generic;
using UnityEngine;
using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

public class HelpListItem : MonoBehaviour
{
	#region Public properties
	public byte submenuID {
		get;
		private set;
	}
	public byte topicID {
		get;
		private set;
	}
	#endregion

	#region Private properties
	/// <summary>
	/// Set only by Init; while it is null, OnSelect does nothing.
	/// </summary>
	System.Action<HelpListItem> Callback;
	#endregion

	#region Private serializeField / references
	[SerializeField]
	UILabel titleLabel;
	[SerializeField]
	UISprite bg;
	#endregion

	#region List of submenus element/value IDs
	List<byte> submenusElementIDs;
	#endregion

	#region Init
	public void Init (byte topicID, byte submenuID, List<byte> submenusElementIDs, System.Action<HelpListItem> callback)
	{
		this.submenusElementIDs = submenusElementIDs;
		this.submenuID = submenuID;
		this.topicID = topicID;
		Callback = callback;

		titleLabel.text = Storage.GetGrid<HelpSubmenuGSI> ().Get (submenuID).Name;
	}
	#endregion

	#region OnSelect
	public void OnSelect ()
	{
		if (Callback != null)
			Callback (this);
	}
	#endregion

	#region ToggleSelected
	/// <summary>
	/// True gives the white panel with dark gray text; false gives the blue-gray panel with light
	/// gray text.
	/// </summary>
	public void ToggleSelected (bool _select)
	{
		if (_select) {
			bg.spriteName = "semiRoundPanelWhite";
			titleLabel.color = UIstandardColors.DarkGray ();
		} else {
			bg.spriteName = "roundedPanelBlueGray";
			titleLabel.color = UIstandardColors.LightGray ();
		}
	}
	#endregion
}
