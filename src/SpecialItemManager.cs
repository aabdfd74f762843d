/*
 * Holds the shop upgrades for four items: magnet, double coin, shield and bomb. Awake fills
 * per-level stat and price tables from XML text assets under Resources. Start reads each item's
 * owned level (0 to 10) from PlayerPrefs and, in the shop scene only, draws the level bars and the
 * next-price buttons. An upgrade click charges the price stored at the item's current level, saves
 * the coin total and the new level, and redraws everything so every button reflects the coins
 * left. The data arrays must be filled before ReloadUiItem runs, which the Awake-then-Start order
 * ensures.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using System.Xml;

public class SpecialItemManager : MonoBehaviour
{

    /// <summary>
    /// When false, Start only loads levels and draws no UI, so the UI references may stay
    /// unassigned.
    /// </summary>
    public bool ShopScene;
    public Text Cointxt;

    [Header("Upgrade Object")]
    public Button MagnetButtonUpgrade;
    public Button DoubleCoinButtonUpgrade;
    public Button ShieldButtonUpgrade;
    public Button BombButtonUpgrade;
    public Text MagnetTextUpgrade;
    public Text DoubleCoinTextUpgrade;
    public Text ShieldTextUpgrade;
    public Text BombTextUpgrade;

    /// <summary>
    /// One bar per owned level; ReloadUiItem touches slots 0 to 9, so each array needs all ten
    /// entries assigned.
    /// </summary>
    public GameObject[] MagnetUpgradeBar = new GameObject[10];
    public GameObject[] CoinUpgradeBar = new GameObject[10];
    public GameObject[] ShieldUpgradeBar = new GameObject[10];
    public GameObject[] BombUpgradeBar = new GameObject[10];

    /// <summary>
    /// Owned level per item, 0 to 10, read from PlayerPrefs in Start; 10 is treated as maxed.
    /// </summary>
    public int MagnetcurrentUpgrade;
    public int DoubleCoinCurrentUpgrade;
    public int ShieldCurrentUpgrade;
    public int BombCurrentUpgrade;


    /// <summary>
    /// Indexed by level: MagnetUpgrade[3].priceUpgrade is the cost of going from level 3 to level
    /// 4. There are eleven slots because the XML may hold eleven rows.
    /// </summary>
    public MagnetData[] MagnetUpgrade = new MagnetData[11];
    public DoubleCoinData[] DoubleCoinUpgrade = new DoubleCoinData[11];
    public ShieldData[] ShieldUpgrade = new ShieldData[11];
    public BombData[] BombUpgrade = new BombData[11];


    /// <summary>
    /// One level's row as parsed from the XML.
    /// </summary>
    public class MagnetData
    {
        public float timeUsing;
        public float range;
        public int priceUpgrade;
    }
    public class DoubleCoinData
    {
        public float timeUsing;
        public int priceUpgrade;
    }
    public class ShieldData
    {
        public float timeUsing;
        public int priceUpgrade;
    }
    public class BombData
    {
        public int damage;
        public int priceUpgrade;
    }

    /// <summary>
    /// All four tables load here so they are filled before Start, and before any ReloadUiItem call,
    /// on this object.
    /// </summary>
    private void Awake()
    {
        LoadMagnetDataFromFile();
        LoadDoubleCoinDataFromFile();
        LoadShieldDataFromFile();
        LoadBombDataFromFile();
    }
    
    /// <summary>
    /// Each child of the root element is one level, stored in document order at MagnetUpgrade[idx].
    /// Inside a level, the child's position picks the field (0 time, 1 range, 2 price), and the
    /// value is always the first attribute. Extra children are ignored, more than eleven levels
    /// throw IndexOutOfRangeException, and a missing asset throws on textasset.text. XML comment
    /// nodes count as children and shift these positions.
    /// </summary>
    void LoadMagnetDataFromFile()
    {
        TextAsset textasset = (TextAsset)Resources.Load("Item/magnet", typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        // Stops the parser from fetching external DTDs or entities while loading the text.
        doc.XmlResolver = null;
        doc.LoadXml(textasset.text);
        XmlNode root = doc.DocumentElement;
        int idx = 0;
        foreach (XmlNode itemData in root)
        {
            MagnetUpgrade[idx] = new MagnetData();
            int fieldIndex = 0;
            foreach (XmlNode item in itemData)
            {

                switch (fieldIndex)
                {
                    case 0:
                        // The invariant culture makes "1.5" parse the same on devices whose locale
                        // uses a comma for decimals. The int.Parse calls use the current culture,
                        // which reads plain digit strings the same way everywhere.
                        MagnetUpgrade[idx].timeUsing = float.Parse(item.Attributes[0].InnerText, CultureInfo.InvariantCulture);
                        break;
                    case 1:
                        MagnetUpgrade[idx].range = float.Parse(item.Attributes[0].InnerText, CultureInfo.InvariantCulture);
                        break;
                    case 2:
                        MagnetUpgrade[idx].priceUpgrade = int.Parse(item.Attributes[0].InnerText);
                        break;

                }
                fieldIndex++;
            }
            idx++;
        }
     
    }

    /// <summary>
    /// Same layout as the magnet file with two fields per level: child 0 is the time and child 1 is
    /// the price.
    /// </summary>
    void LoadDoubleCoinDataFromFile()
    {
        TextAsset textasset = (TextAsset)Resources.Load("Item/doublecoin", typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(textasset.text);
        XmlNode root = doc.DocumentElement;
        int idx = 0;
        foreach (XmlNode itemData in root)
        {
            DoubleCoinUpgrade[idx] = new DoubleCoinData();
            int fieldIndex = 0;
            foreach (XmlNode item in itemData)
            {

                switch (fieldIndex)
                {
                    case 0:
                        DoubleCoinUpgrade[idx].timeUsing = float.Parse(item.Attributes[0].InnerText, CultureInfo.InvariantCulture);
                        break;
                    case 1:
                        DoubleCoinUpgrade[idx].priceUpgrade = int.Parse(item.Attributes[0].InnerText);
                        break;

                }
                fieldIndex++;
            }
            idx++;
        }
       
    }

    /// <summary>
    /// Same two-field layout as the double coin file.
    /// </summary>
    void LoadShieldDataFromFile()
    {
        TextAsset textasset = (TextAsset)Resources.Load("Item/shield", typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(textasset.text);
        XmlNode root = doc.DocumentElement;
        int idx = 0;
        foreach (XmlNode itemData in root)
        {
            ShieldUpgrade[idx] = new ShieldData();
            int fieldIndex = 0;
            foreach (XmlNode item in itemData)
            {

                switch (fieldIndex)
                {
                    case 0:
                        ShieldUpgrade[idx].timeUsing = float.Parse(item.Attributes[0].InnerText, CultureInfo.InvariantCulture);
                        break;
                    case 1:
                        ShieldUpgrade[idx].priceUpgrade = int.Parse(item.Attributes[0].InnerText);
                        break;

                }
                fieldIndex++;
            }
            idx++;
        }
        
    }

    /// <summary>
    /// Same two-field layout, but the first field is an integer damage value parsed with int.Parse.
    /// </summary>
    void LoadBombDataFromFile()
    {
        TextAsset textasset = (TextAsset)Resources.Load("Item/bomb", typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(textasset.text);
        XmlNode root = doc.DocumentElement;
        int idx = 0;
        foreach (XmlNode itemData in root)
        {
            BombUpgrade[idx] = new BombData();
            int fieldIndex = 0;
            foreach (XmlNode item in itemData)
            {

                switch (fieldIndex)
                {
                    case 0:
                        BombUpgrade[idx].damage = int.Parse(item.Attributes[0].InnerText);
                        break;
                    case 1:
                        BombUpgrade[idx].priceUpgrade = int.Parse(item.Attributes[0].InnerText);
                        break;

                }
                fieldIndex++;
            }
            idx++;
        }

    }

    /// <summary>
    /// Missing keys read as 0, so a new player starts every item at level 0.
    /// </summary>
    void LoadStatusItemUpgrade()
    {
        MagnetcurrentUpgrade = PlayerPrefs.GetInt("magnetupgrade");
        DoubleCoinCurrentUpgrade = PlayerPrefs.GetInt("doublecoinupgrade");
        ShieldCurrentUpgrade = PlayerPrefs.GetInt("shieldupgrade");
        BombCurrentUpgrade = PlayerPrefs.GetInt("bombupgrade");
    }

    /// <summary>
    /// Draws the bars first: slot i is shown when i &lt; level, so level 3 lights bars 0 to 2 and
    /// hides 3 to 9. It then sets the price labels: level 10 shows MAX with a disabled button.
    /// Otherwise the label shows the price at index level, and the button is enabled only when
    /// ManagerGame.COIN covers it. With 500 coins and a price of 600, the button is disabled.
    /// </summary>
    public void ReloadUiItem()
    {
       
        for (int i=0; i<10; i++)
        {

            #region Display Upgrade Item
            // The level 0 branch hides the bar, which the i < level test would do anyway.
            if (MagnetcurrentUpgrade == 0)
            {
                MagnetUpgradeBar[i].SetActive(false);
            }
            else
            {
                if(i < MagnetcurrentUpgrade)
                {
                    MagnetUpgradeBar[i].SetActive(true);
                }
                else
                {
                    MagnetUpgradeBar[i].SetActive(false);
                }
               
            }


            if (DoubleCoinCurrentUpgrade == 0)
            {
                CoinUpgradeBar[i].SetActive(false);
            }
            else
            {
                if(i < DoubleCoinCurrentUpgrade)
                {
                    CoinUpgradeBar[i].SetActive(true);
                }
                else
                {
                    CoinUpgradeBar[i].SetActive(false);
                }
            }

            if (ShieldCurrentUpgrade == 0)
            {
                ShieldUpgradeBar[i].SetActive(false);
            }
            else
            {
                if(i < ShieldCurrentUpgrade)
                {
                    ShieldUpgradeBar[i].SetActive(true);
                }
                else
                {
                    ShieldUpgradeBar[i].SetActive(false);
                }
            }

            if (BombCurrentUpgrade == 0)
            {
                BombUpgradeBar[i].SetActive(false);
            }
            else
            {
                if(i < BombCurrentUpgrade)
                {
                    BombUpgradeBar[i].SetActive(true);
                }
                else
                {
                    BombUpgradeBar[i].SetActive(false);
                }
            }

           #endregion
        }

        #region Upgrade Price
        //Magnet
        if (MagnetcurrentUpgrade == 10)
        {
            MagnetTextUpgrade.text = "MAX";
            MagnetButtonUpgrade.interactable = false;
        }
        else
        {
            MagnetTextUpgrade.text = MagnetUpgrade[MagnetcurrentUpgrade].priceUpgrade.ToString();
            // MagnetUpgradeClickEvent deducts this same price without comparing it to COIN, so
            // this interactable state is where affordability is decided.
            if (ManagerGame.COIN >= MagnetUpgrade[MagnetcurrentUpgrade].priceUpgrade)
            {
                MagnetButtonUpgrade.interactable = true;
            }
            else
            {
                MagnetButtonUpgrade.interactable = false;
            }
        }  

        //DoubleCoin
        if (DoubleCoinCurrentUpgrade == 10)
        {
            DoubleCoinTextUpgrade.text = "MAX";
            DoubleCoinButtonUpgrade.interactable = false;
        }
        else
        {
            DoubleCoinTextUpgrade.text = DoubleCoinUpgrade[DoubleCoinCurrentUpgrade].priceUpgrade.ToString();
            if (ManagerGame.COIN >= DoubleCoinUpgrade[DoubleCoinCurrentUpgrade].priceUpgrade)
            {
                DoubleCoinButtonUpgrade.interactable = true;
            }
            else
            {
                DoubleCoinButtonUpgrade.interactable = false;
            }
        }

        //Shield
        if (ShieldCurrentUpgrade == 10)
        {
            ShieldTextUpgrade.text = "MAX";
            ShieldButtonUpgrade.interactable = false;
        }
        else
        {
            ShieldTextUpgrade.text = ShieldUpgrade[ShieldCurrentUpgrade].priceUpgrade.ToString();
            if (ManagerGame.COIN >= ShieldUpgrade[ShieldCurrentUpgrade].priceUpgrade)
            {
                ShieldButtonUpgrade.interactable = true;
            }
            else
            {
                ShieldButtonUpgrade.interactable = false;
            }
        }

        //Bomb
        if (BombCurrentUpgrade == 10)
        {
            BombTextUpgrade.text = "MAX";
            BombButtonUpgrade.interactable = false;
        }
        else
        {
            BombTextUpgrade.text = BombUpgrade[BombCurrentUpgrade].priceUpgrade.ToString();
            if (ManagerGame.COIN >= BombUpgrade[BombCurrentUpgrade].priceUpgrade)
            {
                BombButtonUpgrade.interactable = true;
            }
            else
            {
                BombButtonUpgrade.interactable = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// The price is read at the old level before the increment, so the level being bought is the
    /// one charged. For example, at level 2 with 1000 coins and MagnetUpgrade[2].priceUpgrade of
    /// 300, the result is 700 coins, level 3, three bars lit, and the label showing
    /// MagnetUpgrade[3]'s price.
    /// </summary>
    public void MagnetUpgradeClickEvent()
    {
        SoundManager.Play(Tags.audio_click);
        // Must stay before the increment on the next lines, or the next level's price would be
        // charged.
        ManagerGame.COIN -= MagnetUpgrade[MagnetcurrentUpgrade].priceUpgrade;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, Cointxt);
        MagnetcurrentUpgrade += 1;
        PlayerPrefs.SetInt("magnetupgrade", MagnetcurrentUpgrade);
        // Redraws all four items, so the other buttons re-check their prices against the reduced
        // coin total.
        ReloadUiItem();
        // Logs the new level, not the one just left.
        FireBaseLogEvent.LogEventFloatParameter("UpgradeMagnet", "ToLevel", MagnetcurrentUpgrade);
    }

    /// <summary>
    /// Same order as MagnetUpgradeClickEvent: charge at the old level, save the coins, raise and
    /// save the level, redraw, then log.
    /// </summary>
    public void DoubleCoinUpgradeClickEvent()
    {
        SoundManager.Play(Tags.audio_click);
        ManagerGame.COIN -= DoubleCoinUpgrade[DoubleCoinCurrentUpgrade].priceUpgrade;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, Cointxt);
        DoubleCoinCurrentUpgrade += 1;
        PlayerPrefs.SetInt("doublecoinupgrade", DoubleCoinCurrentUpgrade);
        ReloadUiItem();
        FireBaseLogEvent.LogEventFloatParameter("UpgradeDoubleCoin", "ToLevel", DoubleCoinCurrentUpgrade);
    }

    /// <summary>
    /// Same sequence for the shield; its price is read from ShieldUpgrade at the old level.
    /// </summary>
    public void ShieldUpgradeClickEvent()
    {
        SoundManager.Play(Tags.audio_click);
        ManagerGame.COIN -= ShieldUpgrade[ShieldCurrentUpgrade].priceUpgrade;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, Cointxt);
        ShieldCurrentUpgrade += 1;
        PlayerPrefs.SetInt("shieldupgrade", ShieldCurrentUpgrade);
        ReloadUiItem();
        FireBaseLogEvent.LogEventFloatParameter("UpgradeShield", "ToLevel", ShieldCurrentUpgrade);
    }

    /// <summary>
    /// Same sequence for the bomb, saving the level under the "bombupgrade" key that
    /// LoadStatusItemUpgrade reads back.
    /// </summary>
    public void BombUpgradeClickEvent()
    {
        SoundManager.Play(Tags.audio_click);
        ManagerGame.COIN -= BombUpgrade[BombCurrentUpgrade].priceUpgrade;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, Cointxt);
        BombCurrentUpgrade += 1;
        PlayerPrefs.SetInt("bombupgrade", BombCurrentUpgrade);
        ReloadUiItem();
        FireBaseLogEvent.LogEventFloatParameter("UpgradeBomb", "ToLevel", BombCurrentUpgrade);
    }

    // Use this for initialization
    void Start()
    {
        // Levels load in Start, after every Awake has filled the data tables. The UI is refreshed
        // only when ShopScene is set.
        LoadStatusItemUpgrade();
        if (ShopScene)
        {
            ReloadUiItem();
        }
    }
}
