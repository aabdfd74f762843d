/*
 * Runs a shop for four upgrades (shield, bomb, double coin and magnet), each bought at most five
 * times, with counts starting at zero in Awake. Each Buy method checks the next price against the
 * saved coin total. On success it raises the count, fills an energy icon, deducts and saves coins,
 * updates the total text and logs an event. If coins fall short, it starts a coin purchase and
 * shows a toast. Afterwards the price labels are recoloured, or set to Max at five.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityAndroid.UtilLib;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Each count runs from 0 to 5 and indexes its price array, so the next purchase costs
    /// array[count].
    /// </summary>
    [HideInInspector]
    public int countShield,totalShield, countBom, totalBom, countDoubleCoin, totalDoubleCoin, countMagnet, totalMagnet;
    public Sprite _energy, _energy_emty;
    public GameObject imgCountShield, imgCountBom, imgCountDoubleCoin, imgCountMagnet;
    private Text priceShield, priceBom, priceDoubleCoin, priceMagnet;
    // 50, 75, 150, 300, 500, 0
    private int[] prices = { 50, 75, 150, 300, 500, 0 };
    /// <summary>
    /// Bomb and shield have their own price ladders, while double coin and magnet share prices; for
    /// example, the third shield costs pricesShieldValue[2] = 300.
    /// </summary>
    private int[] pricesBombValue = { 50, 100, 300, 500, 600, 0 };
    private int[] pricesShieldValue = { 100, 200, 300, 500, 1000, 0 };
    public Text txtTotalCoin;

    private InAppPurchase _iap;
    // Use this for initialization
    void Awake()
    {
        _iap = GameObject.Find("IAP").GetComponent<InAppPurchase>();
        // Each price label is found by position (first child of the first child of the count
        // image's parent), so the hierarchy must keep that order.
        priceShield = imgCountShield.transform.parent.GetChild(0).GetChild(0).GetComponent<Text>();
        priceBom = imgCountBom.transform.parent.GetChild(0).GetChild(0).GetComponent<Text>();
        priceDoubleCoin = imgCountDoubleCoin.transform.parent.GetChild(0).GetChild(0).GetComponent<Text>();
        priceMagnet = imgCountMagnet.transform.parent.GetChild(0).GetChild(0).GetComponent<Text>(); 
        DefineFunctions.SetTextFormat(PlayerPrefs.GetInt(Tags.prefs_total_coin), txtTotalCoin);

        countShield = 0;
        countBom = 0;
        countDoubleCoin = 0;
        countMagnet = 0;

        // At start each label shows the first price, red if the saved total is below it.
        SetColorText(priceShield, pricesShieldValue[0]);
        SetColorText(priceBom, pricesBombValue[0]);
        SetColorText(priceDoubleCoin, prices[0]);
        SetColorText(priceMagnet, prices[0]);
    }

    /// <summary>
    /// Children with an index below count get _energy and the rest get _energy_emty; count 2 over
    /// five children fills the first two.
    /// </summary>
    public void SetCount(GameObject imgCount, int count)
    {
        for (int i = 0; i < imgCount.transform.childCount; i++)
        {
            if (i < count)
                imgCount.transform.GetChild(i).GetComponent<Image>().sprite = _energy;
            else
                imgCount.transform.GetChild(i).GetComponent<Image>().sprite = _energy_emty;
        }
    }



    /// <summary>
    /// Reads the total saved under Tags.prefs_total_coin, with 0 if none is saved; an equal amount
    /// passes.
    /// </summary>
    bool CheckCoin(int coin)
    {
        if (coin <= PlayerPrefs.GetInt(Tags.prefs_total_coin, 0))
            return true;
        return false;
    }

    /// <summary>
    /// Writes the price, red when it exceeds the saved total and white otherwise.
    /// </summary>
    void SetColorText(Text _text, int coin)
    {
        if (coin > PlayerPrefs.GetInt(Tags.prefs_total_coin, 0)) {
            _text.text = coin.ToString();
            _text.color = Color.red;
        }
        else
        {
            _text.text = coin.ToString();
            _text.color = Color.white;
        }
    }

    void SetMaxText(Text _text)
    {
        _text.text = "Max";
        _text.color = Color.red;
    }

    public void BuyShield()
    {
        int price = 0;
        if (countShield < 5)
        {
            // The count < 5 guard keeps the index in 0..4; for example, countShield 2 charges 300.
            price = pricesShieldValue[countShield];
            if (CheckCoin(price))
            {
                SoundManager.Play(Tags.audio_click);
                countShield++;
                SetCount(imgCountShield, countShield);
                // COIN is reduced and then saved, so CheckCoin on the next purchase sees the new
                // total.
                ManagerGame.COIN -= price;
                PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
                DefineFunctions.SetTextFormat(ManagerGame.COIN, txtTotalCoin);
                FireBaseLogEvent.LogEventNoParameter("BuyShield");
            }
            else
            {
                // Coins fall short: a coin purchase starts, a toast shows, and the count stays as
                // it was.
                BuyIAP();
                ToastAndroid.showNotEnoughGold();
            }
        }
        // Runs after success or failure alike, as in the other Buy methods, so the labels follow
        // the new total, and at five this label reads Max instead.
        if (countShield < 5)
            SetAllText();
        if (countShield == 5)
            SetMaxText(priceShield);
    }

    public void BuyBom()
    {
        int price = 0;
        if (countBom < 5)
        {
            price = pricesBombValue[countBom];
            if (CheckCoin(price))
            {
                SoundManager.Play(Tags.audio_click);
                countBom++;
                SetCount(imgCountBom, countBom);
                ManagerGame.COIN -= price;
                PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
                DefineFunctions.SetTextFormat(ManagerGame.COIN, txtTotalCoin);
                FireBaseLogEvent.LogEventNoParameter("BuyBomb");
            }
            else
            {
                BuyIAP();
                ToastAndroid.showNotEnoughGold();
            }
        }
        if (countBom < 5)
            SetAllText();
        if (countBom == 5)
            SetMaxText(priceBom);
    }

    public void BuyDoubleCoin()
    {
        int price = 0;
        if (countDoubleCoin < 5)
        {
            price = prices[countDoubleCoin];
            if (CheckCoin(price))
            {
                SoundManager.Play(Tags.audio_click);
                countDoubleCoin++;
                SetCount(imgCountDoubleCoin, countDoubleCoin);
                ManagerGame.COIN -= price;
                PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
                DefineFunctions.SetTextFormat(ManagerGame.COIN, txtTotalCoin);
                FireBaseLogEvent.LogEventNoParameter("BuyDoubleCoin");
            }
            else
            {
                BuyIAP();
                ToastAndroid.showNotEnoughGold();
            }
        }
        if (countDoubleCoin < 5)
            SetAllText();
        if (countDoubleCoin == 5)
            SetMaxText(priceDoubleCoin);
    }

    public void BuyMagnet()
    {
        int price = 0;
        if (countMagnet < 5)
        {
            price = prices[countMagnet];
            if (CheckCoin(price))
            {
                SoundManager.Play(Tags.audio_click);
                countMagnet++;
                SetCount(imgCountMagnet, countMagnet);
                ManagerGame.COIN -= price;
                PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
                DefineFunctions.SetTextFormat(ManagerGame.COIN, txtTotalCoin);
                FireBaseLogEvent.LogEventNoParameter("BuyMagnet");
            }
            else
            {
                BuyIAP();
                ToastAndroid.showNotEnoughGold();
            }
        }
        if (countMagnet < 5)
            SetAllText();
        if (countMagnet == 5)
            SetMaxText(priceMagnet);
    }

    /// <summary>
    /// Only labels whose count is below five are recoloured, so maxed labels keep their Max text.
    /// </summary>
    void SetAllText()
    {
        if (countShield < 5)
            SetColorText(priceShield, pricesShieldValue[countShield]);
        if (countBom < 5)
            SetColorText(priceBom, pricesBombValue[countBom]);
        if (countDoubleCoin < 5)
            SetColorText(priceDoubleCoin, prices[countDoubleCoin]);
        if (countMagnet < 5)
            SetColorText(priceMagnet, prices[countMagnet]);
    }

    /// <summary>
    /// Shows ManagerGame.COIN in the total text and recolours the labels against the saved total.
    /// </summary>
    public void ReloadUiItem()
    {
        DefineFunctions.SetTextFormat(ManagerGame.COIN, txtTotalCoin);
        SetAllText();
    }

    /// <summary>
    /// Random.Range(0, 2) on ints returns 0 or 1, so 1000 and 2000 coins are requested with equal
    /// odds.
    /// </summary>
    private void BuyIAP()
    {
        if (Random.Range(0, 2) == 0)
            _iap.BuyCoin(1000);
        else _iap.BuyCoin(2000);
        
    }
}
