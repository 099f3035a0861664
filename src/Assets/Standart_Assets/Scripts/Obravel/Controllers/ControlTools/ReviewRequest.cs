using UnityEngine;
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Logger;
using Obravel.Common;
using Obravel.Storage;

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
