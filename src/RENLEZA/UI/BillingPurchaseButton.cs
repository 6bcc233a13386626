/*
 * Click handler that starts the purchase held by billingPurchase.
 */
using RENLEZA.UI;
using UnityEngine;
using Billing;

namespace RENLEZA.UI
{
	public class BillingPurchaseButton : RENLEZA.UI.Button
	{
		public BillingPurchase billingPurchase;

		public override void Action ()
		{
			base.Action ();
			billingPurchase.Purchase ();
		}
	}
}
