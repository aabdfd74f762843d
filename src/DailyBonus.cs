using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a 15-day calendar. DaysCount is the zero-based index of the next day to claim and is kept
/// in PlayerPrefs with the date of the last claim.
/// </summary>
public class DailyBonus : MonoBehaviour
{
    public GameObject dailyBonusView;

    //Là 1 list những item daily bonus
    public List<GiftItem> Items;

    private int currentDay;
    private DateTime LastGiftDateTime;
    private static string LASTGIFTDATETIME = "LastGiftDateTime";

    private bool CanUserGetGift;
    private static string DAYSCOURT = "DaysCount";
    private int DaysCount;
    private int MaxDayCount = 15;

    public Action<int> OnUserWantGift;

    [SerializeField]
    private bool UseOnlineTime;

    //hiện giao diện thiếu internet
    public GameObject NoInternetMessage;

    // gift
    private int ReWard;

    //Hiệu ứng sau khi nhận được quà
    public GameObject GetCoinEffect;
    public GameObject GetGiftEffect;

    public Button btnCollect;
    private int locationDayGift;

    public GameObject touchCollect;

    //Link
    public AdmobManager _admob;
    public Text txtTotalDailyCoin;
    public Text txtTotalHomeCoin;

    //Link tới máy chủ thời gian.
    private string OnlineTimeUrl = "http://www.timeapi.org/utc/now";
    /// <summary>
    /// One amount per day, indexed the same as Items. SetInfo reads golds[i] for each item, so
    /// Items.Count must not exceed 15.
    /// </summary>
    private int[] golds = {200,300,400,500,800,800,800,1000,1000,1000,1500,1500,2000,2500,3000};
    // Mình sẽ tạo mảng golds để gán giá trị cho các ngày nhận thưởng

