/*
 * Lights one star per tank level for the tank chosen in a TankTypeController: a type change stores
 * that TankData and redraws, and its data updates redraw again. Stars at indices below the level
 * are active, so level 2 with three stars shows the first two. Nothing is drawn before the first
 * type change.
 */
namespace RENLEZA.UI
{
    using UnityEngine;

    public class UIShopTankStars : MonoBehaviour
    {
        public TankTypeController ttc;

        TankData tankData;

        public GameObject[] stars;

        void Awake()
        {
            ttc.OnTankTypeChanged += ttc_OnTankTypeChanged;
            ttc.OnTankDataUpdated += ttc_OnTankDataUpdated;
        }

        void ttc_OnTankDataUpdated()
        {
            UpdateUI();
        }

        void ttc_OnTankTypeChanged()
        {
            tankData = ttc.tankData;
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
            ttc.OnTankTypeChanged -= ttc_OnTankTypeChanged;
            ttc.OnTankDataUpdated -= ttc_OnTankDataUpdated;
        }

    }
}
