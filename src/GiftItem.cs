/*
 * Shows one day's tile in the daily bonus list. DailyBonus.SetInfo passes it the controller, gold
 * amount, status and day number. Status 0 means not claimable yet, 1 claimable today, and 2
 * already claimed; any other value only updates the texts. A claimable tile hands its gold to
 * DailyBonus.SetReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftItem : MonoBehaviour
{
    private DailyBonus controller;
    public GameObject AlreadyCollectedItem;
    public GameObject DailyWindow;
    public Text titleDay;
    public Text reward;
    private int gold;

    private bool bFirstStart;

    public void Closewindow()
    {
        DailyWindow.SetActive(false);
    }
    /// <summary>
    /// The controller is stored before the status branch, because every state method calls back
    /// into it.
    /// </summary>
    public void SetInfo(DailyBonus controller, int goldInfo=0, int status=0, int day=0,bool firstStart = false)
    {
        this.controller = controller;
        this.gold = goldInfo;
        titleDay.text = "DAY " + day;
        reward.text= this.gold.ToString();

        bFirstStart = firstStart;

        if (status == 0)
        {
            CannotGetGiftYet();
        }
        else if (status == 1)
        {
            CanGetGift();
        }
        else if (status == 2)
        {
            AlreadyCollected();
        }

    }

    /// <summary>
    /// Tiles are set up in order, so a later status 0 tile calls InactiveEffect after the claimable
    /// tile's SetReward; this does not cancel it, because SetReward turns the button back on after
    /// 0.5 seconds.
    /// </summary>
    private void CannotGetGiftYet()
    {
        controller.InactiveEffect();
        if (bFirstStart == true)
            DailyWindow.gameObject.SetActive(false);
    }

    private void CanGetGift()
    {
        //ngày hiện tại để thu nhận phần thưởng.
        this.controller.SetReward(gold);
    }

    private void AlreadyCollected()
    {
        if (bFirstStart == true)
            DailyWindow.gameObject.SetActive(false);

        AlreadyCollectedItem.SetActive(true);
        controller.InactiveEffect();
    }

    private void ActiveEffect()
    {

    }
}
