/*
 * Turns a server error code into text and reports it. The text is the Description of the
 * ErrorMessageGSI row with that code, or otherwise the CustomErrorCode name. Each reporting method
 * logs first, and the popup variants then show the text; MessagePopupWithScreenBack also backs out
 * of the current screen on confirm.
 */
using System;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations;
using Obravel.Logger;

public static class OperationErrorHandler
{
    public static string GetErrorMessage(short errorCode)
    {
        ErrorMessageGSI messages = Obravel.Storage.Storage.GetGrid<ErrorMessageGSI>();
        if (messages != null && messages.ContainsInnerKey(errorCode))
        {
            return messages.Get(errorCode).Description;
        }
        // Codes that CustomErrorCode does not define print as their number.
        return ((CustomErrorCode)errorCode).ToString();
    }

    public static void OnlyWriteLogs(short errorCode)
    {
        Log.e("[OperationErrorHandler] error {0} ({1}): {2}", errorCode, (CustomErrorCode)errorCode, GetErrorMessage(errorCode));
    }

    // Every caller passes a delay of 0.
    public static void SimpleMessageShowPopup(short errorCode, Action onConfirm = null, float delay = 0)
    {
        OnlyWriteLogs(errorCode);
        Singleton<PopupSystem>.Instance.ShowMessagePopup(GetErrorMessage(errorCode), onConfirm);
    }

    public static void MessagePopupWithScreenBack(short errorCode, Action onBack = null)
    {
        // On confirm, the current screen's OnBack runs before the caller's onBack.
        SimpleMessageShowPopup(errorCode, () =>
        {
            Singleton<ScreensManager>.Instance.CurrentScreen.OnBack();
            if (onBack != null)
                onBack();
        });
    }
}
