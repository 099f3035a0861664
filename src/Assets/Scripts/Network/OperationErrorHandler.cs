using System;
using System.Collections;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations;
using Obravel.Logger;
using UnityEngine;

public static class OperationErrorHandler
{
    public static string GetErrorMessage(short errorCode)
    {
        ErrorMessageGSI messages = Obravel.Storage.Storage.GetGrid<ErrorMessageGSI>();
        if (messages != null && messages.ContainsInnerKey(errorCode))
        {
            return messages.Get(errorCode).Description;
        }
        return ((CustomErrorCode)errorCode).ToString();
    }

    public static void OnlyWriteLogs(short errorCode)
    {
        Log.e("[OperationErrorHandler] error {0} ({1}): {2}", errorCode, (CustomErrorCode)errorCode, GetErrorMessage(errorCode));
    }

    public static void SimpleMessageShowPopup(short errorCode, Action onConfirm = null, float delay = 0)
    {
        OnlyWriteLogs(errorCode);
        PopupSystem popupSystem = Singleton<PopupSystem>.Instance;
        if (delay > 0)
        {
            popupSystem.StartCoroutine(ShowPopupDelayed(GetErrorMessage(errorCode), onConfirm, delay));
        }
        else
        {
            popupSystem.ShowMessagePopup(GetErrorMessage(errorCode), onConfirm);
        }
    }

    public static void MessagePopupWithScreenBack(short errorCode)
    {
        SimpleMessageShowPopup(errorCode, () => Singleton<ScreensManager>.Instance.CurrentScreen.OnBack());
    }

    public static void MessagePopupWithScreenBack(short errorCode, Action onBack)
    {
        SimpleMessageShowPopup(errorCode, () =>
        {
            Singleton<ScreensManager>.Instance.CurrentScreen.OnBack();
            if (onBack != null)
                onBack();
        });
    }

    private static IEnumerator ShowPopupDelayed(string text, Action onConfirm, float delay)
    {
        yield return new WaitForSeconds(delay);
        Singleton<PopupSystem>.Instance.ShowMessagePopup(text, onConfirm);
    }
}
