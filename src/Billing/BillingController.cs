/*
 * Wraps AndroidInAppPurchaseManager.instance for the game. Init registers every product id, hooks
 * the manager's static callbacks and starts the store connection with the public key. The
 * connection then goes through two callbacks, setup finished and then product retrieval finished,
 * and each becomes one of this class's own events. isInited only guards the inventory lookups.
 * billingEnabled, set once product details arrive, gates purchase and consume requests, whose
 * outcomes come back through the purchased and consumed callbacks as success or failure events
 * carrying the SKU.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Billing {
    public class BillingController : MonoBehaviour {

#region Delegates
        public delegate void billingConnected();
        public delegate void billingConnectFailed();
        public delegate void productPurchased(string id);
        public delegate void productPurchaseFailed(string id);
        public delegate void productConsumed(string id);
        public delegate void productConsumeFailed(string id);
        public delegate void purchasesLoaded();
        public delegate void inventoryRetrieve();
        public delegate void productsLoaded();
#endregion

#region Events

        public event billingConnected OnBillingConnected;
        public event billingConnectFailed OnBillingConnectFailed;
        public event productPurchased OnProductPurchased;
        public event productPurchaseFailed OnProductPurchaseFailed;
        public event productConsumed OnProductConsumed;
        public event productConsumeFailed OnProductConsumeFailed;
        public event purchasesLoaded OnPurchasesLoaded;
        public event productsLoaded OnProductsLoaded;

#endregion

        /// <summary>
        /// Null until Init runs. Lookups check isInited and requests check billingEnabled before
        /// they touch it.
        /// </summary>
        private AndroidInAppPurchaseManager apm;
        private bool isInited = false;
        /// <summary>
        /// Becomes true only after product details were retrieved successfully, not when the
        /// connection is made, and nothing sets it back to false.
        /// </summary>
        private bool billingEnabled = false;

        public bool BillingEnabled { get { return billingEnabled; } }

        /// <summary>
        /// Returns null before Init; after that the result comes from the manager's inventory.
        /// </summary>
        public GoogleProductTemplate GetProduct(string id) {
            if (isInited) {
                return apm.inventory.GetProductDetails(id);
            } else {
                return null;
            }
        }

        public GooglePurchaseTemplate GetPurchase(string id) {
            if (isInited) {
                return apm.inventory.GetPurchaseDetails(id);
            } else {
                return null;
            }
        }

        /// <summary>
        /// Consumable and non-consumable ids are registered the same way here, so the split only
        /// matters to callers. Handlers are attached before loadStore so that the setup-finished
        /// callback has a handler when it arrives.
        /// </summary>
        public void Init(string publicKey, List<string> consumableProducts, List<string> nonConsumableProducts) {
            apm = AndroidInAppPurchaseManager.instance;
            foreach (var p in consumableProducts) {
                apm.addProduct(p);
            }
            foreach (var p in nonConsumableProducts) {
                apm.addProduct(p);
            }

            AndroidInAppPurchaseManager.ActionProductPurchased += OnAndroidProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnAndroidProductConsumed;

            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnAndroidBillingSetupFinished;
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnAndroidRetrieveProductsFinised;
            apm.loadStore(publicKey);

            isInited = true;
        }

        /// <summary>
        /// On success it asks for product details, whose callback enables billing, and reports the
        /// connection at once. On failure only OnBillingConnectFailed fires.
        /// </summary>
        private void OnAndroidBillingSetupFinished (BillingResult result) {
            if (result.isSuccess) {
                apm.retrieveProducDetails();
                if (OnBillingConnected != null) OnBillingConnected();
            } else {
                if (OnBillingConnectFailed != null) OnBillingConnectFailed();
            }
        }

        /// <summary>
        /// Raises purchases-loaded before products-loaded, so listeners of the first, such as
        /// BillingManager consuming owned items, run while billingEnabled is already true. A failed
        /// retrieval raises nothing and billing stays disabled.
        /// </summary>
        private void OnAndroidRetrieveProductsFinised(BillingResult result) {
            if (result.isSuccess) {
                billingEnabled = true;
                if (OnPurchasesLoaded != null) OnPurchasesLoaded();
                if (OnProductsLoaded != null) OnProductsLoaded();
            }
        }

        /// <summary>
        /// Both outcomes read result.purchase.SKU, so the result must carry a purchase even on
        /// failure.
        /// </summary>
        private void OnAndroidProductConsumed(BillingResult result) {
            if (result.isSuccess) {
                if (OnProductConsumed != null) OnProductConsumed(result.purchase.SKU);
            } else {
                if (OnProductConsumeFailed != null) OnProductConsumeFailed(result.purchase.SKU);
            }
        }

        private void OnAndroidProductPurchased(BillingResult result) {
            if (result.isSuccess) {
                if (OnProductPurchased != null) OnProductPurchased(result.purchase.SKU);
            } else {
                if (OnProductPurchaseFailed != null) OnProductPurchaseFailed(result.purchase.SKU);
            }
        }

        private void OnAndroidPurchasesLoaded(string data) {
            if (OnPurchasesLoaded != null) OnPurchasesLoaded();
        }

        private void OnAndroidProductsLoaded(string data) {
            if (OnProductsLoaded != null) OnProductsLoaded();
        }

        /// <summary>
        /// Ignored until product details have loaded. The outcome arrives later through
        /// OnProductPurchased or OnProductPurchaseFailed.
        /// </summary>
        public void Purchase(string id) {
            if (billingEnabled) apm.purchase(id);
        }

        /// <summary>
        /// Also ignored until product details have loaded; the outcome arrives through
        /// OnProductConsumed or OnProductConsumeFailed.
        /// </summary>
        public void Consume(string id) {
            if (billingEnabled) apm.consume(id);
        }
    }
}
