/*
 * Shows the player's remaining lives as icons. InitializeSlots picks the holder for the selected
 * character, refills its icons and subscribes ModifyLife to the static onCollisionChanged event.
 * TriggerCollisionChangedEvent raises that event with a collision count, and each call hides
 * icons. RemoveEvent and OnDestroy unsubscribe the handler.
 */
using UnityEngine;

namespace InfiniteRunner.Game {
    public delegate void CollisionChanged(int collision);

    public class LifeControl : MonoBehaviour {
        public static event CollisionChanged onCollisionChanged;
        /// <summary>
        /// Raises the event only when a handler is attached, so a call before InitializeSlots does
        /// nothing.
        /// </summary>
        public static void TriggerCollisionChangedEvent(int collision) {
            if (onCollisionChanged != null) {
                onCollisionChanged(collision);
            }
        }

        DataManager dataManager;
        GameManager gameManager;
        InfiniteRunner.Player.PlayerController playerController;
	
        public static LifeControl instance;
	
        public Transform[] lifeSlotsHolder;
        Transform localLifeSlotsHolder;
	
        void Awake() {
            instance = this;
        }

        void Start() {
            gameManager = GameManager.instance;
            dataManager = DataManager.instance;
        }
	
        public void InitializeSlots(){
            dataManager = DataManager.instance;
            LifeControl.onCollisionChanged += new CollisionChanged(ModifyLife);
            playerController = InfiniteRunner.Player.PlayerController.instance;
            // The holder index equals the selected character number, and every other holder is
            // hidden.
            for(int i=0;i<lifeSlotsHolder.Length;i++){//3
                if(i == dataManager.GetSelectedCharacter()){
                    lifeSlotsHolder[i].gameObject.SetActive(true);
                    localLifeSlotsHolder = lifeSlotsHolder[i];
                }else{
                    lifeSlotsHolder[i].gameObject.SetActive(false);
                }
            }
		
            // The first child of each slot is its life icon, so turning them all on shows a full
            // set.
            for(int j=0;j<localLifeSlotsHolder.childCount;j++){
                localLifeSlotsHolder.GetChild(j).GetChild(0).gameObject.SetActive(true);
            }
        }
	
        void ModifyLife(int numberOfCollision){
            // A count of 100 or more clears every icon at once.
            if(numberOfCollision >= 100){//special case
                for(int i=0;i<localLifeSlotsHolder.childCount;i++){
                    localLifeSlotsHolder.GetChild(i).GetChild(0).gameObject.SetActive(false);
                }
            }else{
                // Hides the icon at maxCollisions minus the count. For example, with maxCollisions
                // 3, a count of 1 clears slot 2 and then a count of 2 clears slot 1.
                localLifeSlotsHolder.GetChild(playerController.maxCollisions-numberOfCollision).GetChild(0).gameObject.SetActive(false);
            }
        }
	
        public void RemoveEvent(){//nu avem vieti in plus,=0
            onCollisionChanged -= new CollisionChanged(ModifyLife);
        }
	
        void OnDestroy()
        {
            onCollisionChanged -= new CollisionChanged(ModifyLife);
        }
    }

}
