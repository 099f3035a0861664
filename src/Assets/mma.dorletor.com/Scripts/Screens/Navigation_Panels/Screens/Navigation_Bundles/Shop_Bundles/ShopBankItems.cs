/*
 * Builds the bank screen's grid from two storage grids, the purchases grid and the bank-item grid,
 * and skips key 1 in both. Every element calls back into OnBankItemClicked. A click opens a titled
 * navigation panel and then one of two info screens, chosen by the iap flag, and passes that
 * screen the element's PurchaseItemID.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using I2.Loc;
using UnityEngine;
using Obravel.Storage;

public class ShopBankItems : GridScreen
{
    [SerializeField]
    private BankItemElement BankItemPrefab;

    [SerializeField]
    private UIGrid ItemsGrid;

    [SerializeField]
    private UIAtlas bankItemsAtlas;

    private List<BankItemElement> bankItemElements;

    public override void Init()
    {
        // Elements are created before base.Init runs, so the grid is already filled when the base
        // initialisation happens.
        InitItems();
        base.Init();
    }

    private void InitItems()
    {
        bankItemElements = new List<BankItemElement>();
        foreach (byte key in Storage.GetGrid<PurchasesGSI>().Keys) {
            if (key != 1)
            {
                BankItemElement component = CreateNewGridItem().GetComponent<BankItemElement>();
                bankItemElements.Add(component);
                // Purchases-grid entries are initialised with true in this slot; bank-item entries
                // below get false.
                component.Init(key, OnBankItemClicked, true, 1f, bankItemsAtlas);
            }
        }
        foreach (byte key2 in Storage.GetGrid<BankItemGSI>().Keys) {
            if (key2 != 1)
            {
                BankItemElement component2 = CreateNewGridItem().GetComponent<BankItemElement>();
                bankItemElements.Add(component2);
                component2.Init(key2, OnBankItemClicked, false, 1f, bankItemsAtlas);
            }
        }
    }

    private void OnBankItemClicked(BankItemElement element, bool iap)
    {
        Singleton<ScreensManager>.Instance.OpenNewNavigationPanel(MMANavigationPanel_Type.TitleWithCross, true, false);
        // iap true opens Shop_Bank_IAP_Info and false opens Shop_Bank_Credit_Info; both results
        // are cast to ShopBankItemInfo, so either screen type must return that component.
        ShopBankItemInfo shopBankItemInfoMMA = (ShopBankItemInfo)Singleton<ScreensManager>.Instance.OpenNewBundleScreen(iap ? MMAScreen_Type.Shop_Bank_IAP_Info : MMAScreen_Type.Shop_Bank_Credit_Info, true);
        shopBankItemInfoMMA.Init(element.PurchaseItemID, iap);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.bank);
    }
}
