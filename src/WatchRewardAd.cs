using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class WatchRewardAd : MonoBehaviour {

    private int showedTodayAds;

    void Start() {
        // Only the day of the month is stored. The same day number in a later month therefore
        // keeps the old count.
        if (PlayerPrefs.GetInt("adDay") == DateTime.Today.Day)
            showedTodayAds = PlayerPrefs.GetInt("showedTodayAds");
        else
            showedTodayAds = 0;

        // The count starts at 0, so the button is removed after the eleventh finished ad of the
        // day.
        if (showedTodayAds > 10)
            Destroy(gameObject);
    }

    private void OnDestroy() {
        PlayerPrefs.SetInt("adDay", DateTime.Today.Day);
        PlayerPrefs.SetInt("showedTodayAds", showedTodayAds);
    }

    private void OnApplicationQuit() {
        PlayerPrefs.SetInt("adDay", DateTime.Today.Day);
        PlayerPrefs.SetInt("showedTodayAds", showedTodayAds);
    }

    public void ShowRewardedVideo() {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;


        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result) {
        // Only a fully watched ad pays 100 coins and counts toward the daily cap.
        if (result == ShowResult.Finished) {
            FindObjectOfType<MoneySystem>().money += 100;
            FindObjectOfType<MoneySystem>().SaveMoney();

            showedTodayAds++;
            PlayerPrefs.SetInt("adDay", DateTime.Today.Day);
            PlayerPrefs.SetInt("showedTodayAds", showedTodayAds);

            if (showedTodayAds > 10)
                Destroy(gameObject);
        }
    }

}
