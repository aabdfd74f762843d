// The "Shop" scene: ships (browse, colour, upgrade, buy, trial), special items and coin packs.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds the shop scene and wires its objects into ShipManager, SpecialItemManager,
    /// InAppPurchase and Tutorial. The single Text made here as TotalCoin is given to
    /// ShipManager.TotalCointxt, items.Cointxt and iap.totalGoldtxt, so all three write the same
    /// coin label.
    /// </summary>
    static void Shop()
    {
        // The camera is not kept here, but MainCamera tags it MainCamera, so Camera.main finds it
        // later.
        MainCamera();
        // The loading object starts inactive in this scene, unlike in the loading scene.
        GameObject loading = LoadingObject();
        ShipManager ships = Go("ShipManager").AddComponent<ShipManager>();
        ships.shop = true;
        ships.loadingobject = loading;
        Text coins = Label("TotalCoin");

        // tabs and their panels
        ships.Shoptext = Tab("Shop", () => ships.ShopClickEvent("shop"));
        // Tab returns the Text on the button, which holds the upper-cased name, so ShipManager
        // receives "ITEM" and "COIN" labels.
        ships.Itemtext = Tab("Item", () => ships.ShopClickEvent("item"));
        ships.Cointext = Tab("Coin", () => ships.ShopClickEvent("coin"));
        Btn("Home", null, () => ships.ShopClickEvent("home"));
        ships.Carries = Go("Carries");
        ships.UpgradeShip = Go("UpgradeShip");
        ships.Ship = Go("Ship");
        // ITEM and COIN start inactive, while Carries, UpgradeShip and Ship start active, so the
        // ship tab is the one showing when the scene opens.
        ships.ITEM = Go("ITEM", null, false);
        ships.COIN = Go("COIN", null, false);

        // ship tab: stats, stars, upgrade, browse, colours, badges
        ships.powerBar = Row("power", 5, ships.Carries);
        ships.speedBar = Row("speed", 5, ships.Carries);
        ships.armorBar = Row("armor", 5, ships.Carries);
        ships.maxUpgradeBar = Row("maxupgrade", 5, ships.Carries);
        ships.ShipStar = Row("star", 5, ships.Ship);
        ships.TotalCointxt = coins;
        ships.UpgradeButton = Btn("Upgrade", ships.UpgradeShip, ships.UpgradeClickEvent);
        ships.priceUpgradetext = Label("priceUpgradetext", ships.UpgradeShip);
        Btn("Next", ships.Ship, () => ships.ChangeSeletedShip("next"));
        Btn("Prev", ships.Ship, () => ships.ChangeSeletedShip("prev"));
        // Tick is a UI object at x 0 on the ship panel.
        Set(ships, "Tick", Rect("Tick", ships.Ship, 0));
        Animator selected = Go("seletedText", ships.Ship).AddComponent<Animator>();
        Set(ships, "seletedText", selected.gameObject);
        Set(ships, "lockShip", Go("lockShip", ships.Ship, false));
        Set(ships, "newWarning", Go("newWarning", ships.Ship, false));
        GameObject trial = Go("trialGameobject", ships.Ship, false);
        Set(ships, "trialGameobject", trial);
        Set(ships, "totaltrialtxt", Label("totaltrialtxt", trial));
        GameObject expired = Go("expireTrial", ships.Ship, false);
        expired.AddComponent<Text>();
        Set(ships, "expireTrial", expired);
        // Each of these arrays has one entry per ship, for four ships in total.
        GameObject[] images = new GameObject[4];
        GameObject[] colourPanels = new GameObject[4];
        ShipManager.ColorsShip[] colours = new ShipManager.ColorsShip[4];
        for (int s = 0; s < 4; s++)
        {
            images[s] = Go("ShipImage" + s, ships.Ship, false);
            images[s].AddComponent<Image>();
            images[s].AddComponent<CanvasPlayerController>();
            Animator a = images[s].AddComponent<Animator>();
            // the short "Out" clip ends with the image switched off (its last frame's event)
            a.SetLength("Out", 0.01f);
            a.AddEvent("Out", 0.01f, "InActive");
            colours[s] = new ShipManager.ColorsShip { lockcolor = new Sprite { name = "ship" + s + " locked" } };
            // Ship 3 gets no colour panel, so colourPanels[3] stays null and nothing is added to
            // colours[3]'s ColorPos or listColor.
            if (s == 3)
            {
                continue;
            }
            colourPanels[s] = Go("Colours" + s, ships.Ship, false);
            GameObject buttons = Go("ColourButtons" + s, colourPanels[s]);
            Go("ColourFrame" + s, colourPanels[s]);
            for (int c = 0; c < 4; c++)
            {
                // A for loop shares one variable across all iterations, so each listener needs its
                // own copy; otherwise every button would pass 4, the value c has after the loop
                // ends.
                int colour = c;
                // The four colour buttons sit at x 0, 100, 200 and 300.
                GameObject b = Rect("Colour" + c, buttons, 100 * c);
                b.AddComponent<Button>().onClick.AddListener(() => ships.ChangeColorShip(colour));
                // ColorPos and listColor are filled in the same order, so index c in both lists
                // matches the c passed to ChangeColorShip.
                colours[s].ColorPos.Add(b.GetComponent<RectTransform>());
                colours[s].listColor.Add(new Sprite { name = "ship" + s + " colour " + c });
            }
        }
        // Set finds each field by its name, so a name that does not match a ShipManager field
        // makes GetField return null, and SetValue then throws while the scene is being built.
        Set(ships, "ShipImage", images);
        Set(ships, "gameObjectColorShip", colourPanels);
        Set(ships, "ListColorShip", colours);

        // the buy popup of a locked ship
        GameObject popup = Go("MenuBuyShip", null, false);
        Set(ships, "MenuBuyShip", popup);
        Set(ships, "dialogBuyTxt", Label("dialogBuyTxt", popup));
        Set(ships, "priceIAPtxt", Label("priceIAPtxt", popup));
        // The coin-buy button always passes the fixed price of 25000.
        GameObject buyCoins = Btn("BuyWithCoins", popup, () => ships.BuyShipUsingGold(25000)).gameObject;
        Label("price", buyCoins);
        Go("coin", buyCoins).AddComponent<Image>();
        Set(ships, "buttonBuyShipCoin", buyCoins);
        Set(ships, "buttonTrial", Btn("Trial", popup, ships.StartTrial).gameObject);
        Btn("CloseBuy", popup, ships.CloseMenuBuyShip);

        // hints
        Tutorial tutorial = Go("Tutorial").AddComponent<Tutorial>();
        // All five tutorial hints start inactive.
        tutorial.tutUpgradeShip = Go("tutUpgradeShip", tutorial.gameObject, false);
        tutorial.tutClickItem = Go("tutClickItem", tutorial.gameObject, false);
        tutorial.tutClickCoin = Go("tutClickCoin", tutorial.gameObject, false);
        tutorial.tutBuyCoin = Go("tutBuyCoin", tutorial.gameObject, false);
        tutorial.tutorial6 = Go("tutorial6", tutorial.gameObject, false);
        ships._tutorial = tutorial;

        // item tab
        SpecialItemManager items = Go("SpecialItemManager").AddComponent<SpecialItemManager>();
        items.ShopScene = true;
        items.Cointxt = coins;
        // ShipManager receives the item manager's GameObject, not its component.
        ships.SpecialitemManager = items.gameObject;
        items.MagnetButtonUpgrade = Btn("UpgradeMagnet", ships.ITEM, items.MagnetUpgradeClickEvent);
        items.DoubleCoinButtonUpgrade = Btn("UpgradeDoubleCoin", ships.ITEM, items.DoubleCoinUpgradeClickEvent);
        items.ShieldButtonUpgrade = Btn("UpgradeShield", ships.ITEM, items.ShieldUpgradeClickEvent);
        items.BombButtonUpgrade = Btn("UpgradeBomb", ships.ITEM, items.BombUpgradeClickEvent);
        items.MagnetTextUpgrade = Label("MagnetPrice", ships.ITEM);
        items.DoubleCoinTextUpgrade = Label("DoubleCoinPrice", ships.ITEM);
        items.ShieldTextUpgrade = Label("ShieldPrice", ships.ITEM);
        items.BombTextUpgrade = Label("BombPrice", ships.ITEM);
        // Each item upgrade bar has ten slots, twice as many as the ship stat bars.
        items.MagnetUpgradeBar = Row("magnet", 10, ships.ITEM);
        items.CoinUpgradeBar = Row("doublecoin", 10, ships.ITEM);
        items.ShieldUpgradeBar = Row("shield", 10, ships.ITEM);
        items.BombUpgradeBar = Row("bomb", 10, ships.ITEM);

        // coin tab and the ship's money price
        InAppPurchase iap = Go("IAP").AddComponent<InAppPurchase>();
        iap.totalGoldtxt = coins;
        Set(iap, "_shipmanager", ships);
        // Each foreach iteration has a fresh loop variable, so every coin-pack button captures its
        // own amount, with no copy needed.
        foreach (int amount in new[] { 1000, 2000, 7000, 10000, 20000, 30000 })
        {
            Btn("Coins" + amount, ships.COIN, () => iap.BuyCoin(amount));
        }
        // This button goes on the buy popup built earlier, but it is added only now because its
        // listener needs iap.
        Btn("BuyWithMoney", popup, iap.BuyShipIAP);

    }

    /// <summary>
    /// Builds a Button with a Text on the same object, so clicking the label clicks the tab; "Coin"
    /// is shown as "COIN".
    /// </summary>
    static Text Tab(string name, System.Action onClick)
    {
        Text t = Btn(name, null, onClick).gameObject.AddComponent<Text>();
        t.text = name.ToUpperInvariant();
        return t;
    }

    /// <summary>Slots of a bar: name0, name1 ... (inactive until lit).</summary>
    static GameObject[] Row(string name, int count, GameObject parent)
    {
        // The slots are named name0 to name(count-1); for example, Row("power", 5, …) makes power0
        // through power4.
        GameObject[] row = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            row[i] = Go(name + i, parent, false);
        }
        return row;
    }

    /// <summary>A UI object with a RectTransform at (x, 0).</summary>
    static GameObject Rect(string name, GameObject parent, float x)
    {
        // Passing typeof(RectTransform) makes a RectTransform the object's transform, and
        // SetParent with false keeps the local values instead of the world position.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, 0);
        return go;
    }
}
