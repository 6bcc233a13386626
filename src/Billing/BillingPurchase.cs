/*
 * Component for one purchasable product id. It fetches that product's details from BillingManager
 * when enabled and again whenever products load, publishes price changes through OnPriceChanged,
 * and forwards Purchase calls to the manager.
 */
using UnityEngine;

namespace Billing {
    public class BillingPurchase : MonoBehaviour {
        public string productId;
        private GoogleProductTemplate product;
        private string _price = string.Empty;

        public delegate void priceChanged(string price);
        public event priceChanged OnPriceChanged;

        /// <summary>
        /// The setter raises OnPriceChanged on every assignment, even for an unchanged value;
        /// CheckProduct compares first so it only assigns on a real change.
        /// </summary>
        public string price {
            get {
                return _price;
            }
            set {
                _price = value;
                if (OnPriceChanged != null) OnPriceChanged(value);
            }
        }

        void Awake() {
            BillingManager.Instance.OnProductsLoaded += BillingManager_OnProductsLoaded;
        }

        void BillingManager_OnProductsLoaded() {
            CheckProduct();
        }

        void OnEnable() {
            CheckProduct();
        }

        /// <summary>
        /// Until billing is initialised GetProduct returns null, and the price keeps its previous
        /// value, which starts out empty.
        /// </summary>
        void CheckProduct() {
            product = BillingManager.Instance.GetProduct(productId);
            if ((product != null) && (price != product.price)) price = product.price;
        }

        public void Purchase() {
            BillingManager.Instance.Purchase(productId);
        }
    }
}
