/*
 * Keeps one ads object alive across scenes and sends video requests straight to AdNetwork. Once
 * billing reports the ads purchase, it saves the removal in AdsSettings. The Instance getter looks
 * the object up lazily, while Awake keeps the first copy and destroys any later one.
 */
using UnityEngine;
using Billing;

namespace CT.Ads
{
    /// <summary>
    /// Kept across scenes; shows videos through the ad network and marks ads removed when the
    /// purchase arrives.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        private static AdsManager _instance;

        public static AdsManager instance
        {
            get
            {
                if (_instance == null)
                {
                    // FindObjectOfType gives null when no AdsManager is in the scene, so callers
                    // of instance can receive null.
                    _instance = FindObjectOfType<AdsManager>();
                }
                return _instance;
            }
        }

        void Awake()
        {
            if (_instance == null || _instance == this)
            {
                _instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // Disabling first keeps Start from running on the duplicate, since Destroy only
                // takes effect at the end of the frame, so the duplicate never subscribes to
                // OnAdsRemoved.
                enabled = false;
                Destroy(gameObject);
            }
        }

        void Start()
        {
            if (BillingManager.Instance != null)
            {
                BillingManager.Instance.OnAdsRemoved += BillingManager_OnAdsRemoved;
            }
        }

        void BillingManager_OnAdsRemoved()
        {
            AdsSettings.adsRemoved = true;
        }

        public void ShowVideo()
        {
            AdNetwork.ShowVideo();
        }
    }
}
