/*
 * Holds the selected tank type and its TankData, and relays their changes. SetTankType moves the
 * update subscription from the previous TankData to the new one before raising OnTankTypeChanged.
 * Updates from the current TankData are raised again as OnTankDataUpdated, so listeners follow one
 * controller instead of each TankData.
 */
namespace RENLEZA.UI
{
    using UnityEngine;

    public class TankTypeController : MonoBehaviour
    {

        public delegate void tankTypeChanged();
        public event tankTypeChanged OnTankTypeChanged;

        public delegate void tankDataUpdated();
        public event tankDataUpdated OnTankDataUpdated;

        public TankData tankData { get; private set; }
        public TankType tankType { get; private set; }

        public void SetTankType(TankType newTankType)
        {
            if (tankData != null)
            {
                tankData.OnTankDataUpdated -= tankData_OnTankDataUpdated;
            }

            tankType = newTankType;
            tankData = TankDataManager.instance.GetTankData(tankType);
            tankData.OnTankDataUpdated += tankData_OnTankDataUpdated;
            if (OnTankTypeChanged != null)
                OnTankTypeChanged();
        }

        void tankData_OnTankDataUpdated()
        {
            if (OnTankDataUpdated != null)
            {
                OnTankDataUpdated();
            }
        }

    }
}
