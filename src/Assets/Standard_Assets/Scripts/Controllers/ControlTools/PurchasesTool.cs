/*
 * Links the game's purchase catalog to the store Purchaser and the game server. Store ids are
 * built by prefixing each PurchasesGSI entry's InAppId with purchasePrefix and are passed to
 * Purchaser at initialization. BuyProduct keeps the caller's success and fail callbacks in static
 * fields and starts the store purchase, and Purchaser later calls OnPurchaseCompelete or
 * OnPurchaseFail. A completed store purchase is matched back to its grid entry and its receipt is
 * sent with BankPurchaseOp, whose reply invokes the stored callbacks. Per-user PlayerPrefs entries
 * also hold an unfinished purchase record with a rejection count and time, which limit how often
 * it is resent.
 */
using System;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using UnityEngine;
using Obravel.Storage;
using Obravel.Logger;
using Common.Operations.RequestAndResponse;
using Obravel.Operations.CustomOperations;
using Obravel.Common;

public class PurchasesTool : Singleton<PurchasesTool>
{
	//this is util for purchase
	private const string purchasePrefix = "com.fenlelor.";
	private const string unfinishedPurchaseKey = "UnfinishedPurchase";
	private const string rejectedPurchaseTimeKey = "RejectedPurchaseTime";
	private const string rejectedPurchaseCountKey = "RejectedPurchaseCount";
	private const string separator = "|||";

    public void InitPurchases()
    {
        Init(GetStorageProducts());
    }

	private string[] GetStorageProducts()
	{
        return Storage.GetGrid<PurchasesGSI>().Values.Values
                      .Select(x => GetFullProductBundleID(x.InAppId))
                      .ToArray();
	}

	public string GetFullProductBundleID(string productID)
	{
		return purchasePrefix + productID;
	}

	private static bool finishRequestCalled = false;

	public static string UnfinishedPurchase
	{
		get
		{
			// Keys are prefixed with the current user's id, so each account keeps its own record,
			// and AccountState.User must be set before use.
			return PlayerPrefs.GetString(AccountState.User.Id + "_" + unfinishedPurchaseKey);
		}
		set
		{
			PlayerPrefs.SetString(AccountState.User.Id + "_" + unfinishedPurchaseKey, value);
		}
	}

	private static int RejectedPurchaseTime
	{
		get
		{
			return PlayerPrefs.GetInt(AccountState.User.Id + "_" + rejectedPurchaseTimeKey);
		}

		set
		{
			PlayerPrefs.SetInt(AccountState.User.Id + "_" + rejectedPurchaseTimeKey, value);
		}
	}

	private static int RejectedPurchaseCount
	{
		get
		{
			return PlayerPrefs.GetInt(AccountState.User.Id + "_" + rejectedPurchaseCountKey);
		}

		set
		{
			PlayerPrefs.SetInt(AccountState.User.Id + "_" + rejectedPurchaseCountKey, value);
		}
	}

	public void Init(string[] ids)
	{
        // The same id list is given both as the consumable and the non-consumable ids.
        this.Purchaser.InitializePurchasing(ids, ids);
	}

	private static void SavePurchase(string[] purchaseDataParams)
	{
		// Fields are joined with separator, and CheckUnfinishedPurchases splits them back with
		// RemoveEmptyEntries, so an empty field, such as an empty receipt, drops out and the
		// record no longer has four parts.
		var storage = string.Join(separator, purchaseDataParams);
		Log.i("SavePurchase {0} fields", purchaseDataParams.Length);
        UnfinishedPurchase = storage;
        // A freshly saved record starts with no rejections and is stamped with the current time.
        RejectedPurchaseCount = 0;
	    RejectedPurchaseTime = CustomDate.Now;
	}

	#region window.purchase

    [SerializeField]
    public Purchaser Purchaser;

    static FailCallback _onFail;
    public static Action _successPurchasing;

    public void BuyProduct(string purchaseId, Action successDelegate, FailCallback onFail)
	{
        // An empty id fails with -2 and returns before the stored callbacks are replaced, so a
        // purchase already waiting keeps its own callbacks.
        if (string.IsNullOrEmpty(purchaseId))
        {
            Obravel.Logger.Log.e("[PurchasesTool] BuyProduct fail purchaseId can't be null {0}", purchaseId);
            if (onFail != null)
            {
                onFail(-2);
            }
            return;
        }

		// Only one set of callbacks is held; a second BuyProduct before the first finishes
		// replaces them, and both results then reach the newer caller.
		_onFail = onFail;
		_successPurchasing = successDelegate;
        Obravel.Logger.Log.i("[PurchasesTool] Purchasing product {0}", purchaseId);

        this.Purchaser.BuyProductID(purchaseId);
	}

