/*
 * Awake publishes GameManager.instance and Start caches DataManager.instance, so the other methods
 * need one frame to have run after loading. StartGame counts the play, resets the run's values and
 * the life slots, then raises OnStartGame. PauseGame passes its flag to any OnPauseGame
 * subscribers. GameOver calls LifeControl's RemoveEvent and then AchievementsControl's GameOver.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
    public class GameManager : MonoBehaviour
    {
        public delegate void GenericHandler();
        public delegate void PauseHandler(bool paused);

        public static GameManager instance;
        public static bool yesButtonForRevive; // iron cores were bought: the revive's Yes button can be paid

        public event GenericHandler OnStartGame;
        public event PauseHandler OnPauseGame;

        DataManager dataManager;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            dataManager = DataManager.instance;
        }

        public void StartGame()
        {
            dataManager.IncrementPlayCount();
            dataManager.ResetValues();
            LifeControl.instance.InitializeSlots();
            if (OnStartGame != null)
            {
                OnStartGame();
            }
        }

        public void PauseGame(bool paused)
        {
            if (OnPauseGame != null)
            {
                OnPauseGame(paused);
            }
        }

        public void GameOver()
        {
            LifeControl.instance.RemoveEvent();
            AchievementsControl.instance.GameOver();
        }

        public void SelectCharacter(int character)
        {
            // A cost of -1 means the character is owned, and only then is it selected.
            if (dataManager.GetCharacterCost(character) == -1)
            {
                dataManager.SetSelectedCharacter(character);
            }
        }

        public void PurchaseCharacter(int character)
        {
            int cost = dataManager.GetCharacterCost(character);
            if (cost == -1)
            {
                return;
            }
            // Takes the cost from the total under the same flag that Program's balance line shows
            // as coins. The selection that follows goes through only if GetCharacterCost now gives
            // -1.
            dataManager.AdjustTotalCoins(-cost, true);
            dataManager.SetCharacterPurchased(character);
            SelectCharacter(character);
        }
    }
}
