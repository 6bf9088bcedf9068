using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game
{
    // A row of the store: the pack's price and name.
    public class Pack : MonoBehaviour
    {
        public Text price, label;
    }
}
