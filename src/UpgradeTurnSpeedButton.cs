/*
 * Forwards a button press to the assigned UpgradeScreen's turn-speed purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeTurnSpeedButton : MonoBehaviour {

    public UpgradeScreen upgradeScreen;

    public void Upgrade() {
        upgradeScreen.UpgradeTurnSpeed();
    }
}
