/*
 * A button whose action doubles the current level's gold total through GoldReward.
 */
using UnityEngine;

namespace RENLEZA.Game.UI
{
    public class DoubleRewardButton : RENLEZA.UI.Button
    {
        public override void Action()
        {
            base.Action();

            GoldReward.instance.DoubleReward();
        }
    }
}
