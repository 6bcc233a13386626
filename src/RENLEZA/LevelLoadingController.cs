/*
 * Chooses and loads scenes. It builds level scene names from the game type, mode and level
 * counter, raises OnLoadingGame, and loads the scene two frames later through a coroutine. Game
 * settings and level counters are static, so they outlive scene loads, while the component itself
 * is a scene singleton. Starting a single-player level records NextSingleLevel as
 * CurrentSingleLevel and advances NextSingleLevel; LoadNext compares the two to choose between the
 * next level and the menu.
 */
using UnityEngine;
using System.Collections;

namespace RENLEZA
{
    public class LevelLoadingController : MonoBehaviour
    {
        private const string MENU = "Menu";
        private const string SHOP = "Shop";

        public delegate void LoadingGame();
        public event LoadingGame OnLoadingGame;
        public delegate void WaitingForPlayers();
        public event WaitingForPlayers OnWaitingForPlayers;

		static LevelLoadingController _instance;
        
		public static LevelLoadingController instance
        {
            get
            {
				if (_instance == null)
				{
					_instance = FindObjectOfType<LevelLoadingController>();
                }
				
				return _instance;
			}
        }

        /// <summary>
        /// These constants size the level sets: names use CurrentWorld, and the counts bound the
        /// campaign counter, validation and the random multiplayer pick.
        /// </summary>
        public const int CurrentWorld = 1;
        public const int WorldCount = 1;
        public const int CampaignLevelsCount = 50;
        public const int SurvivalLevelsCount = 20;
        public const int DuelLevelsCount = 5;
        public const int DeathmatchLevelsCount = 0;

        static GameType _gameType;
        public static GameType gameType 
        { 
            get
            {
                return _gameType;
            }
            set
            {
                _gameType = value;
            }
        }
        public static SingleGameType SingleGameType { get; set; }
        public static MultiGameType MultiGameType { get; set; }
        /// <summary>
        /// CurrentSingleLevel is set only by StartSinglePlayerGame.
        /// </summary>
        public static int CurrentSingleLevel { get; private set; }
        public static int NextSingleLevel { get; set; }

        void Awake()
        {
			if (_instance == null || _instance == this)
			{
				_instance = this;
			}
			else 
			{
				Destroy(this);
			}
        }

        public void StartGame()
        {
            StartSinglePlayerGame();
        }

        void StartSinglePlayerGame()
        {
            if (SettingsAreValid())
            {
                // The name is built before the counter moves, so it names the level about to
                // start.
                string levelName = GetLevelName();

                CurrentSingleLevel = NextSingleLevel;

                // Advancing stops one short of CampaignLevelsCount, for survival as well. With 50,
                // starting level 48 moves the counter to 49; starting 49 leaves it at 49, so
                // LoadNext then goes to the menu.
                if (NextSingleLevel + 1 < CampaignLevelsCount)
                {
                    NextSingleLevel++;
                }

                LoadLevel(levelName);
            }
            else
            {
                LoadMenu();
            }
        }

        public string GetLevelName()
        {
            string levelName = string.Empty;
            string number = string.Empty;
            int levelNumber = 0;

            if (gameType == GameType.SinglePlayer)
            {
                levelNumber = NextSingleLevel;
            }
            else if (gameType == GameType.MultiPlayer)
            {
                if (MultiGameType == MultiGameType.Duel)
                {
                    // The integer overload excludes the upper bound, so this picks 1 to
                    // DuelLevelsCount.
                    levelNumber = UnityEngine.Random.Range(1, DuelLevelsCount + 1);
                }
                else if (MultiGameType == MultiGameType.Deathmatch)
                {
                    // With DeathmatchLevelsCount 0 this is Random.Range(1, 1), which returns 1.
                    levelNumber = UnityEngine.Random.Range(1, DeathmatchLevelsCount + 1);
                }
            }

            // Pads the number to three digits: 7 becomes 007, 42 becomes 042, and 100 or more gets
            // no padding.
            if (levelNumber < 10)
            {
                number = "00";
            }
            else if (levelNumber < 100)
            {
                number = "0";
            }

            if (gameType == GameType.SinglePlayer)
            {
                // The middle field is 1 for campaign and 2 for survival, the same type numbers
                // LevelStats uses in its keys.
                if (SingleGameType == SingleGameType.Campaign)
                {
                    levelName = CurrentWorld + "_" + "1" + "_" + number + levelNumber; // WORLD_TYPE_NUM (1_1_001)
                }
                else if (SingleGameType == SingleGameType.Survival)
                {
                    levelName = CurrentWorld + "_" + "2" + "_" + number + levelNumber; // WORLD_TYPE_NUM (1_2_001)
                }
            }
            else if (gameType == GameType.MultiPlayer)
            {
                if (MultiGameType == MultiGameType.Duel)
                {
                    levelName = "Duel_" + number + levelNumber; // Duel_NUM (Duel_001)
                }
                else if (MultiGameType == MultiGameType.Deathmatch)
                {
                    levelName = "Deathmatch_" + number + levelNumber; // Deathmatch_NUM (Deathmatch_001)
                }
            }

            // Any combination not matched above returns an empty name.
            return levelName;
        }

        /// <summary>
        /// Marked as an RPC so the network layer can invoke it remotely; the local methods here
        /// call it directly.
        /// </summary>
        [RPC]
        void LoadLevel(string levelName)
        {
            if (OnLoadingGame != null)
                OnLoadingGame();

            StartCoroutine(Load(levelName));
        }

        public void LoadMenu()
        {
            LoadLevel(MENU);
        }

        public void LoadShop()
        {
            LoadLevel(SHOP);
        }

        public void Restart()
        {
            LoadLevel(Application.loadedLevelName);
        }

        /// <summary>
        /// Starts NextSingleLevel, which StartSinglePlayerGame already advanced; when the cap kept
        /// it from advancing, it goes to the menu instead.
        /// </summary>
        public void LoadNext()
        {
            if (NextSingleLevel > CurrentSingleLevel)
            {
                StartSinglePlayerGame();
            }
            else
            {
                LoadMenu();
            }
        }

        IEnumerator Load(string levelName)
        {
            // Waiting for two end-of-frame points lets two more frames render before the switch,
            // so changes made by OnLoadingGame listeners can appear on screen.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            Application.LoadLevel(levelName);
        }

        bool SettingsAreValid()
        {
            // Only single-player settings are checked; multiplayer always passes.
            if (LevelLoadingController.gameType == GameType.SinglePlayer)
            {
                switch (SingleGameType)
                {
                    case SingleGameType.Campaign:
                        // The bound is inclusive, so a NextSingleLevel equal to the count still
                        // passes.
                        return NextSingleLevel <= CampaignLevelsCount;
                    case SingleGameType.Survival:
                        return NextSingleLevel <= SurvivalLevelsCount;
                    default:
                        Debug.LogError("Assertion error: unreachable code");
                        return false;
                }
            }
            else
            {
                return true;
            }
        }
    }
}
