using UnityEngine;

namespace InfiniteRunner.Player
{
    public class PlayerController : MonoBehaviour
    {
        public static PlayerController instance;

        public int maxCollisions; // the life slots that a character has

        void Awake()
        {
            instance = this;
        }
    }
}
