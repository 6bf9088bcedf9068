/*
 * Exercises the armour panels through UpgradeControl's events and ArmorControl.BuyArmor, and the
 * store filled from the purchasable inventory resource. A buy spends DataManager's coin balance,
 * marks the armour owned and selected, and moves its hologram down over 0.5 seconds. Store
 * purchases are completed with Unibiller.CompletePurchaseForTests and credit coins or cores.
 */
using System;
using System.IO;
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
    [Fact]
    public void TheArmourShownIsBought()
    {
        // 50000 coins cover both armours for sale.
        scene.dataManager.AdjustTotalCoins(50000, true);
        UpgradeControl.TriggerRefreshInfoArmorEvent(2);
        Assert.True(scene.armor.infoArmorPanel.activeSelf);
        // The info panel shows armour 2's title, price and special-power sprite, and lifeBar[0]
        // stays hidden.
        Assert.Equal("Mark III 30000 SpecialPower2", scene.armor.titleText.text + " " + scene.armor.priceText.text + " " + scene.armor.specialPowerImage.sprite.name);
        Assert.False(scene.armor.lifeBar[0].activeSelf);
        UpgradeControl.TriggerHideArmorPanelEvent();
        Assert.False(scene.armor.infoArmorPanel.activeSelf);

        UpgradeControl.TriggerRefreshArmorEvent(1);
        Assert.True(scene.armor.armorPanel.activeSelf);
        // BuyArmor buys the armour shown last, index 1 from the refresh event: 50000 − 15000
        // leaves 35000, and armour 1 becomes selected.
        scene.armor.BuyArmor();
        Run(0.5f);
        Assert.Equal(35000, scene.dataManager.GetTotalCoins(true));
        Assert.Equal(1, scene.dataManager.GetSelectedCharacter());
        Assert.Equal(-3.6f, scene.hologram2.transform.position.y, 3);
        Assert.Equal("35000", scene.armor.coinsText.text);
        Assert.False(scene.armor.armorPanel.activeSelf || scene.armor.infoArmorPanel.activeSelf);

        UpgradeControl.TriggerRefreshInfoArmorEvent(2);
        // The second buy takes 30000 from 35000 and leaves 5000; both armours then return -1.
        scene.armor.BuyArmor();
        Assert.Equal(new[] { 5000, -1, -1 }, new[] { scene.dataManager.GetTotalCoins(true), scene.dataManager.GetCharacterCost(1), scene.dataManager.GetCharacterCost(2) });
    }

    [Theory]
    [InlineData(14999)]
    [InlineData(15000)]
    public void WithoutMoreCoinsThanThePriceNothingIsBought(int coins)
    {
        scene.dataManager.AdjustTotalCoins(coins, true);
        UpgradeControl.TriggerRefreshArmorEvent(1);
        scene.armor.BuyArmor();
        Run(0.5f);

        Assert.Equal(coins, scene.dataManager.GetTotalCoins(true));
        Assert.Equal(15000, scene.dataManager.GetCharacterCost(1));
        Assert.Equal(0f, scene.hologram2.transform.position.y);
    }

    [Fact]
    public void AnOwnedArmourShowsNoPanelAndItsHologramDropsWhenTheShopOpens()
    {
        scene.dataManager.AdjustTotalCoins(30000, true);
        // Once armour 2 is owned, neither trigger opens a panel for it.
        scene.gameManager.PurchaseCharacter(2);
        UpgradeControl.TriggerRefreshInfoArmorEvent(2);
        UpgradeControl.TriggerRefreshArmorEvent(2);
        Assert.False(scene.armor.infoArmorPanel.activeSelf || scene.armor.armorPanel.activeSelf);

        LoadScene();
        // After a reload, InitializeHologram drops only the holograms of owned armours: hologram3
        // goes with armour 2, and hologram2 stays in place.
        scene.armor.InitializeHologram();
        Run(0.5f);
        Assert.Equal(0f, scene.hologram2.transform.position.y);
        Assert.Equal(-3.6f, scene.hologram3.transform.position.y, 3);
    }

    [Fact]
    public void TheStoreShowsEachPackWithItsPrice()
    {
        // The normal list and the revive list are both filled from the same inventory.
        foreach (var packs in new[] { scene.store.packs, scene.store.packsRevive })
        {
            // Each row is found by a child name equal to the product id; its price reads as the
            // amount followed by the ISO currency code.
            var pack = packs.FindChild("com.valvilix.bigpackdiamonds").GetComponent<Pack>();
            Assert.Equal("4.99 USD", pack.price.text);
            Assert.Equal("Big pack of iron cores", pack.label.text);
        }
    }

    [Fact]
    public void WithoutTheInventoryTheStoreLogsAndFillsNothing()
    {
        // The inventory file is moved away only while the scene loads, and finally puts it back,
        // so later tests still find it.
        var inventory = Path.Combine(AppContext.BaseDirectory, "Resources", "unibillInventory.json.txt");
        var output = new StringWriter();
        var console = Console.Out;
        File.Move(inventory, inventory + ".away");
        try
        {
            Console.SetOut(output);
            LoadScene();
        }
        finally
        {
            Console.SetOut(console);
            File.Move(inventory + ".away", inventory);
        }
        Assert.Contains("You must define your purchasable inventory within the inventory editor!", output.ToString());
        // With no inventory the rows keep empty price texts.
        Assert.Equal("", scene.store.packs.FindChild("com.valvilix.smallpackcoins").GetComponent<Pack>().price.text);
    }

    /// <summary>
    /// Coin packs credit 21000 or 38000 coins. Core packs credit 100 or 300 cores and also set
    /// GameManager.yesButtonForRevive. Each purchase refreshes the shop's balance texts and sets
    /// the "PurchaseSomething" flag.
    /// </summary>
    [Theory]
    [InlineData("com.valvilix.smallpackcoins", 21000, 0, false)]
    [InlineData("com.valvilix.bigpackcoinss", 38000, 0, false)]
    [InlineData("com.valvilix.smallpackdiamonds", 0, 100, true)]
    [InlineData("com.valvilix.bigpackdiamonds", 0, 300, true)]
    public void APurchaseCreditsItsBalanceAndRefreshesTheShop(string id, int coins, int cores, bool revive)
    {
        Unibiller.CompletePurchaseForTests(id);

        Assert.Equal(coins, scene.dataManager.GetTotalCoins(true));
        Assert.Equal(cores, scene.dataManager.GetTotalCoins(false));
        Assert.Equal(revive, GameManager.yesButtonForRevive);
        Assert.Equal(coins + " " + cores, scene.armor.coinsText.text + " " + scene.armor.diamondText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("PurchaseSomething"));
    }
}
