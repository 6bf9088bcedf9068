/*
 * Keeps the player's lasting balances, counters, power-up levels and armour ownership in
 * PlayerPrefs, and the figures of the current run (score, coins, cores, distinct power-ups) in
 * fields. Awake publishes the component through the static instance, so other scripts can reach it
 * only after that Awake has run. ResetValues clears only the run figures and leaves the saved keys
 * as they are. ObtainedCoins feeds both the run count and the saved balance, and for coins also
 * the all-time total. GetScore with the multiplier reads AchievementsControl.instance, so that
 * component must exist by then.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InfiniteRunner.Game
{
    public enum PowerUpTypes { DoubleCoin, CoinMagnet, Invincibility, SpeedIncrease }

    // The player's data, saved in PlayerPrefs, and the figures of the run in progress.
    public class DataManager : MonoBehaviour
    {
        public static DataManager instance;
        /// <summary>
        /// Static, so it holds without a DataManager instance; UpgradeControl's triggers write it
        /// before raising their events, and SceneTest sets it back to 0 for each test.
        /// </summary>
        public static int numberForTriggerInShop; // the armour that the shop shows

        /// <summary>
        /// The three arrays are indexed by the same character number, 0 to 2, and must stay the
        /// same length, since GetTotalArmors loops over characterCost.Length.
        /// </summary>
        string[] characterTitle = { "Mark I", "Mark II", "Mark III" };
        string[] characterDescription = { "The suit you start with.", "Heavier plates: takes a hit more.", "Shields itself against the laser." };
        /// <summary>
        /// Prices in coins: buying armour 1 with 50000 coins leaves 35000. The 0 for the first
        /// armour is never returned, because that armour reads as owned.
        /// </summary>
        int[] characterCost = { 0, 15000, 30000 };

        float score;
        int levelCoins, levelDiamonds;
        /// <summary>
        /// Distinct power-ups of this run: ObtainedPowerUp skips duplicates, so Count is at most
        /// the four PowerUpTypes.
        /// </summary>
        List<PowerUpTypes> powerUpsTaken = new List<PowerUpTypes>();

        void Awake()
        {
            instance = this;
        }

        public void ResetValues()
        {
            score = 0;
            levelCoins = 0;
            levelDiamonds = 0;
            powerUpsTaken.Clear();
        }

        public void AddToScore(float distance)
        {
            score += distance;
        }

        public float GetScore(bool withMultiplier)
        {
            // For example, once the medal that multiplies by 1.1 is won, 250 metres read back as
            // 275.
            return withMultiplier ? score * AchievementsControl.instance.GetScoreMultiplier() : score;
        }

        public void ObtainedCoins(int amount, bool isCoin)
        {
            if (isCoin)
            {
                levelCoins += amount;
                // The all-time total only grows with coins; spending goes through the "Coins" key
                // in AdjustTotalCoins, and cores never reach this key.
                PlayerPrefs.SetInt("CoinsAllTime", GetTotalCoinsAllTime() + amount);
            }
            else
            {
                levelDiamonds += amount;
            }
            // Both kinds also go to the saved balance, so a run's pickups stay in the balance even
            // if the run is later reset.
            AdjustTotalCoins(amount, isCoin);
        }

        public int GetLevelCoins(bool isCoin)
        {
            return isCoin ? levelCoins : levelDiamonds;
        }

        public int GetTotalCoins(bool isCoin)
        {
            return PlayerPrefs.GetInt(isCoin ? "Coins" : "Diamonds");
        }

        public void AdjustTotalCoins(int amount, bool isCoin)
        {
            // The key is read, added to and written back, so a negative amount spends: -15000 on
            // 50000 leaves 35000.
            PlayerPrefs.SetInt(isCoin ? "Coins" : "Diamonds", GetTotalCoins(isCoin) + amount);
        }

        public int GetTotalCoinsAllTime()
        {
            return PlayerPrefs.GetInt("CoinsAllTime");
        }

        public void IncrementPlayCount()
        {
            PlayerPrefs.SetInt("PlayCount", GetPlayCount() + 1);
        }

        public int GetPlayCount()
        {
            return PlayerPrefs.GetInt("PlayCount");
        }

        public void ObtainedPowerUp(PowerUpTypes powerUp)
        {
            if (!powerUpsTaken.Contains(powerUp))
            {
                powerUpsTaken.Add(powerUp);
            }
        }

        public int GetPowerUpsTake()
        {
            return powerUpsTaken.Count;
        }

        public int GetPowerUpLevel(PowerUpTypes powerUp)
        {
            // The key is the prefix plus the enum name, such as "PowerUpLevelCoinMagnet"; a
            // missing key reads as level 1.
            return PlayerPrefs.GetInt("PowerUpLevel" + powerUp, 1);
        }

        public void UpgradePowerUp(PowerUpTypes powerUp)
        {
            PlayerPrefs.SetInt("PowerUpLevel" + powerUp, GetPowerUpLevel(powerUp) + 1);
        }

        // -1 when the armour is owned (the first one is from the start), else its price.
        public int GetCharacterCost(int character)
        {
            // The flag defaults to 1 only for character 0, so on a new save the starting armour is
            // owned and the others return their price. For example, character 2 returns 30000
            // until SetCharacterPurchased(2), then -1.
            return PlayerPrefs.GetInt("CharacterPurchased" + character, character == 0 ? 1 : 0) == 1 ? -1 : characterCost[character];
        }

        public void SetCharacterPurchased(int character)
        {
            PlayerPrefs.SetInt("CharacterPurchased" + character, 1);
        }

        public int GetTotalArmors()
        {
            int owned = 0;
            for (int i = 0; i < characterCost.Length; i++)
            {
                // Ownership is detected through the -1 that GetCharacterCost returns, so a new
                // save counts 1.
                if (GetCharacterCost(i) == -1)
                {
                    owned++;
                }
            }
            return owned;
        }

        public int GetSelectedCharacter()
        {
            // A missing key reads as 0, the starting armour.
            return PlayerPrefs.GetInt("SelectedCharacter");
        }

        public void SetSelectedCharacter(int character)
        {
            PlayerPrefs.SetInt("SelectedCharacter", character);
        }

        public string GetCharacterTitle(int character)
        {
            return characterTitle[character];
        }

        public string GetCharacterDescription(int character)
        {
            return characterDescription[character];
        }

        public void SetPurchaseSomething()
        {
            // The flag is only ever set to 1 here.
            PlayerPrefs.SetInt("PurchaseSomething", 1);
        }
    }
}
