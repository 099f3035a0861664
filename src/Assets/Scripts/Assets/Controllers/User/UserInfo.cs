/*
 * Keeps the logged-in user's profile, taken from the user info response, and the user's countable
 * items by item id. Items are created empty on first lookup and then updated in place by server
 * data, after which subscribers to UpdateCurrencyItemsNotifier are told. CanBuy and the popup
 * checks compare prices against these counts.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects.Clan;
using Common.Operations.RequestAndResponse;
using Common.Operations.RequestAndResponse.Interfaces;
using Common.Types;
using I2.Loc;
using Obravel.Storage;

namespace Assets.Scripts.User
{
    public class UserInfo
    {
        public delegate void CurrencyItemsUpdateDelegate();

        public class Item
        {
            public int Count { get; set; }
            public int RegeneratedAt { get; set; }
        }

        /// <summary>
        /// Raised once after each update batch, even an empty one.
        /// </summary>
        public event CurrencyItemsUpdateDelegate UpdateCurrencyItemsNotifier;

        public List<LoginInfoDTO> logins;

        private readonly Dictionary<short, Item> _items = new Dictionary<short, Item>();

        public UserInfo(UserInfoResponse response)
        {
            // Only identity, names, nationality and login history come from the response; items
            // arrive through UpdateCountableItem.
            Id = response.UserId;
            ManagerName = response.ManagerName;
            GymName = response.GymName;
            NationalityID = (byte)response.Nationality;
            logins = response.GetLogins().ToList();
        }

        #region Names

        // Names chosen in the tutorial: sent now, ahead of the reload that follows it and reads them back.
        public static void SetUpdateNames(string managerName, string gymName)
        {
            // Sent without a success callback; a failure is only logged.
            CustomNetwork.Operations.UpdateUserInfoOp.SendRequest(null, new UpdateUserInfoRequest(managerName, gymName), OperationErrorHandler.OnlyWriteLogs);
        }

        public long Id { get; private set; }
        public string ManagerName { get; private set; }
        public string GymName { get; private set; }
        public byte NationalityID { get; private set; }

        public void SetManagerName(string managerName)
        {
            ManagerName = managerName;
        }

        #endregion

        #region Countable items

        public Item Gold { get { return GetItem((short)CurrencyType.Cash); } }
        public Item Tokens { get { return GetItem((short)CurrencyType.Gems); } }
        public Item Popularity { get { return GetItem((short)CurrencyType.Prestige); } }
        public Item Members { get { return GetItem((short)CurrencyType.Members); } }
        public Item GoldStash { get { return GetItem((short)CurrencyType.CashStash); } }

        // Changes computed locally (stash collecting, prestige loss) until the server reports them.
        public int FakePopularity { get; set; }
        public int FakeGoldStash { get; set; }

        /// <summary>
        /// A missing id gets a new Item with Count 0, stored so the same object is returned later,
        /// so holders of Gold and the other items see later updates.
        /// </summary>
        private Item GetItem(short itemId)
        {
            Item item;
            if (!_items.TryGetValue(itemId, out item))
            {
                item = new Item();
                _items.Add(itemId, item);
            }
            return item;
        }

        public void UpdateCountableItem(ICountableItemsResponse response)
        {
            UpdateCountableItem(response.GetCountableItems());
        }

        public void UpdateCountableItem(IEnumerable<CountableItemDTO> countableItems)
        {
            foreach (CountableItemDTO countableItem in countableItems)
            {
                Item item = GetItem(countableItem.BaseItemId);
                item.Count = countableItem.Count;
                // Without a RegeneratedAt in the DTO, the earlier value stays.
                if (countableItem.RegeneratedAt.HasValue)
                    item.RegeneratedAt = countableItem.RegeneratedAt.Value;
            }

            if (UpdateCurrencyItemsNotifier != null)
                UpdateCurrencyItemsNotifier();
        }

        public bool CanBuy(IEnumerable<ItemIdCount> price)
        {
            // A null or empty price is always affordable. Entries are checked one by one, not
            // summed per item, so two entries of 60 gold each pass with 100 gold.
            return price == null || price.All(p => GetItem(p.ItemId).Count >= p.Count);
        }

        public bool CheckIfCanBuyWithPopup(IEnumerable<ItemIdCount> price)
        {
            if (CanBuy(price))
                return true;

            // A popup is shown and false is returned when any entry is short.
            Singleton<PopupSystem>.Instance.ShowMessagePopup(ScriptLocalization.Screens_Popup.purchase_noCash);
            return false;
        }

        public bool CheckIfCanBuyWithPopup(ItemIdCount price)
        {
            return CheckIfCanBuyWithPopup(new[] { price });
        }

        #endregion

        public GuestCoachGRSI GetActiveGuestCoach()
        {
            // The first active guest coach, or null when none is active.
            var active = Singleton<GuestCoachManager>.Instance.ActiveGuestCoachList.FirstOrDefault();
            return active == null ? null : Storage.GetGrid<GuestCoachGSI>().Get(active.guestCoachId);
        }
    }
}
