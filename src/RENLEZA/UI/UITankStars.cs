/*
 * Lights one star per level of a fixed tank type, looked up from TankDataManager in Awake. It
 * redraws on enable and on each data update, activating stars at indices below the level, so a
 * locked tank at level 0 shows none. OnDestroy drops the subscription.
 */
namespace RENLEZA.UI
{
    using UnityEngine;

    public class UITankStars : MonoBehaviour
    {
        public TankType tankType;

        TankData tankData;

        public GameObject[] stars;

        void Awake()
        {
            tankData = TankDataManager.instance.GetTankData(tankType);
            tankData.OnTankDataUpdated += tankData_OnTankDataUpdated;
        }

        void OnEnable()
        {
            UpdateUI();
        }

        void tankData_OnTankDataUpdated()
        {
            UpdateUI();
        }

        void UpdateUI()
        {
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < tankData.level)
                {
                    stars[i].SetActive(true);
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
        }

        void OnDestroy()
        {
            tankData.OnTankDataUpdated -= tankData_OnTankDataUpdated;
        }
    }
}
