/*
 * Finds the scene's TankDataManager on first use and serves its TankData entries by tank type.
 * Lookups scan tanksData in order and take the first entry whose type matches.
 */
namespace RENLEZA
{
    using UnityEngine;

    public class TankDataManager : MonoBehaviour
    {

        private static TankDataManager _instance;

        public static TankDataManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<TankDataManager>();
                }
                return _instance;
            }
        }

        public TankData[] tanksData;

        private TankData _selectedTank;

        public TankData selectedTank
        {
            get
            {
                if (_selectedTank == null)
                {
                    // With nothing selected yet, the first entry's type is chosen; SelectTank
                    // leaves the selection unchanged when no entry has the requested type.
                    SelectTank(tanksData[0].tankType);
                }
                return _selectedTank;
            }
        }

        void Awake()
        {
        }

        public void SelectTank(TankType tankType)
        {
            for (int i = 0; i < tanksData.Length; i++)
            {
                if (tanksData[i].tankType == tankType)
                {
                    _selectedTank = tanksData[i];
                    break;
                }
            }
        }

        public TankData GetTankData(TankType tankType)
        {
            // Stays null when no entry matches, so callers then receive null.
            TankData tankData = null;

            for (int i = 0; i < tanksData.Length; i++)
            {
                if (tanksData[i].tankType == tankType)
                {
                    tankData = tanksData[i];
                    break;
                }
            }

            return tankData;
        }

    }
}
