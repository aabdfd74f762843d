/*
 * Loads each ship's upgrade table from XML resources into shared static state at startup. In the
 * shop scene, it also runs the ship carousel and the upgrade, colour, purchase and trial UI. Awake
 * fills AllShipDataUpgrade first, then LoadShipDataPref picks each ship's saved level and copies
 * that row's stats into the static CollectionShip. UI handlers change SelectedShip, then call
 * ReLoadSelectedShip to redraw the bars, price and button, and then SetSelectedShip to show the
 * lock, trial or selected state. Upgrades and purchases debit ManagerGame.COIN and write coins,
 * levels, unlocks, colours and the selection straight to PlayerPrefs, while a coin purchase passes
 * through a native confirmation dialog whose Java callback reaches buyShip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;
using System.Xml;
using DG.Tweening;
using UnityEngine.UI;
using UnityAndroid.UtilLib;

public class ShipManager : MonoBehaviour
{
	/// <summary>
	/// Per-ship colour setup from the Inspector. listColor and ColorPos are read with the same
	/// colour index, so entry n of ColorPos is where the tick sits when sprite n is shown.
	/// lockcolor replaces the sprite while the ship is shown locked.
	/// </summary>
	[System.Serializable]
	public class ColorsShip
	{
		public Sprite lockcolor;
		public List<Sprite> listColor = new List<Sprite> ();
		public List<RectTransform> ColorPos =  new List<RectTransform>();
	}

	/// <summary>
	/// Live stats of one ship at its saved upgrade level. They are copied from that level's
	/// ShipUpgradeData row by LoadShipDataPref, and again by UpgradeClickEvent after each upgrade.
	/// </summary>
	public class ShipData
	{
		public bool Unlock;

		//  Upgrade Weapon
		public int BasePower;
		public float Speed;
		public float Armor;
		public int CurrentUpgrade;
		public int maxUpgradeWeapon;

	}

    /// <summary>
    /// One upgrade level read from the XML file. Each bar count sets how many of the five bar slots
    /// ReLoadSelectedShip lights: values of 5 or more light all five, and 0 lights none.
    /// </summary>
    public class ShipUpgradeData
    {
        //  Upgrade Weapon
        public int BasePower;
        public float Speed;
        public float Armor;
        public int MaxUpGrade;
        public int PriceUpgrade;
		public int Powerbar;
		public int SpeedBar;
		public int ArmorBar;
		public int MaxupgradeBar;
    }

    /// <summary>
    /// Whole upgrade table of one ship. allUpgrade is indexed by upgrade level, so CurrentUpgrade
    /// is a position in this list. MaxUpGrade comes from the file root, and level MaxUpGrade - 1 is
    /// treated as the top.
    /// </summary>
    public class ShipUpgrade
    {
        public int PriceUnlock;
        public int Star;
        public int MaxUpGrade;
		public float PriceIAP;
        public List<ShipUpgradeData> allUpgrade = new List<ShipUpgradeData>();
    }

	/// <summary>
	/// shop turns on the shop setup in Awake and the Escape handling in Update.
	/// </summary>
	public bool home,shop,levelplaying;
	public GameObject loadingobject;
	public GameObject SpecialitemManager, Carries, UpgradeShip, Ship, ITEM, COIN;
	public UnityEngine.UI.Text Shoptext, Itemtext, Cointext;
    public GameObject[] maxUpgradeBar = new GameObject[5];
    /// <summary>
    /// Only ShipStar carries the initializer; the other three arrays come from the Inspector. Each
    /// needs at least five entries, since ReLoadSelectedShip and LoadEmtyShip index slots 0 to 4.
    /// </summary>
    public GameObject[] powerBar, speedBar, armorBar , ShipStar = new GameObject[5];
    public Text priceUpgradetext;
    public Button UpgradeButton;
    public Text TotalCointxt;

	public Tutorial _tutorial;
	[SerializeField] private GameObject Tick;
	[SerializeField] private GameObject seletedText;
	[SerializeField] private GameObject lockShip;
    /// <summary>
    /// Four carousel slots against three entries in the ship data arrays. The last slot has no data
    /// and is shown by LoadEmtyShip, and ChangeSeletedShip never leaves SelectedShip on it. Entries
    /// of gameObjectColorShip may be null for ships without colour choices.
    /// </summary>
    [SerializeField] private GameObject[] ShipImage = new GameObject[4];
	[SerializeField] private ColorsShip[] ListColorShip = new ColorsShip[4];
	[SerializeField] private GameObject[] gameObjectColorShip = new GameObject[4];
	[SerializeField] private GameObject trialGameobject;
    [SerializeField] private GameObject expireTrial;
    [SerializeField] private GameObject newWarning;

    [SerializeField] private GameObject MenuBuyShip;
	[SerializeField] private GameObject buttonBuyShipCoin;
    [SerializeField] private GameObject buttonTrial;
    [SerializeField] private GameObject TimeCountDownTrial;
	[SerializeField] private GameObject txtTrial;

	/// <summary>
	/// Seconds left in the countdown run by TimeToTrialCountDown, lowered by one per real second.
	/// </summary>
	private int thoigianconlai;
	[SerializeField] private Text hoursText;
    [SerializeField] private Text minuteText;
    [SerializeField] private Text secondsText;
    [SerializeField] private Text totaltrialtxt;

    [SerializeField] private Text dialogBuyTxt;
    [SerializeField] private Text priceIAPtxt;

    /// <summary>
    /// Java proxy handed to the native confirmation dialog. It is created at the end of Awake in
    /// every scene, so BuyShipUsingGold can use it.
    /// </summary>
    private AndroidPluginCallback2 pluginCallback;
    /// <summary>
    /// True while the carousel shows the data-less last slot. ShopClickEvent then skips
    /// ReLoadSelectedShip, and SetSelectedShip clears the flag.
    /// </summary>
    private bool emptyShip;

    /// <summary>
    /// Static, so other scripts and later scenes can read the loaded stats without a reference to
    /// this component. Awake rebuilds all three entries each time a ShipManager wakes.
    /// </summary>
    public static ShipData[] CollectionShip = new ShipData[3];
	/// <summary>
	/// Index of the ship shown in the shop. The redraw methods also save it to PlayerPrefs as the
	/// selection.
	/// </summary>
	public static int SelectedShip;
	public static int StatusUpdate ;
    /// <summary>
    /// Ship whose trial was most recently started or shown as running.
    /// </summary>
    public static int ShipTrial;
	/// <summary>
	/// Last owned ship shown by SetSelectedShip.
	/// </summary>
	public static int lastSelected;

    public ShipUpgrade[] AllShipDataUpgrade = new ShipUpgrade[3];

    private int TimeToNextOpenTrial = 86400;
    /// <summary>
    /// Trials allowed per ship. With a stored total of 1, SetSelectedShip shows 2 remaining; at 3
    /// it shows the ship as expired.
    /// </summary>
    private int maxTrial = 3;
    /// <summary>
    /// Ship whose new badge shows until it has been viewed once; PlayerPrefs key warningnewship
    /// stores this index once seen.
    /// </summary>
    private int new_ship_index = 1;

    /// <summary>
    /// Shows a ship as locked. The lock sprite replaces the colour sprite, and the tick, the trial
    /// markers and the first two children of its colour panel are hidden, so no colour can be
    /// picked.
    /// </summary>
    void SetLockShipSprite(int currentship)
    {
        trialGameobject.SetActive(false);
        expireTrial.SetActive(false);
        Tick.SetActive(false);
        ShipImage[currentship].GetComponent<Image>().sprite = ListColorShip[currentship].lockcolor;
		gameObjectColorShip[currentship].transform.GetChild(0).gameObject.SetActive(false);
		gameObjectColorShip[currentship].transform.GetChild(1).gameObject.SetActive(false);
    }



    /// <summary>
    /// Shows the ship in its saved colour; a missing key gives colour 0. Used both for owned ships
    /// and for ships in a running trial.
    /// </summary>
    void SetUnlockShipSprite(int currentship)
    {
		Tick.SetActive(true);
	    ShipImage[currentship].GetComponent<Image>().sprite = ListColorShip[currentship].listColor[PlayerPrefs.GetInt(Tags.prefs_color_ship+currentship.ToString())];
		gameObjectColorShip[currentship].transform.GetChild(0).gameObject.SetActive(true);
		gameObjectColorShip[currentship].transform.GetChild(1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Loading order matters: each ship's XML table must be in AllShipDataUpgrade before
    /// LoadShipDataPref indexes it by the saved level. Everything in the shop block runs only in
    /// the shop scene.
    /// </summary>
    void Awake()
    {
        // tao data save khi open game, them gia tri them vao data file save

        for (int i = 0; i < 3; i++)
        {
            CollectionShip[i] = new ShipData();
        }
        LoadShipDataFromFile(0);
        LoadShipDataFromFile(1);
        LoadShipDataFromFile(2);
        LoadShipDataPref();
        if (shop)
        {
            // timeScale is global, so it is reset here in case a previous scene left the game
            // paused or slowed. The fixed step goes back to 0.02 s with it.
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            dialogBuyTxt.text = ToastAndroid.getStringValue("s_pick_op_to_buy");
            expireTrial.GetComponent<Text>().text = ToastAndroid.getStringValue("s_expired");
            CheckTimeTrial();
            // The saved selection decides which carousel slot starts visible; an absent key gives
            // ship 0.
            SelectedShip = PlayerPrefs.GetInt(Tags.prefs_selected_ship);
            ActiveShip(SelectedShip);

            ManagerGame.COIN = PlayerPrefs.GetInt(Tags.prefs_total_coin);
            // ReLoadSelectedShip must run before SetSelectedShip and the tutorial choice below,
            // since both read UpgradeButton.interactable, which it sets.
            ReLoadSelectedShip(SelectedShip);
            SetSelectedShip(SelectedShip);
            if (UpgradeButton.interactable)
            {
                _tutorial.PlayTutUpgradeShip();
            }
            else
            {
                _tutorial.PlayTutClickItem();
            }
            // SetSelectedShip writes new_ship_index under the same key when that ship is viewed,
            // which keeps the badge hidden from then on.
            if(PlayerPrefs.GetInt("warningnewship")!=new_ship_index)
            {
                newWarning.SetActive(true);
            }
        }
        pluginCallback = new AndroidPluginCallback2(this);
    }

    void ActiveShip(int currentship)
    {
        ShipImage[currentship].SetActive(true);
        if (gameObjectColorShip[currentship] != null)
        {
            gameObjectColorShip[currentship].SetActive(true);
        }
        SetColorShip(currentship, PlayerPrefs.GetInt(Tags.prefs_color_ship+currentship.ToString()));
    }

    void LoadShipDataFromFile(int currentship)
    {
        // Ship n's table comes from the text asset Ship/ship{n} under Resources. A missing asset
        // leaves textAsset null, and reading its text on the next line throws.
        TextAsset textAsset = (TextAsset)Resources.Load("Ship/ship" + currentship.ToString(), typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(textAsset.text);
        AllShipDataUpgrade[currentship] = new ShipUpgrade();

        XmlNode parentNode = doc.DocumentElement;
        // Root attributes are read by position, not by name: 0 is the unlock price, 1 the star
        // count, 2 the max upgrade and 3 the IAP price. Reordering them in the file changes their
        // meaning.
        AllShipDataUpgrade[currentship].PriceUnlock = int.Parse(parentNode.Attributes[0].InnerText);
        AllShipDataUpgrade[currentship].Star = int.Parse(parentNode.Attributes[1].InnerText);
        AllShipDataUpgrade[currentship].MaxUpGrade = int.Parse(parentNode.Attributes[2].InnerText);
		// Decimals are read with a dot whatever the device's culture, as the files are written.
		AllShipDataUpgrade[currentship].PriceIAP = float.Parse(parentNode.Attributes[3].InnerText, CultureInfo.InvariantCulture);
        // lay node(level) --- nay -- grand child
        foreach (XmlNode node in parentNode)
        {
            // Each child of the root, in document order, becomes one upgrade level, so the list
            // index equals the level number stored in PlayerPrefs.
            ShipUpgradeData upgradeData = new ShipUpgradeData();
            // lay node child
            int childIndex = 0;
            foreach (XmlNode child in node)
            {
				// Fields are matched by position as well. The first nine children map in turn to
				// BasePower, Speed, Armor, MaxUpGrade, PriceUpgrade and the four bar counts, each
				// read from its first attribute. Further children are ignored, and missing ones
				// leave the field at 0.
				switch (childIndex)
				{
				case 0:
					upgradeData.BasePower = int.Parse(child.Attributes[0].InnerText);
					break;

				case 1:
					upgradeData.Speed = float.Parse(child.Attributes[0].InnerText, CultureInfo.InvariantCulture);
					break;

				case 2:
					upgradeData.Armor = float.Parse(child.Attributes[0].InnerText, CultureInfo.InvariantCulture);
					break;

				case 3:
					upgradeData.MaxUpGrade = int.Parse(child.Attributes[0].InnerText);
					break;

                case 4:
                    upgradeData.PriceUpgrade = int.Parse(child.Attributes[0].InnerText);
                    break;

				case 5:
					upgradeData.Powerbar = int.Parse(child.Attributes[0].InnerText);
					break;

				case 6:
					upgradeData.SpeedBar = int.Parse(child.Attributes[0].InnerText);
					break;

				case 7:
					upgradeData.ArmorBar = int.Parse(child.Attributes[0].InnerText);
					break;

				case 8:
					upgradeData.MaxupgradeBar = int.Parse(child.Attributes[0].InnerText);
					break;
				}
                childIndex++;
            }
            AllShipDataUpgrade[currentship].allUpgrade.Add(upgradeData);
        }
    }

    /// <summary>
    /// Reads unlock flags and levels from PlayerPrefs into CollectionShip. A stored level of 0,
    /// which is also what an absent key gives, is replaced by 4 for ships 1 and 2. Those ships
    /// therefore start at level 4 and their tables need at least five rows, while ship 0 keeps
    /// level 0.
    /// </summary>
    void LoadShipDataPref()
    {
        // load pref ( level ---> node -----child)
        if(PlayerPrefs.GetInt(Tags.prefs_currentupgrade_ship + "1") == 0)
        {
            PlayerPrefs.SetInt(Tags.prefs_currentupgrade_ship + "1", 4);
        }

        if (PlayerPrefs.GetInt(Tags.prefs_currentupgrade_ship + "2") == 0)
        {
            PlayerPrefs.SetInt(Tags.prefs_currentupgrade_ship + "2", 4);
        }

        // unlock ship 1
        PlayerPrefs.SetInt(Tags.prefs_unlock_ship + "0", 1);

        if (PlayerPrefs.GetInt("firstplay") == 0)
        {
            PlayerPrefs.SetInt("firstplay", 1);
        }
        for (int i = 0; i < 3; i++)
        {

            if (PlayerPrefs.GetInt(Tags.prefs_unlock_ship+i.ToString()) ==1)
            {
                CollectionShip[i].Unlock = true;
            }
            else
            {
                CollectionShip[i].Unlock =  false;
            }
            // The saved level indexes allUpgrade directly, so a level at or beyond the row count
            // throws on the next line.
            CollectionShip[i].CurrentUpgrade = PlayerPrefs.GetInt(Tags.prefs_currentupgrade_ship + i.ToString());
            CollectionShip[i].BasePower = AllShipDataUpgrade[i].allUpgrade[CollectionShip[i].CurrentUpgrade].BasePower;
            CollectionShip[i].Armor = AllShipDataUpgrade[i].allUpgrade[CollectionShip[i].CurrentUpgrade].Armor;
            CollectionShip[i].Speed = AllShipDataUpgrade[i].allUpgrade[CollectionShip[i].CurrentUpgrade].Speed;
            CollectionShip[i].maxUpgradeWeapon = AllShipDataUpgrade[i].allUpgrade[CollectionShip[i].CurrentUpgrade].MaxUpGrade;
        }
    }

    /// <summary>
    /// Event Shop button
    /// Shop :  Upgrade and select ship event
    /// Item :  Scroll view item event
    /// Coin :  Scroll view buy upgrade
    /// </summary>
    /// <param name="eventname"></param>
    public void ShopClickEvent(string eventname)
    {
		
        SoundManager.Play(Tags.audio_click);
        if (eventname == "shop")
        {
            // Clicking the tab that is already open returns here, so the tutorial step and the
            // reload below do not run again.
            if (Carries.activeSelf)
            {
                return;
            }
            // The active tab label turns green and the other two turn black; the same pattern
            // repeats in each branch.
            Shoptext.color = new Color32(73, 255, 49, 255);
            Itemtext.color = new Color32(0, 0, 0, 255);
            Cointext.color = new Color32(0, 0, 0, 255);
            _tutorial.PlayTutClickItem();
            Carries.SetActive(true);
            UpgradeShip.SetActive(true);
            Ship.SetActive(true);
            ITEM.SetActive(false);
            COIN.SetActive(false);
            // While the empty slot is shown, a reload would redraw bars for SelectedShip and undo
            // LoadEmtyShip, so it is skipped.
            if (!emptyShip)
            {
                ReLoadSelectedShip(SelectedShip);
            }
            if (UpgradeButton.interactable)
            {
                _tutorial.PlayTutUpgradeShip();
            }
        }
        else if (eventname == "item")
        {
            if (ITEM.activeSelf) return;
            _tutorial.PlayTutClickCoin();
            SpecialitemManager.GetComponent<SpecialItemManager>().ReloadUiItem();
            Shoptext.color = new Color32(0, 0, 0, 255);
            Itemtext.color = new Color32(73, 255, 49, 255);
            Cointext.color = new Color32(0, 0, 0, 255);

            Carries.SetActive(false);
            UpgradeShip.SetActive(false);
            Ship.SetActive(false);
            ITEM.SetActive(true);
            COIN.SetActive(false);
        }
        else if (eventname == "coin")
        {
            if (COIN.activeSelf) return;
            _tutorial.PlayTutBuyCoin();
            Shoptext.color = new Color32(0, 0, 0, 255);
            Itemtext.color = new Color32(0, 0, 0, 255);
            Cointext.color = new Color32(73, 255, 49, 255);

            Carries.SetActive(false);
            UpgradeShip.SetActive(false);
            Ship.SetActive(false);
            ITEM.SetActive(false);
            COIN.SetActive(true);
        }
        else if (eventname == "home")
        {
            // Home shows the loading overlay, sets the target scene to the stored back scene and
            // plays the overlay's closing animation; no scene is loaded directly here.
            loadingobject.SetActive(true);
            ManagerGame.SCENE_NAME = ManagerGame.BACK_SCENE_NAME;
            loadingobject.GetComponent<Animator>().Play("CloseLoading");
        }
    }

    /// <summary>
    /// Redraws the upgrade panel from the ship's current level row and saves the ship as the
    /// selection. The button starts enabled and each later check may override it, so the last
    /// matching check wins.
    /// </summary>
    void ReLoadSelectedShip(int currentShip)
    {
        PlayerPrefs.SetInt(Tags.prefs_selected_ship, currentShip);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, TotalCointxt);
        UpgradeButton.interactable = true;
        // Each of the five slots is lit when its index is below that level's bar count. With
        // Powerbar 3, slots 0 to 2 show and slots 3 and 4 hide; a count of 0 hides all five.
        for (int i = 0; i < 5; i++)
        {
           //PowerBar
            if (AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].Powerbar==0)
            {
                powerBar[i].SetActive(false);
            }
            else if (i < AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].Powerbar)
            {
                powerBar[i].SetActive(true);
            }
            else
            {
                powerBar[i].SetActive(false);
            }
            // speedbar
            if (AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].SpeedBar == 0)
            {
                speedBar[i].SetActive(false);
            }
            else if (i < AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].SpeedBar)
            {
                speedBar[i].SetActive(true);
            }
            else
            {
                speedBar[i].SetActive(false);
            }

            // armorbar
            if (AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].ArmorBar == 0)
            {
                armorBar[i].SetActive(false);
            }
            else if (i < AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].ArmorBar)
            {
                armorBar[i].SetActive(true);
            }
            else
            {
                armorBar[i].SetActive(false);
            }

			// upgradebar
			if (AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].MaxupgradeBar == 0)
			{
				maxUpgradeBar[i].SetActive(false);
			}
			else if (i < AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].MaxupgradeBar)
			{
				maxUpgradeBar[i].SetActive(true);
			}
			else
			{
				maxUpgradeBar[i].SetActive(false);
			}

			// star
			if (i < AllShipDataUpgrade[currentShip].Star)
			{
				ShipStar[i].SetActive(true);
			}
			else
			{
				ShipStar[i].SetActive(false);
			}
        }
        priceUpgradetext.text = AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].PriceUpgrade.ToString();

        // At the last level, MaxUpGrade - 1, the price reads MAX and upgrading is disabled. With
        // MaxUpGrade 10, level 9 is the top.
        if (CollectionShip[currentShip].CurrentUpgrade == AllShipDataUpgrade[currentShip].MaxUpGrade - 1)
        {
            priceUpgradetext.text = "MAX";
            UpgradeButton.interactable = false;
        }

        // Too few coins for the current price also disables the button, even when MAX is already
        // shown.
        if (ManagerGame.COIN< AllShipDataUpgrade[currentShip].allUpgrade[CollectionShip[currentShip].CurrentUpgrade].PriceUpgrade)
        {
            UpgradeButton.interactable = false;
        }

		// Checked against the static SelectedShip. A locked ship shows Buy and stays clickable
		// whatever the coins, and UpgradeClickEvent then opens the purchase popup instead of
		// upgrading.
		if (!CollectionShip[SelectedShip].Unlock)
		{
			priceUpgradetext.text = "Buy";
            UpgradeButton.interactable = true;
        }
    }

    /// <summary>
    /// Event Upgrade button
    /// </summary>
    public void UpgradeClickEvent()
    {
        if(!CollectionShip[SelectedShip].Unlock)
        {
            PopupBuyShip();
            return;
        }

		_tutorial.PlayTutClickItem();
        SoundManager.Play(Tags.audio_click);
        ManagerGame.COIN -= AllShipDataUpgrade[SelectedShip].allUpgrade[CollectionShip[SelectedShip].CurrentUpgrade].PriceUpgrade;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, TotalCointxt);

        CollectionShip[SelectedShip].CurrentUpgrade += 1;
        PlayerPrefs.SetInt(Tags.prefs_currentupgrade_ship +SelectedShip.ToString(), CollectionShip[SelectedShip].CurrentUpgrade);
        CollectionShip[SelectedShip].BasePower = AllShipDataUpgrade[SelectedShip].allUpgrade[CollectionShip[SelectedShip].CurrentUpgrade].BasePower;
        CollectionShip[SelectedShip].Armor = AllShipDataUpgrade[SelectedShip].allUpgrade[CollectionShip[SelectedShip].CurrentUpgrade].Armor;
        CollectionShip[SelectedShip].Speed = AllShipDataUpgrade[SelectedShip].allUpgrade[CollectionShip[SelectedShip].CurrentUpgrade].Speed;
        CollectionShip[SelectedShip].maxUpgradeWeapon = AllShipDataUpgrade[SelectedShip].allUpgrade[CollectionShip[SelectedShip].CurrentUpgrade].MaxUpGrade;
        ReLoadSelectedShip(SelectedShip);

        // The analytics event name carries the ship index, for example UpGradeShip1, with the new
        // level as its value.
        FireBaseLogEvent.LogEventFloatParameter("UpGradeShip"+ SelectedShip.ToString(), "ToLevel", CollectionShip[SelectedShip].CurrentUpgrade);
    }

    /// <summary>
    /// Event select ship Click button &lt; PHAI TRAI &gt; (disable)
    /// </summary>
    /// <param name="eventname"></param>
    void ChangeShip(string eventname)
    {
		
        SoundManager.Play(Tags.audio_click);
        if (eventname == "nextship")
        {
            if (SelectedShip < 7)
            {
                SelectedShip += 1;
            }
            else
            {
                SelectedShip = 0;
            }
        }
        else if (eventname == "backship")
        {
            if (SelectedShip > 0)
            {
                SelectedShip -= 1;
            }
            else
            {
                SelectedShip = 7;
            }
        }
    }

    /// <summary>
    /// Event select ship Click button &lt;BEN TRAI, BEN PHAI&gt;
    /// </summary>
    public void ChangeSeletedShip(string eventname)
    {
		SoundManager.Play(Tags.audio_changeship);

        if (eventname == "next")
        {
            for (int i = 0; i < ShipImage.Length; i++)
            {

                if (ShipImage[i].activeSelf)
                {
                    if (i < ShipImage.Length-1)
                    {
                        if (gameObjectColorShip[i] != null)
                        {
                            gameObjectColorShip[i].SetActive(false);
                        }

                        if (gameObjectColorShip[i + 1] != null)
                        {
                            gameObjectColorShip[i + 1].SetActive(true);
                        }
                        ShipImage[i + 1].SetActive(true);
                        ShipImage[i + 1].GetComponent<Animator>().Play("In");
                        ShipImage[i].GetComponent<Animator>().Play("Out");
                        SelectedShip = i + 1;
                        // Stepping onto the last, data-less slot shows the empty ship and puts
                        // SelectedShip back to the ship just left, so the saved selection stays a
                        // real ship. Example: from slot 2 of 4, next shows slot 3 while
                        // SelectedShip stays 2.
                        if(i == ShipImage.Length-2)
                        {
                            LoadEmtyShip();
                            SelectedShip = i;
                        }
                        else
                        {
                            SetColorShip(SelectedShip, PlayerPrefs.GetInt(Tags.prefs_color_ship + SelectedShip.ToString()));
                            ReLoadSelectedShip(SelectedShip);
                            SetSelectedShip(SelectedShip);
                        }

                        PlayerPrefs.SetInt(Tags.prefs_selected_ship, SelectedShip);
                        break;
                    }
                    else
                    {
                        // Next from the last slot wraps to ship 0 and rebuilds its colour, panel
                        // and selection.
                        SelectedShip = 0;
                        if (gameObjectColorShip[i] != null)
                        {
                            gameObjectColorShip[i].SetActive(false);
                        }

                        if (gameObjectColorShip[0] != null)
                        {
                            gameObjectColorShip[0].SetActive(true);
                        }
                        ShipImage[0].SetActive(true);
                        ShipImage[0].GetComponent<Animator>().Play("In");
                        ShipImage[i].GetComponent<Animator>().Play("Out");
                        SetColorShip(SelectedShip, PlayerPrefs.GetInt(Tags.prefs_color_ship + SelectedShip.ToString()));
                        ReLoadSelectedShip(SelectedShip);
                        SetSelectedShip(SelectedShip);
                        PlayerPrefs.SetInt(Tags.prefs_selected_ship, SelectedShip);
                        break;
                    }
                }
            }
        }
        else if (eventname == "prev")
        {
            for (int i = 0; i < ShipImage.Length; i++)
            {
                if (ShipImage[i].activeSelf)
                {
                    if (i > 0)
                    {
                        if (gameObjectColorShip[i] != null)
                        {
                            gameObjectColorShip[i].SetActive(false);
                        }

                        if (gameObjectColorShip[i - 1] != null)
                        {
                            gameObjectColorShip[i - 1].SetActive(true);
                        }
                        ShipImage[i - 1].SetActive(true);
                        ShipImage[i - 1].GetComponent<Animator>().Play("In");
                        ShipImage[i].GetComponent<Animator>().Play("Out");
                        SelectedShip = i - 1;
                        // This branch saves nothing itself; ReLoadSelectedShip and SetSelectedShip
                        // write the selection.
                        SetColorShip(SelectedShip, PlayerPrefs.GetInt(Tags.prefs_color_ship + SelectedShip.ToString()));
                        ReLoadSelectedShip(SelectedShip);
                        SetSelectedShip(SelectedShip);
                        break;
                    }
                    else
                    {
                        // Prev from slot 0 wraps to the empty last slot, and SelectedShip stays 0,
                        // the ship just left, as in the next case.
                        if (gameObjectColorShip[i ] != null)
                        {
                            gameObjectColorShip[i ].SetActive(false);
                        }

                        if (gameObjectColorShip[ShipImage.Length-1] != null)
                        {
                            gameObjectColorShip[ShipImage.Length - 1].SetActive(true);
                        }
                        ShipImage[ShipImage.Length - 1].SetActive(true);
                        ShipImage[ShipImage.Length - 1].GetComponent<Animator>().Play("In");
                        ShipImage[i].GetComponent<Animator>().Play("Out");
                        LoadEmtyShip();
                        SelectedShip =0;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts the upgrade panel into its placeholder state. All bars are hidden and all five stars
    /// shown, the upgrade button is disabled with UPGRADE text, and the tick, lock, selected and
    /// trial markers are hidden.
    /// </summary>
    void LoadEmtyShip()
    {
        emptyShip =true;
        for (int i = 0; i < 5; i++)
        {
            powerBar[i].SetActive(false);
            speedBar[i].SetActive(false);
            armorBar[i].SetActive(false);
            maxUpgradeBar[i].SetActive(false);
            ShipStar[i].SetActive(true);
        }
        Tick.SetActive(false);
        priceUpgradetext.text = "UPGRADE";
        UpgradeButton.interactable = false;
        lockShip.SetActive(false);
        seletedText.SetActive(false);
        trialGameobject.SetActive(false);
        expireTrial.SetActive(false);
    }

	/// <summary>
	/// Shows ownership or trial state for a ship. It must follow ReLoadSelectedShip, since the
	/// tutorial step at the end is chosen from the button state that method set.
	/// </summary>
	void SetSelectedShip(int currentship)
	{
        emptyShip =false;
        if (!CollectionShip[currentship].Unlock)
		{
            lockShip.SetActive(true);
            seletedText.SetActive(false);
            // Once a trial has started, the trial button is hidden. The trial stays usable while
            // the stored total is below maxTrial, and the ship is then shown in colour and saved
            // as the selection even though it is not owned.
            if (PlayerPrefs.GetInt(Tags.prefs_start_trial_ship + currentship.ToString()) == 1)
            {
                buttonTrial.SetActive(false);
                if (PlayerPrefs.GetInt(Tags.prefs_total_trial_ship + currentship.ToString()) < maxTrial)
                {
                    SetUnlockShipSprite(currentship);
                    ShipTrial = currentship;
                    lockShip.SetActive(false);
                    expireTrial.SetActive(false);
                    trialGameobject.SetActive(true);
                    // Remaining trials are maxTrial minus the stored total, so a total of 1 shows
                    // 2.
                    totaltrialtxt.text = (maxTrial - PlayerPrefs.GetInt(Tags.prefs_total_trial_ship + currentship.ToString())).ToString();
                    PlayerPrefs.SetInt(Tags.prefs_selected_ship, ShipTrial);
                }
                else
                {
                    // With all trials used, the ship shows locked, with the expired label and a
                    // toast.
                    SetLockShipSprite(currentship);
                    lockShip.SetActive(true);
                    expireTrial.SetActive(true);
                    ToastAndroid.showToastByStringKey("s_expired", false);
                }
            }
            else
            {
                SetLockShipSprite(currentship);
            }


		}
		else
		{
            SetUnlockShipSprite(currentship);
            lockShip.SetActive(false);
			seletedText.SetActive(true);
            trialGameobject.SetActive(false);
            expireTrial.SetActive(false);
            seletedText.GetComponent<Animator>().Play("Selected",0,0);
            lastSelected = currentship;
			PlayerPrefs.SetInt(Tags.prefs_selected_ship, lastSelected);
		}
        // Viewing the ship at new_ship_index records it as seen, which hides the badge now and on
        // later visits.
        if(currentship== new_ship_index)
        {
            PlayerPrefs.SetInt("warningnewship", new_ship_index);
            newWarning.SetActive(false);
        }
        if (UpgradeButton.interactable)
        {
            _tutorial.PlayTutUpgradeShip();
        }
        else
        {
            _tutorial.PlayTutorial6();
        }
    }

	/// <summary>
	/// Event change ship color
	/// </summary>
	/// <param name="colorindex">Color index.</param>
	public void ChangeColorShip(int colorindex)
	{
		switch (colorindex)
		{
		case 0:
			SoundManager.Play (Tags.audio_changecolor);
			SetColorShip(SelectedShip,0);
			break;
		case 1:
			SoundManager.Play (Tags.audio_changecolor);
			SetColorShip(SelectedShip,1);
			break;
		case 2:
			SoundManager.Play (Tags.audio_changecolor);
			SetColorShip(SelectedShip,2);
			break;
		case 3:
			SoundManager.Play (Tags.audio_changecolor);
			SetColorShip(SelectedShip,3);
			break;
		}
	}

	/// <summary>
	/// A ship with no colour object has no colour choices, so the tick is hidden and nothing is
	/// saved. Otherwise colorindex must be a valid index into both ColorPos and listColor.
	/// </summary>
	private void SetColorShip(int currentship, int colorindex)
	{
        if(gameObjectColorShip[currentship]==null)
        {
            Tick.SetActive(false);
            return;
        }
        Tick.SetActive(true);
        // The tick moves onto the swatch of the chosen colour. The choice is saved per ship, so
        // ActiveShip and SetUnlockShipSprite restore it later.
        Tick.GetComponent<RectTransform>().anchoredPosition = ListColorShip[currentship].ColorPos[colorindex].anchoredPosition;
		ShipImage[currentship].GetComponent<Image>().sprite = ListColorShip[currentship].listColor[colorindex];
		PlayerPrefs.SetInt(Tags.prefs_color_ship+currentship.ToString(), colorindex);
	}

    /// <summary>
    /// The price argument is not read. This only opens the native confirmation dialog, whose
    /// onBuyClicked callback calls buyShip, which charges PriceUnlock.
    /// </summary>
    public void BuyShipUsingGold(int price)
    {
        ToastAndroid.showConfirmationDialog(pluginCallback);
    }

	/// <summary>
	/// Starts a trial of the selected ship: the start flag is saved per ship, and the ship is shown
	/// in colour and saved as the selection. The count text is set to 3, the same as maxTrial, and
	/// the stored trial total is left unchanged.
	/// </summary>
	public void StartTrial()
	{
        ToastAndroid.showToastByStringKey("s_trial_cnt_down", true);
		trialGameobject.SetActive (true);
		buttonTrial.SetActive(false);
        lockShip.SetActive(false);
        PlayerPrefs.SetInt(Tags.prefs_start_trial_ship + SelectedShip.ToString(), 1);
        totaltrialtxt.text = "3";
        ShipTrial = SelectedShip;
        expireTrial.SetActive(false);
        MenuBuyShip.SetActive(false);
        PlayerPrefs.SetInt(Tags.prefs_selected_ship, SelectedShip);
        SetUnlockShipSprite(SelectedShip);
	}

    /// <summary>
    /// Unlock is set before the redraw, so ReLoadSelectedShip no longer turns the button into Buy
    /// and SetSelectedShip takes the owned branch.
    /// </summary>
    public void UnlockCurrentShip()
    {
        MenuBuyShip.SetActive(false);
        PlayerPrefs.SetInt(Tags.prefs_unlock_ship + SelectedShip.ToString(),1);
        CollectionShip[SelectedShip].Unlock = true;
        ReLoadSelectedShip(SelectedShip);
        SetSelectedShip(SelectedShip);
    }

    public void PopupBuyShip()
	{
		
		// The IAP price gets two decimals and a trailing dollar sign, so 1.5 becomes 1.50$.
		priceIAPtxt.text = string.Format("{0:F2}", AllShipDataUpgrade[SelectedShip].PriceIAP)+"$";
		MenuBuyShip.SetActive(true);
        // When coins are below PriceUnlock, the coin button is disabled and its label and icon
        // drop to alpha 127 of 255. The price text is set in both cases.
        if (ManagerGame.COIN < AllShipDataUpgrade[SelectedShip].PriceUnlock)
        {
            buttonBuyShipCoin.GetComponent<Button>().interactable = false;
            buttonBuyShipCoin.transform.GetChild(0).GetComponent<Text>().color = new Color32(232, 255, 90, 127);
            buttonBuyShipCoin.transform.GetChild(1).GetComponent<Image>().color = new Color32(255, 255, 255, 127);
            buttonBuyShipCoin.transform.GetChild(0).GetComponent<Text>().text = AllShipDataUpgrade[SelectedShip].PriceUnlock.ToString();
        }
        else
        {
            buttonBuyShipCoin.GetComponent<Button>().interactable = true;
            buttonBuyShipCoin.transform.GetChild(0).GetComponent<Text>().color = new Color32(232, 255, 90, 255);
            buttonBuyShipCoin.transform.GetChild(1).GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            buttonBuyShipCoin.transform.GetChild(0).GetComponent<Text>().text = AllShipDataUpgrade[SelectedShip].PriceUnlock.ToString();
        }
        // The trial button is offered only until a trial has been started for this ship.
        if (PlayerPrefs.GetInt(Tags.prefs_start_trial_ship + SelectedShip.ToString()) == 1)
        {
            buttonTrial.SetActive(false);
        }
        else
        {
			buttonTrial.SetActive(true);
        }
	}
    public void CloseMenuBuyShip()
    {
        MenuBuyShip.SetActive(false);
    }

    void CheckTimeTrial()
    {
    }

    /// <summary>
    /// Counts thoigianconlai down once per real second, so a timeScale of 0 does not stop it. It
    /// decrements before displaying: from 3661, the first display is 01:01:00, since 3660 s is 1 h,
    /// 1 min and 0 s. At zero it hides the clock and re-enables the trial button.
    /// </summary>
    IEnumerator TimeToTrialCountDown()
    {
        while (thoigianconlai > 0)
        {
            thoigianconlai--;
            int hours = thoigianconlai / 3600;
            int minute = (thoigianconlai - (3600 * hours)) / 60;
            int seconds = thoigianconlai - (3600 * hours) - (60 * minute);
            hoursText.text = string.Format("{0:D2}", hours);
            minuteText.text = string.Format("{0:D2}", minute);
            secondsText.text = string.Format("{0:D2}", seconds);
            // trừ đi 1 đơn vị mỗi giây
            yield return new WaitForSecondsRealtime(1f);
        }

        TimeCountDownTrial.SetActive(false);
        txtTrial.SetActive(true);
        buttonTrial.GetComponent<Button>().interactable = true;
        yield return null;
    }

	/// <summary>
	/// The price argument is not read; PriceUnlock is subtracted without a balance check here,
	/// relying on PopupBuyShip disabling the coin button when coins are short. Coins are saved and
	/// shown before the unlock, and analytics are logged only for ships 1 and 2.
	/// </summary>
	public void buyShip(int price)
	{
		SoundManager.Play (Tags.audio_click);
        ManagerGame.COIN -= AllShipDataUpgrade[SelectedShip].PriceUnlock;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, TotalCointxt);
        UnlockCurrentShip();

        if (SelectedShip == 1)
        {
            FireBaseLogEvent.LogEventStringParameter("BuyShip1", "Using", "Gold");
        }
        else if (SelectedShip == 2)
        {
            FireBaseLogEvent.LogEventStringParameter("BuyShip2", "Using", "Gold");
        }
    }

	/// <summary>
	/// Escape acts only in the shop scene, where it behaves like the home tab.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
            if (shop)
            {
                ShopClickEvent("home");
            }
		}
	}

    /// <summary>
    /// Java proxy for the interface named in the base call; the native side calls these methods by
    /// name. Only onBuyClicked does anything, forwarding to buyShip on the ShipManager given at
    /// construction.
    /// </summary>
    public class AndroidPluginCallback2 : AndroidJavaProxy
    {
        private ShipManager shipMng;

        public AndroidPluginCallback2(ShipManager shipMng) : base("com.ulib.sgame.PluginCallback")
        {
            this.shipMng = shipMng;
        }

        public void onRewardedVideoAdClosed()
        {

        }

        public void onRewarded()
        {

        }

        public void onRewardedVideoAdFailedToLoad()
        {

        }

        public void onBuyClicked()
        {
            int price = 25000;
            if (shipMng != null)
            {
                shipMng.buyShip( price);
            }
        }
    }
}
