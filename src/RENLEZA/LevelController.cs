/*
 * Scene singleton that turns outside signals into game-flow events. The net setup's game-ready
 * signal becomes OnGameStarted, the menu showing pause becomes OnGamePaused, and the menu
 * returning to the game GUI becomes OnGameResumed.
 */
using UnityEngine;
using RENLEZA.Game;
using RENLEZA.UI;

namespace RENLEZA {
    public class LevelController : MonoBehaviour {
        private static LevelController _instance;

        public static LevelController Instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<LevelController>();
                }

                return _instance;
            }
        }

        public delegate void gameStarted();
        public event gameStarted OnGameStarted;
        public delegate void gamePaused();
        public event gamePaused OnGamePaused;
        public delegate void gameResumed();
        public event gameResumed OnGameResumed;
        
        private bool _gameOverOnce = false;

        /// <summary>
        /// NetLevelSetup.Instance and GameMenu.GameInstance must exist when this wakes. A duplicate
        /// removes only this component and subscribes to nothing.
        /// </summary>
        void Awake() {
            if (_instance == null || _instance == this) {
                _instance = this;
                NetLevelSetup.Instance.OnGameReady += StartGame;
                GameMenu.GameInstance.OnShownPause += PauseGame;
                GameMenu.GameInstance.OnShownGameGUI += ResumeGame;
            } else {
                Destroy(this);
            }
        }

        private void StartGame() {
            if (OnGameStarted != null) OnGameStarted();
        }

        private void PauseGame() {
            if (OnGamePaused != null) OnGamePaused();
        }

        private void ResumeGame() {
            if (OnGameResumed != null) OnGameResumed();
        }
    }
}
