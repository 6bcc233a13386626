/*
 * Shows one tank in the shop carousel. When UICenterOnChild reports this item centered, it spawns
 * the tank's shop model through TankSpawner and moves the menu to tankNode. Its locked and
 * unlocked widgets follow the tank's level and are refreshed at Start and whenever that TankData
 * changes.
 */
namespace RENLEZA.Shop
{
    using UnityEngine;
    using RENLEZA.UI.Nodes;

    public class TankShopItem : MonoBehaviour
    {
        public TankType tankType;
        public GameObject shopTankPrefab;
        public TankSpawner tankSpawner;
        public UICenterOnChild centerOnChild;

        public GameObject lockedWidget;
        public GameObject unlockedWidget;
        public UILabel requiredLevelLabel;

        public MenuNode tankNode;

        TankData tankData;

        public bool centerOnStart;
        bool isCentered;

        public GameObject[] stars;

        void Awake()
        {
            centerOnChild.onCenter += CenterOnChild_OnCenter;
            tankData = TankDataManager.instance.GetTankData(tankType);
            tankData.OnTankDataUpdated += tankData_OnTankDataUpdated;
        }

        void tankData_OnTankDataUpdated()
        {
            CheckLocked();
        }

        void CheckLocked()
        {
            // Level 0 means locked, so the required level is shown instead of the unlocked widget.
            if (tankData.level == 0)
            {
                lockedWidget.SetActive(true);
                unlockedWidget.SetActive(false);
                requiredLevelLabel.text = tankData.reqLevel.ToString();
            }
            else
            {
                lockedWidget.SetActive(false);
                unlockedWidget.SetActive(true);
            }
        }

        void Start()
        {
            if (centerOnStart)
                centerOnChild.CenterOn(transform);

            CheckLocked();
        }

        void CenterOnChild_OnCenter(GameObject selectedTank)
        {
            if (selectedTank == gameObject)
            {
                // isCentered stops repeated center reports from spawning again; centering any
                // other object clears it, so coming back to this item spawns its model anew.
                if (!isCentered)
                {
                    isCentered = true;
                    tankSpawner.Spawn(shopTankPrefab);
                    RENLEZA.UI.Menu.instance.MoveTo(tankNode);
                }
            }
            else
            {
                isCentered = false;
            }
        }

    }
}
