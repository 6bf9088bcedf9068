/*
 * Publishes itself as GUIManager.instance in Awake. ShowInGameMissionCompletePanel writes the
 * description and icon before it activates the panel, so the panel appears already filled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InfiniteRunner.Game
{
    public class GUIManager : MonoBehaviour
    {
        public static GUIManager instance;

        public GameObject inGameMissionCompletePanel;
        public Text inGameMissionCompleteText;
        public Image inGameMissionCompleteIcon;

        void Awake()
        {
            instance = this;
        }

        public void ShowInGameMissionCompletePanel(string missionDescription, Sprite missionIcon)
        {
            inGameMissionCompleteText.text = missionDescription;
            inGameMissionCompleteIcon.sprite = missionIcon;
            inGameMissionCompletePanel.SetActive(true);
        }
    }
}
