using System;
using System.Collections;
using System.Globalization;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ads: interstitials between screens, and rewarded videos that the "watch ad" buttons ask for
/// ("revive" on the revive dialog, "x2coin" on the win dialog). On the home screen it also keeps the
/// lucky box locked behind LockPanel for a day after a box is claimed, counting down in menuTime.
/// </summary>
public class AdmobManager : MonoBehaviour
{
    public GameObject HandTouchBox, LockPanel, menuTime;
    [SerializeField] private Text hoursText;
    [SerializeField] private Text minuteText;
    [SerializeField] private Text secondsText;
    public Player m_player;
    public ReviveController m_revive;

    /// <summary>
    /// Box cooldown in seconds: 60 * 60 * 24 = 86400, one day.
    /// </summary>
    private int TimeToNextOpenBox = 60 * 60 * 24;
    private int thoigianconlai;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardVideo;
    private string rewardName;
    private Coroutine coroutineloading;

    void Start()
    {
        interstitial = new InterstitialAd(GameConfig.InterstitialID_android);
        interstitial.LoadAd(new AdRequest.Builder().Build());
        rewardVideo = RewardBasedVideoAd.Instance;
        rewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardVideo.LoadAd(new AdRequest.Builder().Build(), GameConfig.RewardID_android);
        // Only the home screen has the lucky box; it opens locked while the last box is less
        // than a day old.
        if (LockPanel != null && SecondsSinceLastBox() < TimeToNextOpenBox)
        {
            CheckTimeSpin();
        }
    }

    void OnDestroy()
    {
        // The video ad outlives the scene, so this manager stops listening to it.
        if (rewardVideo != null)
        {
            rewardVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        }
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// For the "watch ad" buttons: shows a rewarded video as soon as one is loaded; the reward
    /// goes to rewardname.
    /// </summary>
    public void ShowRewardVideo(string rewardname)
    {
        rewardName = rewardname;
        StopCoroutineloading();
        coroutineloading = StartCoroutine(loading());
    }

    IEnumerator loading()
    {
        while (!rewardVideo.IsLoaded())
        {
            yield return null;
        }
        rewardVideo.Show();
        rewardVideo.LoadAd(new AdRequest.Builder().Build(), GameConfig.RewardID_android);
    }

    /// <summary>
    /// Drops a video that is still waiting to load, so it does not show after its panel closed.
    /// </summary>
    public void StopCoroutineloading()
    {
        if (coroutineloading != null)
        {
            StopCoroutine(coroutineloading);
            coroutineloading = null;
        }
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // A revive by ad gives back less health than a bought one (Player.ResumeGameAds).
        if (rewardName == "revive")
        {
            m_player.ResumeGameAds();
            m_revive.ResumeGame();
        }
        else if (rewardName == "x2coin")
        {
            m_player.AdsIncreaseCoin();
        }
        rewardName = null;
    }

    /// <summary>
    /// Locks the lucky box and counts down to the next one. Called right after a box is claimed,
    /// the day's wait starts then; called while a wait is running, it goes on with it.
    /// </summary>
    public void CheckTimeSpin()
    {
        if (SecondsSinceLastBox() >= TimeToNextOpenBox)
        {
            PlayerPrefs.SetString("lastopenbox", DateTime.Now.ToString(CultureInfo.InvariantCulture));
        }
        HandTouchBox.SetActive(false);
        LockPanel.GetComponent<Animator>().Play("close", 0, 0f);
        menuTime.SetActive(true);
        thoigianconlai = TimeToNextOpenBox - (int)SecondsSinceLastBox();
        StartCoroutine(TimeToSpinCountDown());
    }

    /// <summary>
    /// Stored as local time text in the invariant culture, the way MapManager stores the bonus
    /// level's; no box yet reads as forever ago.
    /// </summary>
    double SecondsSinceLastBox()
    {
        string last = PlayerPrefs.GetString("lastopenbox");
        // A time saved in a device language's own format before reads as long ago.
        DateTime at;
        DateTime.TryParse(last, CultureInfo.InvariantCulture, DateTimeStyles.None, out at);
        return last == string.Empty ? double.MaxValue : DateTime.Now.Subtract(at).TotalSeconds;
    }

    IEnumerator TimeToSpinCountDown()
    {
        while (thoigianconlai > 0)
        {
            int hours = thoigianconlai / 3600;
            int minute = (thoigianconlai - (3600 * hours)) / 60;
            int seconds = thoigianconlai - (3600 * hours) - (60 * minute);
            hoursText.text = string.Format("{0:D2}", hours);
            minuteText.text = string.Format("{0:D2}", minute);
            secondsText.text = string.Format("{0:D2}", seconds);
            yield return new WaitForSecondsRealtime(1);
            thoigianconlai--;
        }
        // The next box is ready.
        menuTime.SetActive(false);
        LockPanel.GetComponent<Animator>().Play("open", 0, 0f);
        HandTouchBox.SetActive(true);
    }
}
