/*
 * Shows rewarded video ads and pays 100 money for each finished one. It counts ads per day in
 * PlayerPrefs, stored under a day number; once more than 10 are counted for today, the component's
 * GameObject destroys itself.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class WatchRewardAd : MonoBehaviour {

    private int showedTodayAds;

    void Start() {
        // The day is stored as a count of days, so each new day starts a new count.
        if (PlayerPrefs.GetInt("adDay") == (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay))
            showedTodayAds = PlayerPrefs.GetInt("showedTodayAds");
        else
            showedTodayAds = 0;

        // Allows 11 finished ads per day, because the check is strictly greater than 10.
        if (showedTodayAds > 10)
            Destroy(gameObject);
    }

    /// <summary>
    /// Persists the count under today's day number, as OnApplicationQuit and HandleShowResult also
    /// do.
    /// </summary>
    private void OnDestroy() {
        PlayerPrefs.SetInt("adDay", (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay));
        PlayerPrefs.SetInt("showedTodayAds", showedTodayAds);
    }

    private void OnApplicationQuit() {
        PlayerPrefs.SetInt("adDay", (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay));
        PlayerPrefs.SetInt("showedTodayAds", showedTodayAds);
    }

    public void ShowRewardedVideo() {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;


        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result) {
        // Skipped or failed ads pay nothing and leave the count unchanged.
        if (result == ShowResult.Finished) {
            FindObjectOfType<MoneySystem>().money += 100;
            FindObjectOfType<MoneySystem>().SaveMoney();

            showedTodayAds++;
            PlayerPrefs.SetInt("adDay", (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay));
            PlayerPrefs.SetInt("showedTodayAds", showedTodayAds);

            if (showedTodayAds > 10)
                Destroy(gameObject);
        }
    }

}