    // Use this for initialization
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1.5f);
        // On screens of aspect 0.5 or narrower, such as 9:18, the panel is shrunk to 85%.
        if(Camera.main.aspect <= 0.5f)
        {
            dailyBonusView.transform.GetChild(0).localScale = new Vector3(0.85f, 0.85f, 1f);
        }
        // This callback becomes OnUserWantGift and is called with DaysCount before DaysCount is
        // incremented.
        GetInfoDailyGift(delegate(int days)
        {
            days += 1;
        });
    }

    //Show View
    public void ShowDailyBonusView()
    {
        dailyBonusView.SetActive(true);
    }

    //Close View
    public void CloseView()
    {
        dailyBonusView.SetActive(false);
    }
   
    /// <summary>
    /// Only the date is stored as text, in the invariant culture so that a change of the device's
    /// language still reads it. The time of day is dropped, which matches the date-only check in
    /// GetInfoDailyGift.
    /// </summary>
    private void Save()
    {
        //Lưu dữ liệu là ngày .
		PlayerPrefs.SetInt(DAYSCOURT, DaysCount);
        //Lưu thời gian
        PlayerPrefs.SetString(LASTGIFTDATETIME, this.LastGiftDateTime.ToString("D", CultureInfo.InvariantCulture));
    }

    private void Load()
    {
        // A missing key gives 0. With no saved date, LastGiftDateTime stays DateTime.MinValue, so
        // the first check always allows a gift.
        DaysCount = PlayerPrefs.GetInt(DAYSCOURT);
        if (PlayerPrefs.HasKey(LASTGIFTDATETIME))
        {
            // A date saved in a device language's own format before reads as no claim yet.
            DateTime.TryParse(PlayerPrefs.GetString(LASTGIFTDATETIME), CultureInfo.InvariantCulture, DateTimeStyles.None, out this.LastGiftDateTime);
        }
        DefineFunctions.SetTextFormat(PlayerPrefs.GetInt(Tags.prefs_total_coin), txtTotalDailyCoin);
    }

    /// <summary>
    /// Item states are 0 = not yet, 1 = claimable now and 2 = collected. With bClose, firstStart is
    /// true for the current day's item, and for every item once DaysCount reaches 15.
    /// </summary>
    private void SetInfo(bool bClose)
    {    
        for (int i = 0; i < Items.Count; i++)
        {
            //thiết lập trạng thái nhận quà của từng item
            short state = 0;
            if (this.DaysCount == i && this.CanUserGetGift)
            {
                state = 1;
                locationDayGift = i;
            }
            else if (this.DaysCount > i)
                state = 2;

            //lay diem so trong từng item idaily bonus.
            int goldScore = golds[i];
            
            if (bClose)
            {
                if (this.DaysCount == i || this.DaysCount == this.MaxDayCount)
                    Items[i].SetInfo(this, goldScore, state, (i + 1), true);
                else
                    Items[i].SetInfo(this, goldScore, state, (i + 1), false);
            }
            else
            {
                //Hiển thị dayCourt tương ứng ngày hiện tại của người sử dụng
                if (this.DaysCount == i)
                {
                    Items[i].SetInfo(this, goldScore, state, (i + 1), false);

                    // Puts the coin effect on the item just collected, the one before the new
                    // current day; on day 1 none was.
                    if (i > 0)
                    {
                        GetCoinEffect.transform.position = Items[i-1].gameObject.transform.position;
                        GetCoinEffect.SetActive(true);
                    }
                }
                else
                {
                    Items[i].SetInfo(this,goldScore,state,(i+1),false);
                }
            }
        }
    }

    //Xử lý thời gian thực Quan Trọng
    public void GetInfoDailyGift(Action<int> callback)
    {
        // Load first, so the decision below uses the saved day and date.
        this.Load();

        if (callback != null)
            OnUserWantGift = callback;

        //Lấy thời gian hiện tại trên máy thiết bị
        DateTime currentTime = DateTime.Now;

        //Nếu sử dụng thời gian trên máy chủ thì sẽ request gọi tới link UEL tra lại giá trị thời gian
        if (this.UseOnlineTime)
        {
            // The loop spins until the request finishes, and no frame advances meanwhile. On an
            // error or empty text, the device time is kept.
            WWW www = new WWW(OnlineTimeUrl);

            while (!www.isDone)
{}
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
                DateTime.TryParse(www.text, out currentTime);
                // When TryParse fails, currentTime is MinValue, so the gift is refused and the
                // offline panel is shown.
                if (currentTime == DateTime.MinValue)
                {
                    this.ShowNoInternetPanel();
                    this.CanUserGetGift = false;
                    this.SetInfo(true);
                    return;
                }
                else
                {
                    this.HideNoInternetPanel();
                }
            }
        }

        //Kiểm tra dòng sau sẽ kiểm tra trường hợp cho việc nhận daily bonut với việc kiểm tra ngày tháng năm hiện tại với ngày tháng năm trước đó
        if (currentTime.AddDays(-1).Date >= LastGiftDateTime.Date)
        {
            //Already Start
            CanUserGetGift = true;
        }
        else if ((currentTime.AddDays(-1).Day < LastGiftDateTime.Day) &&
            (currentTime.AddDays(-1).Month  == LastGiftDateTime.Month) &&
            (currentTime.AddDays(-1).Year  == LastGiftDateTime.Year))
        {
            //Already Collected
            CanUserGetGift = false;
        }
        else
        {
            //First Start
            CanUserGetGift = false;
        }
        
        SetInfo(true);
    }

    private void ShowNoInternetPanel()
    {
        if (NoInternetMessage != null)
        {
            NoInternetMessage.SetActive(true);
        }
    }

    private void HideNoInternetPanel()
    {
        if (NoInternetMessage != null)
        {
            NoInternetMessage.SetActive(false);
        }
    }

    /// <summary>
    /// Called by the claimable item. The effect and the collect button come on after 0.5 s.
    /// </summary>
    internal void SetReward(int reward)
    {
        ShowDailyBonusView();
        ReWard = reward;
        GetGiftEffect.transform.localPosition = Items[locationDayGift].transform.localPosition;

        Invoke("ActiveGetgiftEffect", 0.5f);
    }

    void ActiveGetgiftEffect()
    {
        GetGiftEffect.SetActive(true);
        btnCollect.interactable = true;
        touchCollect.SetActive(true);
    }

    internal void InactiveEffect()
    {
        GetGiftEffect.SetActive(false);
        btnCollect.interactable = false;
        touchCollect.SetActive(false);
    }

    public void GetGift()
    {
        SoundManager.Play(Tags.audio_click);
        if (CanUserGetGift)
        {

            //Lấy số tiền và cộng phần thưởng nhận được để hiển thị trên User Interface
            int TotalCoin = PlayerPrefs.GetInt(Tags.prefs_total_coin);
            TotalCoin += ReWard;
            ManagerGame.COIN = TotalCoin;
            PlayerPrefs.SetInt(Tags.prefs_total_coin, TotalCoin);

            // Logs only when the day claimed is day 1, 5, 8, 10 or 15.
            for (int i = 0; i < golds.Length; i++)
            {
                if (i==0 || i==4 || i==7 || i==9 || i==14)
                {
                    if (DaysCount == i)
                    {
                        FireBaseLogEvent.LogEventFloatParameter("ClaimDailyReward", "day" ,i+1);
                    }                          
                }
            }

            DefineFunctions.SetTextFormat(TotalCoin, this.txtTotalDailyCoin);
            DefineFunctions.SetTextFormat(TotalCoin, this.txtTotalHomeCoin);

            if (OnUserWantGift != null)
            {
                OnUserWantGift(DaysCount);
            }
            //Tăng số ngày đã nhận quà
            DaysCount += 1;
            //lưu lại thời gian
            LastGiftDateTime = DateTime.Now;
            CanUserGetGift = false;
            
            _admob.ShowInterstitial();
        }

        // Saves even when no gift was claimed.
        Save();

        // Redraws with the new DaysCount. The item just collected now shows as collected and the
        // coin effect plays.
        SetInfo(false);
    }
}
