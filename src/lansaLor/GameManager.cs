using UnityEngine;

namespace lansaLor
{
    /// <summary>
    /// Level scene singleton: counts the terrorists killed, completes the level when all of them are
    /// dead and fails it when the player's hit points reach 0.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public GameState gameState = GameState.Gameplay;
        public int totalTerrorists;
        public int terroristKills;
        private FPSPlayer player;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            totalTerrorists = FindObjectsOfType<TerroristAI>().Length;
            player = FindObjectOfType<FPSPlayer>();
        }

        void Update()
        {
            if (gameState == GameState.Gameplay && player && player.hitPoints <= 0)
            {
                gameState = GameState.Failed;
                Debug.Log("Level failed");
            }
        }

        public void updateTerroristKills()
        {
            terroristKills++;
            Debug.Log("Terrorists killed: " + terroristKills + "/" + totalTerrorists);
            if (terroristKills < totalTerrorists || gameState != GameState.Gameplay)
            {
                return;
            }
            gameState = GameState.Completed;
            int level = PlayerPrefs.GetInt("SelectedLevel");
            int reward = GameData.Instance.getSelectedLevel(0, level).getReward();
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + reward);
            // TotalLevels counts the unlocked levels; the last level unlocks nothing more.
            if (level + 1 < GameData.Instance.getSelectedMission(0).levels.Length && level + 2 > PlayerPrefs.GetInt("TotalLevels"))
            {
                PlayerPrefs.SetInt("TotalLevels", level + 2);
            }
            Debug.Log("Level completed, reward " + reward);
        }
    }
}
