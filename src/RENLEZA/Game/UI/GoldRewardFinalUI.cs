/*
 * On game over, shows the level's final gold total through a GoldLabelUpdate. It then listens for
 * later changes to that total, such as doubling, and shows those at once without animation.
 */
using UnityEngine;

namespace RENLEZA.Game.UI
{
    public class GoldRewardFinalUI : MonoBehaviour
    {
        public GoldLabelUpdate goldLabelUpdate;

        void Start()
        {
            GameEvents.instance.OnGameOver += GameEvents_OnGameOver;
        }

        void GameEvents_OnGameOver(GameResult gameResult)
        {
            goldLabelUpdate.SetNextValue(GoldReward.instance.totalGoldReward);

            GoldReward.instance.OnGoldRewardUpdated += GoldReward_OnGoldRewardUpdated;
        }

        void GoldReward_OnGoldRewardUpdated(int goldReward)
        {
            goldLabelUpdate.animationMode = GoldLabelUpdate.AnimationMode.None;
            goldLabelUpdate.SetNextValue(goldReward);
        }

    }
}
