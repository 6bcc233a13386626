/*
 * Scene singleton that spawns a team's tank at one of the configured start points. It picks the
 * start transform by team and index, fetches the tank's data from TankDataManager, and
 * instantiates the team-specific prefab at that transform's position and rotation.
 */
using UnityEngine;
using RENLEZA.Game;

namespace RENLEZA.Game {
    public class InstController : MonoBehaviour {
        private static InstController _instance;
        public static InstController instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<InstController>();
                }

                return _instance;
            }
        }

        public Transform[] team1StartPos, team2StartPos;

        void Awake() {
            if (_instance == null || _instance == this) {
                _instance = this;
            } else {
                Destroy(this);
            }
        }
        
        /// <summary>
        /// Indexes the team's array directly, so the index must be in range; any team other than
        /// Team1 or Team2 yields null.
        /// </summary>
        private Transform GetStartPosTform(Team team, int startPos) {
            Transform tform = null;
            if (team == Team.Team1) {
                tform = team1StartPos[startPos];
            } else if (team == Team.Team2) {
                tform = team2StartPos[startPos];
            }

            return tform;
        }

        /// <summary>
        /// Team2 gets tankPrefabTeam2 and every other team gets tankPrefabTeam1; the new object is
        /// returned cast to GameObject.
        /// </summary>
        public GameObject InstantiatePlayer(TankType tankType, Team team, int startPosIndex, bool network = false) {
            Transform tform = GetStartPosTform(team, startPosIndex);
            TankData tData = TankDataManager.instance.GetTankData(tankType);
            GameObject prefab = team == Team.Team2? tData.tankPrefabTeam2 : tData.tankPrefabTeam1;
            return Instantiate(prefab, tform.position, tform.rotation) as GameObject;
        }
    }
}
