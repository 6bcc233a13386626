/*
 * When its node becomes active, makes the linked TankTypeController switch to the configured tank
 * type.
 */
namespace RENLEZA.UI.Nodes
{
    public class NESetTankType : NodeEvents
    {
        public TankType tankType;
        public TankTypeController ttc;

        protected override void On_Active()
        {
            base.On_Active();
            ttc.SetTankType(tankType);
        }

    }
}
