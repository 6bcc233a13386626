/*
 * Passes each new gold total from GoldReward to a GoldLabelUpdate during the level, so the
 * on-screen count follows it.
 */
using UnityEngine;
using RENLEZA.Game;

namespace RENLEZA.Game.UI
{
    public class GoldRewardUI : MonoBehaviour
    {
        public GoldLabelUpdate goldLabelUpdate;

        void Start()
        {
            GoldReward.instance.OnGoldRewardUpdated += GoldReward_OnGoldRewardUpdated;
        }

        void GoldReward_OnGoldRewardUpdated(int goldReward)
        {
            goldLabelUpdate.SetNextValue(goldReward);
        }
    }
}
