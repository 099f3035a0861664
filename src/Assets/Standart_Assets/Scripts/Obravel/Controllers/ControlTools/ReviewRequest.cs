using UnityEngine;
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Network.RemoteOperations;
using Obravel.Logger;
using Obravel.Common;
using Obravel.Storage;
using Obravel.Globalization;
using Obravel.Lang;

public class ReviewRequest
{
    #region public static methods
    public static void RequestReview()
    {
        #if UNITY_IPHONE
        iOSReviewRequest.Request();
        #endif
    }
    #endregion
}
