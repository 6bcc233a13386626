/*
 * After its click animation, tries to spend the current level's upgrade price; only when
 * Gold.Spend succeeds does the tank upgrade, which refreshes all listeners.
 */
namespace RENLEZA.UI {
    using UnityEngine;
    using RENLEZA.UI.Nodes;

    public class UIUpgradeTankButton : AnimatedButton {

        public TankTypeController ttc;

        TankType tankType { get { return ttc.tankType; } }
        TankData tankData { get { return ttc.tankData; } }

        public override void ActionAfterClick()
        {
            base.ActionAfterClick();
            if(Gold.Spend(tankData.currentStats.upgradePrice))
            {
                tankData.Upgrade();
            }
        }
    }
}
