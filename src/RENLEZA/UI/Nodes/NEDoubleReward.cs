/*
 * When its node becomes active, asks the shared GoldReward instance to double the reward.
 */
namespace RENLEZA.UI.Nodes {
    using RENLEZA.Game;
    using UnityEngine;

    public class NEDoubleReward : NodeEvents {

        protected override void On_Active() {
            base.On_Active();
            GoldReward.instance.DoubleReward();
        }
    }
}
