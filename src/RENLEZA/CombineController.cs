/*
 * Counts registered combiners and ready reports, and raises OnAllCombinersReady once, when the two
 * counts first match.
 */
using UnityEngine;

namespace RENLEZA {
    public class CombineController : MonoBehaviour {
        public delegate void allCombinersReady();
        public event allCombinersReady OnAllCombinersReady;

        private static CombineController _instance;

        public static CombineController instance {
            get {
                if (_instance == null) {
                    _instance = FindObjectOfType<CombineController>();
                }

                return _instance;
            }
        }

        int combinersCount = 0;
        int combinersReady = 0;
        bool mainCombinersReady = false;

        public void AddCombiner() {
            ++combinersCount;
        }

        /// <summary>
        /// Every AddCombiner must come before the ready call that completes the count. With one
        /// added and one ready the event fires, and combiners added later can never fire it again
        /// because mainCombinersReady stays true.
        /// </summary>
        public void CombinerReady() {
            ++combinersReady;

            if (combinersReady == combinersCount && !mainCombinersReady) {
                mainCombinersReady = true;
                if (OnAllCombinersReady != null) OnAllCombinersReady();
            }
        }
    }
}
