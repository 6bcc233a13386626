/*
 * When its node becomes active, passes the level's gold total from GoldReward to Gold.Make.
 */
using UnityEngine;
using RENLEZA.UI.Nodes;

namespace RENLEZA.UI.Nodes
{
    public class NEAddGoldReward : NodeEvents
    {
        protected override void On_Active()
        {
            base.On_Active();

            Gold.Make(RENLEZA.Game.GoldReward.instance.totalGoldReward);
        }
    }
}
