/*
 * Forwards a button click to UpgradeScreen.UpgradeBrakingSystemReloadTime.
 */
using UnityEngine;

public class UpgradeBrakingSystemReloadTimeButton : MonoBehaviour
{
    public UpgradeScreen upgradeScreen;
    public void Upgrade()
    {
        upgradeScreen.UpgradeBrakingSystemReloadTime();
    }
}
