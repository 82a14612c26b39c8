using UnityEngine;

/// <summary>
/// The player's money and diamonds, read from PlayerPrefs in Awake and written by SaveMoney.
/// </summary>
public class MoneySystem : MonoBehaviour
{
    public int money;
    public int diamonds;

    private void Awake()
    {
        money = PlayerPrefs.GetInt("money", 0);
        diamonds = PlayerPrefs.GetInt("diamonds", 0);
    }

    public void SaveMoney()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("diamonds", diamonds);
    }
}
