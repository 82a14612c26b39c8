/*
 * Forwards a button click to UpgradeScreen.UpgradeBrakingSystemPower.
 */
using UnityEngine;

public class UpgradeBrakingSystemButton : MonoBehaviour
{
    public UpgradeScreen upgradeScreen;
    public void Upgrade()
    {
        upgradeScreen.UpgradeBrakingSystemPower();
    }
}
