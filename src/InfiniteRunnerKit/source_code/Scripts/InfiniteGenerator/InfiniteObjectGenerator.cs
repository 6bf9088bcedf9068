using UnityEngine;

namespace InfiniteRunner.InfiniteGenerator
{
    // Spawns the track; ChangeFloorOnStartup reads how far the player has run since the last reset.
    public class InfiniteObjectGenerator : MonoBehaviour
    {
        /// <summary>
        /// Static, so it survives a scene reload; tests set both fields directly.
        /// </summary>
        public static float distanceRunPlayer;
        public static float distanceAtLastReset;
    }
}
