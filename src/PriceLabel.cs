/*
 * Keeps the UILabel on this GameObject showing billingPurchase's price: it copies the price when
 * enabled and again whenever OnPriceChanged reports a new one.
 */
using Billing;
using UnityEngine;


public class PriceLabel : MonoBehaviour
{
    public BillingPurchase billingPurchase;

    private UILabel label;

    void Awake()
    {
        label = GetComponent<UILabel>();
        billingPurchase.OnPriceChanged += billingPurchase_OnPriceChanged;
    }

    void billingPurchase_OnPriceChanged(string price)
    {
        label.text = price;
    }

    void OnEnable()
    {
        label.text = billingPurchase.price;
    }

}
