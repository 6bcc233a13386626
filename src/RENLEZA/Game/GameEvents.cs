/*
 * Turns signals from level setup, the game menu, the player's Destroyable and team A's target
 * provider into a single game-started event and a single game-over event. The game starts only if
 * OnGameReady arrived before the menu's OnStartGame. Game over comes from the player's death as a
 * defeat, or one Update later from all enemies being destroyed as a victory, and the over flag
 * lets only the first result through.
 */
using UnityEngine;
using RENLEZA.UI;
using RENLEZA.Game.Attack.Targets;
using RENLEZA.Game.Destroy;

namespace RENLEZA.Game
{
    /// <summary>
    /// Match start (the curtain opened after the match is ready) and match end, each raised once.
    /// </summary>
    public class GameEvents : MonoBehaviour
    {
        private static GameEvents _instance;

        public static GameEvents instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameEvents>();
                }
                return _instance;
            }
        }

        public delegate void gameStarted();
        public event gameStarted OnGameStarted;
        public delegate void gameOver(GameResult result);
        public event gameOver OnGameOver;

        private bool ready, started, over, victory;

        void Awake()
        {
            if (_instance == null || _instance == this)
            {
                _instance = this;
                // These singletons must exist when this Awake runs, and anything they raise before
                // it is missed.
                NetLevelSetup.Instance.OnGameReady += NetLevelSetup_OnGameReady;
                NetLevelSetup.Instance.OnInitCompleted += NetLevelSetup_OnInitCompleted;
                GameMenu.GameInstance.OnStartGame += GameMenu_OnStartGame;
                TargetManager.instance.GetProvider(Team.A).OnAllEnemiesDestroyed += TargetProvider_OnAllEnemiesDestroyed;
            }
            else
            {
                // A duplicate removes only this component and leaves its GameObject in place.
                Destroy(this);
            }
        }

        void NetLevelSetup_OnGameReady()
        {
            ready = true;
        }

        // The first loading curtain finished after the match is ready starts the game.
        void GameMenu_OnStartGame()
        {
            if (ready && !started)
            {
                started = true;
                if (OnGameStarted != null) OnGameStarted();
            }
        }

        void NetLevelSetup_OnInitCompleted(GameObject player)
        {
            if (player)
            {
                player.GetComponent<Destroyable>().OnDead += Player_OnDead;
            }
        }

        void Player_OnDead(int killer)
        {
            GameOver(GameResult.Defeat);
        }

        // Raised in the next Update, once every listener has counted the last kill.
        void TargetProvider_OnAllEnemiesDestroyed()
        {
            victory = true;
        }

        void Update()
        {
            // victory stays true, so GameOver is called every frame, but the over flag returns at
            // once after the first call. If the player dies in the same frame the last enemy
            // falls, defeat wins, because Player_OnDead calls GameOver directly while victory
            // waits for Update.
            if (victory) GameOver(GameResult.Victory);
        }

        void GameOver(GameResult result)
        {
            if (over) return;
            over = true;
            if (OnGameOver != null) OnGameOver(result);
        }
    }
}
