/*
 * Keeps the running gold total for the current level as a scene singleton and raises
 * OnGoldRewardUpdated with the new total on every change. The total grows from gold caught by the
 * player that NetLevelSetup spawns, from kills TargetManager credits to BattleID.playerID, and
 * from AddReward; DoubleReward doubles it. Start subscribes to the NetLevelSetup and TargetManager
 * singletons, so both must exist by then.
 */
using UnityEngine;

using RENLEZA.Game.Attack.Targets;

namespace RENLEZA.Game
{
    public class GoldReward : MonoBehaviour
    {
        public delegate void goldRewardUpdated(int goldReward);
        public event goldRewardUpdated OnGoldRewardUpdated;

        private static GoldReward _instance;
        public static GoldReward instance
        {
            get
            {
                // The lazy lookup serves callers that run before Awake has registered the
                // instance.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GoldReward>();
                }

                return _instance;
            }
        }

        private int _totalGoldReward;
        public int totalGoldReward
        {
            get
            {
                return _totalGoldReward;
            }
            private set
            {
                _totalGoldReward = value;

                if (OnGoldRewardUpdated != null)
                {
                    OnGoldRewardUpdated(_totalGoldReward);
                }
            }
        }

        void Awake()
        {
            // A second copy removes only this component, not its GameObject.
            if (_instance == null || _instance == this)
            {
                _instance = this;
            }
            else 
            {
                Destroy(this);
            }
        }

        void Start()
        {
            NetLevelSetup.Instance.OnInitCompleted += NetLevelSetup_OnInitCompleted;

            TargetManager.instance.OnDeadRegistered += TargetManager_OnDeadRegistered;
        }

        void NetLevelSetup_OnInitCompleted(GameObject player)
        {
            if (player)
            {
                player.GetComponent<PlayerHost>().OnCatchGold += GoldReward_OnCatchGold;
            }
        }

        void GoldReward_OnCatchGold(int value)
        {
            totalGoldReward += value;
        }

        void TargetManager_OnDeadRegistered(Target target, int killer)
        {
            if (killer == BattleID.playerID)
            {
                // The killed target must carry a DropReward for its goldReward to be read.
                totalGoldReward += target.GetComponent<DropReward>().goldReward;
            }
        }

        public void DoubleReward()
        {
            totalGoldReward *= 2;
        }

        public void AddReward(int value)
        {
            totalGoldReward += value;
        }
    }
}
