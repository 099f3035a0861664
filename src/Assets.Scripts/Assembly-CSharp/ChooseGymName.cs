/*
 * Sends the typed text to the server as the gym name, with a null manager name, then logs success
 * or shows a failure popup.
 */
using Common.Operations.RequestAndResponse;
using UnityEngine;
using Obravel.Logger;
using Obravel.Operations.CustomOperations;

public class ChooseGymName : MMAScreen{
	[SerializeField] private UIInput textField;

	public void Apply () {

		CustomNetwork.Operations.UpdateUserInfoOp.SendRequest(
			response => {
				Log.i("[CredentialsManager] UpdateUserInfoRequest succeded. name: {0}", textField.value);
			},
			new UpdateUserInfoRequest(null, textField.value),
			failCode => OperationErrorHandler.SimpleMessageShowPopup(failCode)
		);

	}
}
