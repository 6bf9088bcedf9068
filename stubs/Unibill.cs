// Stand-in for the Unibill billing plug-in and its app store, which are not rebuilt: it reads the inventory
// resource and reports the store ready. The store answers unpaid: no purchase completes but a test's own call.
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public enum UnibillState
{
    SUCCESS
}

public class PurchasableItem
{
    public string Id, name, isoCurrencySymbol;
    public decimal priceInLocalCurrency;
}

public static class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
    public static PurchasableItem[] AllPurchasableItems = new PurchasableItem[0];

    // The game passes null: no products beside the inventory's.
    public static void Initialise(object runtimeProducts)
    {
        var inventory = JsonDocument.Parse(Resources.Load("unibillInventory.json").text);
        AllPurchasableItems = inventory.RootElement.EnumerateArray().Select(item => new PurchasableItem
        {
            Id = item.GetProperty("id").GetString(),
            name = item.GetProperty("name").GetString(),
            priceInLocalCurrency = item.GetProperty("price").GetDecimal(),
            isoCurrencySymbol = item.GetProperty("currency").GetString()
        }).ToArray();
        // Always SUCCESS in this stub; the real Unibill can also report an error state to this
        // event.
        onBillerReady?.Invoke(UnibillState.SUCCESS);
    }

    // For tests only: the store completes the purchase of an inventory item.
    public static void CompletePurchaseForTests(string id)
    {
        onPurchaseCompleteEvent?.Invoke(new Unibill.PurchaseEvent { PurchasedItem = AllPurchasableItems.First(i => i.Id == id) });
    }
}

namespace Unibill
{
    public class PurchaseEvent
    {
        public PurchasableItem PurchasedItem;
    }
}