    public void OnPurchaseFail(string key)
    {
        Obravel.Logger.Log.i("[PurchasesTool] OnPurchaseFail {0}", key);
        if (_onFail != null)
        {
            _onFail(-1);
        }
    }

    /// <summary>
    /// When android purchase compelete, purchase in game
    /// </summary>
    /// <param name="product">Purchased product.</param>
    public void OnPurchaseCompelete(UnityEngine.Purchasing.Product product)
	{
        // A missing product or definition returns without calling any callback.
        if (product == null || product.definition == null)
        {
            return;
        }

        foreach (var inAppData in Storage.GetGrid<PurchasesGSI>().Values)
        {
            // The first grid entry whose prefixed id equals the store-specific id is sent to the
            // server with its grid key and the receipt; if none matches, the fail callback gets
            // -3.
            if (GetFullProductBundleID(inAppData.Value.InAppId).Equals(product.definition.storeSpecificId))
            {
                CustomNetwork.Operations.BankPurchaseOp.SendRequest(BuyServerResponseSucceed, new PurchaseRequest(inAppData.Key, product.receipt), BuyServerResponseFail);
                return;
            }
        }

        if (_onFail != null)
        {
            _onFail(-3);
        }
    }

	void BuyServerResponseSucceed(PurchaseResponse succeedResponse)
	{
		if (_successPurchasing != null)
		{
            _successPurchasing();
		}
	}

	void BuyServerResponseFail(short code)
	{
		if (_onFail != null)
		{
			_onFail(code);
		}
	}

    

	#endregion
	
	#region private

	private void BuyStoreResopnseFailed(short error)
	{
		Debug.LogError("SHOP fail purchase");
	}
	
	private void BuyRequest(float price, string receipt, string priceStr)
	{
		Debug.LogError("Buy request ");
	}

	private void BuyRequestUnity(int bookId, float price)
	{
	}

	private void OnBuyResourcesFail(short returnCode)
	{
		Log.i("OnBuyResourcesFail {0}", (Common.Operations.CustomErrorCode)returnCode);
		Debug.LogError("Purchase failed");
        if (_onFail != null)
        {
            _onFail(returnCode);
        }
        // Clearing also nulls both callbacks, so any later result for this purchase calls nothing.
        ClearUnfinishedPurchases();
	}

	private void OnPurchaseProduct(UnityEngine.Purchasing.Product product, int itemType, float price)
	{
		SavePurchase(new string[]{ 
			itemType.ToString(),
			product.receipt, 
			product.metadata.localizedPriceString, 
			price.ToString() });
		this.BuyRequest((int)itemType, product.receipt, price.ToString());
	}
	
	#endregion

	private static void ClearUnfinishedPurchases()
	{
		PlayerPrefs.DeleteKey(AccountState.User.Id + "_" + unfinishedPurchaseKey);
		PlayerPrefs.DeleteKey(AccountState.User.Id + "_" + rejectedPurchaseCountKey);
		PlayerPrefs.DeleteKey(AccountState.User.Id + "_" + rejectedPurchaseTimeKey);
        _successPurchasing = null;
        _onFail = null;
	}

	/// <summary>
	/// Waits in CustomDate.Now units, indexed by the rejection count minus one.
	/// </summary>
	private static int[] retryTimeIntervals = new int[] { 60, 300, 1200, 7200, 86400 };

	private void CheckUnfinishedPurchases()
	{
		var storage = UnfinishedPurchase;
		if( storage == null)
		{
			return;
		}

		// With two rejections the wait is 300, so a record rejected at time T is skipped until
		// T+300; counts above five are never held back.
		int rejectedPurchaseCount = RejectedPurchaseCount;
		int rejectedPurchaseTime = RejectedPurchaseTime;

		//Avoid spamming purchase requests to server
		if (rejectedPurchaseCount > 0 && 
            rejectedPurchaseCount <= retryTimeIntervals.Length &&
            CustomDate.Now - rejectedPurchaseTime < retryTimeIntervals[rejectedPurchaseCount - 1])
		{
			return;
		}

		string[] purchaseData = storage.Split(new string[]{ separator }, StringSplitOptions.RemoveEmptyEntries);

		// A record that does not split into exactly four fields is discarded.
		if( purchaseData.Length == 4 )
		{
			var category = purchaseData[1];
			var receipt = purchaseData[2];
			var price = float.Parse(purchaseData[3]);
            this.BuyRequest(price, category, receipt);
		}
		else
		{
			ClearUnfinishedPurchases();
		}
	}
}
