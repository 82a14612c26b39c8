using UnityEngine;
using Billing;

/// <summary>
/// Buys the removal of ads. Once paid, "noAds" is set and NoAdsButton removes itself.
/// </summary>
public class AdController : MonoBehaviour
{
    public void BuyNoAds()
    {
        BillingService.Purchase("noAds", paid =>
        {
            if (paid)
            {
                PlayerPrefs.SetInt("noAds", 1);
            }
        });
    }
}
