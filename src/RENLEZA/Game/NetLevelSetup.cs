/*
 * Drives level start-up as a scene singleton. Once CombineController reports all combiners ready,
 * it spawns the local player on Team A at start position 0 through InstController and raises
 * OnInitCompleted with the spawned object. It then moves to GameReady and raises OnGameReady. The
 * state field tracks progress; only Loading, InstantiatePlayer and GameReady are ever set here.
 */
using UnityEngine;

namespace RENLEZA.Game
{
    public class NetLevelSetup : MonoBehaviour
    {
        public enum State
        {
            Loading,
            LoadingOther,
            InstantiatePlayer,
            InstantiatePlayerOther,
            GameReady
        }

        public delegate void gameReady();
        public event gameReady OnGameReady;

        public delegate void initCompleted(GameObject player);
        public event initCompleted OnInitCompleted;

        static NetLevelSetup _instance;

        private bool _isMasterClient;

        public static NetLevelSetup Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<NetLevelSetup>();
                }

                return _instance;
            }
        }

        public State state;

        public bool isMasterClient
        {
            get { return _isMasterClient; }
        }


        void Awake()
        {
            if (_instance == null || _instance == this)
            {
                _instance = this;
                state = State.Loading;
                // Only the surviving instance subscribes, so start-up runs once, and
                // CombineController.instance must already be reachable during Awake.
                CombineController.instance.OnAllCombinersReady += CombineController_OnAllCombinersReady;
            }
            else
            {
                Destroy(this);
            }
        }

        void CombineController_OnAllCombinersReady()
        {
            state = State.InstantiatePlayer;
            // OnInitCompleted fires before OnGameReady, so listeners such as GoldReward can hook
            // the spawned player before the game is marked ready.
            InstPlayer((byte)Team.A, 0);
            StartGame();
        }


        void InstPlayer(byte team, int startPos)
        {
            state = State.InstantiatePlayer;

            Team teamNumber = (Team)team;
            GameObject instObject = InstController.instance.InstantiatePlayer(Player.instance.selectedTankType, teamNumber, startPos, false);

            if (this.OnInitCompleted != null)
            {
                OnInitCompleted(instObject);
            }
        }

        void StartGame()
        {
            state = State.GameReady;
            if (this.OnGameReady != null)
            {
                OnGameReady();
            }
        }
    }
}
