/*
 * Connects to the Unibill store, fills in the price and name labels of the shop packs, and credits
 * coins or diamonds when a purchase completes. Handlers are attached only when the inventory
 * resource loads, and they are removed in OnDestroy. After each purchase it raises the static
 * onRefreshCoinsAndDiamonds event so listeners such as ArmorControl redraw their totals.
 */
using UnityEngine;
using UnityEngine.UI;
namespace InfiniteRunner.Game {
    public delegate void RefreshCoinsAndDiamonds();

    public class InAppPurchasing : MonoBehaviour
    {
        UnityEngine.UI.Text connectingLabel;
        public Transform packs,packsRevive;

        DataManager dataManager;

        public static event RefreshCoinsAndDiamonds onRefreshCoinsAndDiamonds;
        /// <summary>
        /// Raises the event only when at least one listener is attached.
        /// </summary>
        public static void TriggerRefreshCoinsAndDiamondsEvent()
        {
            if (onRefreshCoinsAndDiamonds != null)
            {
                onRefreshCoinsAndDiamonds();
            }
        }

        void Start()
        {
            InitializeUnibill();
        }

        void InitializeUnibill()
        {
            // Without the inventory resource the biller is never initialised and no handlers are
            // attached.
            if (Resources.Load("unibillInventory.json") == null)
            {
                Debug.Log("You must define your purchasable inventory within the inventory editor!");
                return;
            }

            Unibiller.onBillerReady += onBillerReady;
            Unibiller.onPurchaseCompleteEvent += onPurchased;

            Unibiller.Initialise(null);
        }

        public void onBillerReady(UnibillState state)
        {
            // Each item needs a child named by its Id under both packs and packsRevive. The price
            // format drops trailing zeros and any leading zero: 2.50 becomes 2.5, 3.00 becomes 3
            // and 0.99 becomes .99, followed by the currency code.
            foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
            {
                (packs.FindChild(item.Id)).GetComponent<Pack>().price.text = item.priceInLocalCurrency.ToString("#########.##") + " " + item.isoCurrencySymbol;
                (packs.FindChild(item.Id)).GetComponent<Pack>().label.text = item.name;

                (packsRevive.FindChild(item.Id)).GetComponent<Pack>().price.text = item.priceInLocalCurrency.ToString("#########.##") + " " + item.isoCurrencySymbol;
                (packsRevive.FindChild(item.Id)).GetComponent<Pack>().label.text = item.name;
            }
        }

        void onPurchased(Unibill.PurchaseEvent e)
        {
            dataManager = DataManager.instance;
            int amount = 0;
            // Two ids credit through AdjustTotalCoins(amount, true). The other two credit with
            // false and also set GameManager.yesButtonForRevive. An unmatched Id credits nothing,
            // but the refresh event and SetPurchaseSomething below still run.
            switch (e.PurchasedItem.Id)
            {
                case "com.valvilix.smallpackcoins":
                    amount = 21000;
                    dataManager.AdjustTotalCoins(amount, true);
                    break;
                case "com.valvilix.bigpackcoinss":
                    amount = 38000;
                    dataManager.AdjustTotalCoins(amount, true);
                    break;
                case "com.valvilix.smallpackdiamonds":
                    amount = 100;
                    GameManager.yesButtonForRevive = true;
                    dataManager.AdjustTotalCoins(amount, false);
                    break;
                case "com.valvilix.bigpackdiamonds":
                    amount = 300;
                    GameManager.yesButtonForRevive = true;
                    dataManager.AdjustTotalCoins(amount, false);
                    break;
            }

            TriggerRefreshCoinsAndDiamondsEvent();
            dataManager.SetPurchaseSomething();
        }

        void OnDestroy()
        {
            Unibiller.onBillerReady -= onBillerReady;
            Unibiller.onPurchaseCompleteEvent -= onPurchased;
        }
    }

}
