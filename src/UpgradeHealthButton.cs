/*
 * Forwards a button click to UpgradeScreen.UpgradeHealth.
 */
using UnityEngine;

public class UpgradeHealthButton : MonoBehaviour
{
    public UpgradeScreen upgradeScreen;

    public void Upgrade()
    {
        upgradeScreen.UpgradeHealth();
    }
}
