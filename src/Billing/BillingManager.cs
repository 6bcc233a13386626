/*
 * Scene-wide singleton that owns the BillingController. In Awake it subscribes to all of the
 * controller's events and then calls Init with the inspector-set key and product lists. When
 * purchases load, it consumes owned consumables and re-announces ads removal. When a purchase
 * succeeds, it maps the SKU to a reward, either granting gold and consuming the item or raising
 * OnAdsRemoved. Purchase and Consume requests pass this class's own billingEnabled gate, set on
 * connection, and then the controller's gate, set after product details load.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Billing {
    public class BillingManager : MonoBehaviour {
        private static BillingManager instance;

        /// <summary>
        /// Falls back to FindObjectOfType when nothing is cached, so callers such as
        /// BillingPurchase can reach it before this Awake runs. Returns null if no such object
        /// exists.
        /// </summary>
        public static BillingManager Instance {
            get {
                if (instance == null)
                    instance = FindObjectOfType<BillingManager>();

                return instance;
            }
        }

        public string publicKey;
        public BillingController billingController;
        public List<string> ConsumableProducts;
        public List<string> NonConsumableProducts;
        private bool billingEnabled = false;

        public delegate void adsRemoved();
        public event adsRemoved OnAdsRemoved;
        public delegate void purchasesLoaded();
        public event purchasesLoaded OnPurchasesLoaded;
        public delegate void productsLoaded();
        public event productsLoaded OnProductsLoaded;

        public bool BillingEnabled { get { return billingEnabled; } }

        /// <summary>
        /// Handlers must be attached before Init, because Init starts the connection whose
        /// callbacks raise these events. A second manager disables itself and destroys its whole
        /// GameObject without touching the controller.
        /// </summary>
        void Awake() {
            if (instance == null || instance == this) {
                instance = this;
                DontDestroyOnLoad(gameObject);

                billingController.OnBillingConnected += billingController_OnBillingConnected;
                billingController.OnBillingConnectFailed += billingController_OnBillingConnectFailed;
                billingController.OnProductPurchased += billingController_OnProductPurchased;
                billingController.OnProductPurchaseFailed += billingController_OnProductPurchaseFailed;
                billingController.OnProductConsumed += billingController_OnProductConsumed;
                billingController.OnProductConsumeFailed += billingController_OnProductConsumeFailed;
                billingController.OnProductsLoaded += billingController_OnProductsLoaded;
                billingController.OnPurchasesLoaded += billingController_OnPurchasesLoaded;

                billingController.Init(publicKey, ConsumableProducts, NonConsumableProducts);
            } else {
                enabled = false;
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Any consumable that still has a purchase record is consumed here, and the result arrives
        /// through the empty consumed handlers, so no gold is granted on this path. Example: with
        /// ConsumableProducts = [gold_100, gold_200] and only gold_100 owned, exactly one Consume
        /// call is made.
        /// </summary>
        private void billingController_OnPurchasesLoaded() {
            //consume all consumeable purchases!
            for (int a = 0; a < ConsumableProducts.Count; ++a) {
                GooglePurchaseTemplate gpt = billingController.GetPurchase(ConsumableProducts[a]);
                if (gpt != null) {
                    billingController.Consume(ConsumableProducts[a]);
                }
            }

            // remove_ads is looked up by id no matter which list holds it, so an owned record
            // raises OnAdsRemoved again at every load.
            GooglePurchaseTemplate gptRemoveAds = billingController.GetPurchase("remove_ads");
            if (gptRemoveAds != null && OnAdsRemoved != null) OnAdsRemoved();

            if (OnPurchasesLoaded != null) OnPurchasesLoaded();
        }

        private void billingController_OnProductsLoaded() {
            if (OnProductsLoaded != null) OnProductsLoaded();
        }

        private void billingController_OnProductConsumeFailed(string id) {
        }

        private void billingController_OnProductConsumed(string id) {
        }

        private void billingController_OnProductPurchaseFailed(string id) {
        }

        /// <summary>
        /// Gold ids pass their amount to Gold.Make first and then request consumption. For example,
        /// gold_500 calls Gold.Make(500) and then Consume("gold_500"). remove_ads is not consumed,
        /// and ids not listed here do nothing.
        /// </summary>
        private void billingController_OnProductPurchased(string id) {
            switch (id) {
                case "remove_ads":
                    if (OnAdsRemoved != null) OnAdsRemoved();
                    break;
                case "gold_100":
                    Gold.Make(100);
                    billingController.Consume(id);
                    break;
                case "gold_200":
                    Gold.Make(200);
                    billingController.Consume(id);
                    break;
                case "gold_500":
                    Gold.Make(500);
                    billingController.Consume(id);
                    break;
                case "gold_1000":
                    Gold.Make(1000);
                    billingController.Consume(id);
                    break;
                default:
                    break;
            }
        }

        private void billingController_OnBillingConnectFailed() {
            billingEnabled = false;
        }

        /// <summary>
        /// Set on connection, before product details load; the controller's own flag still blocks
        /// requests until they arrive.
        /// </summary>
        private void billingController_OnBillingConnected() {
            billingEnabled = true;
        }

        public GoogleProductTemplate GetProduct(string id) {
            return billingController.GetProduct(id);
        }

        public void Purchase(string id) {
            if (billingEnabled) billingController.Purchase(id);
        }

        public void Consume(string id) {
            if (billingEnabled) billingController.Consume(id);
        }
    }
}
