/*
 * Shows a confirmation popup with an item texture and a localized buy or recruit message. On close
 * it runs the caller's callback, then destroys its own game object.
 */
using UnityEngine;
using System;

public class SuccessPopup_RT : MonoBehaviour {

	[SerializeField] UITexture itemTexture;
	[SerializeField] UILabel description;

	Action<SuccessPopup_RT> OnClose;

	/// <summary>
	/// Action values other than BUY and RECRUIT leave the description empty; a null callback keeps
	/// any callback already set.
	/// </summary>
	public void Init(SuccessPopupActions _action, Texture _tex, string _item, Action<SuccessPopup_RT> _onClose = null) {
		Singleton<AudioManager>.Instance.UIPlayOneShot(UIOneShots.POPULARITY);

		itemTexture.mainTexture = _tex;

		string _actionDesc = string.Empty;

		switch(_action) {
		case SuccessPopupActions.BUY:
			_actionDesc = string.Format(I2.Loc.ScriptLocalization.Game_Popup.youBought, _item);
			break;
		case SuccessPopupActions.RECRUIT:
			_actionDesc = string.Format(I2.Loc.ScriptLocalization.Game_Popup.youRecruited, _item);
			break;
		}
		description.text = _actionDesc;

		if(_onClose != null) {
			OnClose = _onClose;
		}
	}

	public void CloseSuccess() {
		if(OnClose != null) {
			OnClose(this);
		}

		// Any exception from Destroy is swallowed, so this step never throws.
		try {
			Destroy(this.gameObject);
		}
		catch { }

	}
}
