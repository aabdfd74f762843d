// The Home scene: the objects and Inspector values that HomeAnimationControl, DailyBonus, GiftItem,
// UIManager, AdmobManager and Moregame read. Tap targets (Tap*) carry the ButtonSelectedName codes.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Layer of every tap target in this scene; HomeAnimationControl's homemask is built from it as
    /// 1 &lt;&lt; 8 = 256, so targets on any other layer would not be picked up by that mask.
    /// </summary>
    const int HomeLayer = 8;

    /// <summary>
    /// Creates each object first and hands the finished references to HomeAnimationControl at the
    /// end, since several of them are shared by more than one component.
    /// </summary>
    static void Home()
    {
        MainCamera();
        // The same loading object goes to both UIManager and HomeAnimationControl.
        GameObject loading = LoadingObject();

        // header: coins, high score, rate (-1), daily bonus (-3), settings (-6)
        GameObject head = Go("HeadUI", null, false);
        head.AddComponent<Animator>();
        // Created with a RectTransform so the cast when it is handed to HomeAnimationControl's
        // CoinBar succeeds.
        GameObject coinBar = new GameObject("CoinBar", typeof(RectTransform));
        coinBar.transform.SetParent(head.transform, false);
        coinBar.transform.position = new Vector3(-1.5f, 4.5f, 0);
        Text coins = Label("CoinText", coinBar);
        Text high = Label("HighScoreText", head);
        // The three header targets sit in a row at y 3.5, x -2, 0 and 2.
        Hit("TapRate", head, HomeLayer, -1, -2, 3.5f);
        Hit("TapDailyBonus", head, HomeLayer, -3, 0, 3.5f);
        Hit("TapSettings", head, HomeLayer, -6, 2, 3.5f);

        GameObject bottom = Go("BottomUI", null, false);
        bottom.AddComponent<Animator>();
        GameObject ship = Go("Ship", bottom);
        GameObject bg = Go("Bg");

        // middle: play (-4), lucky box (-2), shop (-5) are homeButton[0..2]; more games buttons
        GameObject mid = Go("MidUI", null, false);
        // The order is the homeButton index, so the x positions run -1.8, 0, 1.8 for play, lucky
        // box and shop.
        GameObject[] homeButtons =
        {
            Hit("TapPlay", mid, HomeLayer, -4, -1.8f, 0), Hit("TapLuckyBox", mid, HomeLayer, -2, 0, 0),
            Hit("TapShop", mid, HomeLayer, -5, 1.8f, 0),
        };
        foreach (GameObject b in homeButtons)
        {
            b.AddComponent<Animator>();
        }
        Moregame more = mid.AddComponent<Moregame>();
        // Both lambdas capture the Moregame component added to MidUI just above.
        Btn("MoreGame1", mid, () => more.OpenMoreGame(1));
        Btn("MoreGame2", mid, () => more.OpenMoreGame(2));

        // the ads manager with the lucky box's lock and countdown
        AdmobManager admob = Go("AdmobManager").AddComponent<AdmobManager>();

        // lucky box panel: three boxes whose tap targets (-7, -8, -9) are under HandTouchBox, which the ads
        // manager switches off while the box is locked; the close collider (-10); "LuckyBoxHide" ends it
        GameObject lucky = Go("LuckyBox", null, false);
        // The panel's animator calls InActive one second into "LuckyBoxHide", so the close
        // animation switches the panel off.
        lucky.AddComponent<Animator>().AddEvent("LuckyBoxHide", 1f, "InActive");
        lucky.AddComponent<CanvasPlayerController>();
        // Must exist before the box loop, because each box's tap target is parented under it and
        // is switched off together with it.
        admob.HandTouchBox = Go("HandTouchBox", lucky);
        GameObject black = Go("BlackTransparent", lucky);
        HomeAnimationControl home = Go("HomeAnimationControl").AddComponent<HomeAnimationControl>();
        for (int i = 1; i <= 3; i++)
        {
            // Boxes 1, 2, 3 get x = -1.8, 0, 1.8; the same x places the box, its reward path start
            // and its tap target.
            float x = (i - 2) * 1.8f;
            GameObject box = Go("Box" + i, lucky);
            box.transform.position = new Vector3(x, -2.5f, 0);
            box.AddComponent<Animator>();
            GameObject reward = Go("RewardBox" + i, box, false);
            DOTweenPath path = reward.AddComponent<DOTweenPath>();
            // The reward tweens from the box's column at height 0 to (0, 1).
            path.wps = new List<Vector3> { new Vector3(x, 0, 0), new Vector3(0, 1, 0) };
            path.easeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            // The names built here, such as "lidbox2", must match HomeAnimationControl's members
            // one for one.
            Set(home, "Box" + i, box);
            Set(home, "lidbox" + i, Go("Lid" + i, box));
            Set(home, "effectbox" + i, Go("Effect" + i, box, false));
            Set(home, "rewardbox" + i, reward);
            Set(home, "coinreward" + i, Label("CoinReward" + i, reward));
            // Tap codes come out as -6 - i: -7, -8, -9 for boxes 1 to 3.
            Set(home, "boxcollider" + i, Hit("TapBox" + i, admob.HandTouchBox, HomeLayer, -6 - i, x, -2.5f));
        }
        Set(home, "closecollider", Hit("TapCloseBox", lucky, HomeLayer, -10, 2.2f, -4.3f));
        GameObject lockPanel = Go("LockPanel", lucky);
        lockPanel.AddComponent<Animator>();
        GameObject menuTime = Go("MenuTime", lucky, false);
        admob.LockPanel = lockPanel;
        admob.menuTime = menuTime;
        Set(admob, "hoursText", Label("Hours", menuTime));
        Set(admob, "minuteText", Label("Minutes", menuTime));
        Set(admob, "secondsText", Label("Seconds", menuTime));

        // daily bonus: the panel (inactive) with 15 days, collect and close buttons
        DailyBonus daily = Go("DailyBonus").AddComponent<DailyBonus>();
        GameObject view = Go("DailyBonusView", null, false);
        GameObject panel = Go("DailyPanel", view);
        Text dailyCoins = Label("DailyCoinText", view);
        daily.dailyBonusView = view;
        daily.Items = new List<GiftItem>();
        for (int i = 1; i <= 15; i++)
        {
            GiftItem item = Go("Day" + i, panel).AddComponent<GiftItem>();
            // Lays the 15 days out in a 5 by 3 grid with integer division: day 7 gives column 6 %
            // 5 - 2 = -1 and row 2 - 6 / 5 = 1.
            item.transform.localPosition = new Vector3((i - 1) % 5 - 2, 2 - (i - 1) / 5, 0);
            item.AlreadyCollectedItem = Go("Day" + i + "Collected", item.gameObject, false);
            item.DailyWindow = view;
            item.titleDay = Label("Day" + i + "Title", item.gameObject);
            item.reward = Label("Day" + i + "Gold", item.gameObject);
            daily.Items.Add(item);
        }
        daily.GetCoinEffect = Go("GetCoinEffect", panel, false);
        daily.GetGiftEffect = Go("GetGiftEffect", panel, false);
        daily.touchCollect = Go("TouchCollect", view, false);
        daily.btnCollect = Btn("Collect", view, daily.GetGift);
        Btn("CloseDaily", view, daily.CloseView);
        daily._admob = admob;
        daily.txtTotalDailyCoin = dailyCoins;
        // The header's coin label is shared, so DailyBonus and HomeAnimationControl write to the
        // same Text.
        daily.txtTotalHomeCoin = coins;

        // settings menu (inactive): its buttons call UIManager.SettingClickEvent; "hide" ends it
        GameObject menu = Go("MenuSetting", null, false);
        menu.AddComponent<Animator>().AddEvent("hide", 1f, "InActive");
        menu.AddComponent<CanvasPlayerController>();
        UIManager ui = Go("UIManager").AddComponent<UIManager>();
        ui.HomeScene = true;
        ui.loadingobject = loading;
        Set(ui, "MenuSetting", menu);
        // keys and names are parallel; the indices 0 to 3 are read below as sound, music and the
        // two move types, so reordering either array breaks those lookups.
        string[] keys = { "sound", "music", "movetype1", "movetype2", "done", "leaderbroad", "facebook" };
        string[] names = { "Sound", "Music", "MoveType1", "MoveType2", "Done", "Leaderboard", "Facebook" };
        GameObject[] buttons = new GameObject[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            // Copied into a per-iteration local so each lambda passes its own key rather than the
            // loop's last value.
            string key = keys[i];
            buttons[i] = Btn(names[i], menu, () => ui.SettingClickEvent(key)).gameObject;
        }
        Set(ui, "offSoundSetting", Go("SoundOff", buttons[0], false));
        Set(ui, "offMusicSetting", Go("MusicOff", buttons[1], false));
        // The move-type buttons get Image components that UIManager receives for its MoveType
        // settings.
        Set(ui, "MoveType1Setting", buttons[2].AddComponent<Image>());
        Set(ui, "MoveType2Setting", buttons[3].AddComponent<Image>());

        home.headUI = head;
        home.bottomUI = bottom;
        home.midUI = mid;
        home.homeButton = homeButtons;
        home.homemask = 1 << HomeLayer;
        home.Bg = bg.transform;
        home.Ship = ship.transform;
        home.LoadingGameobject = loading;
        home.MenuSetting = menu;
        home.Cointxt = coins;
        home.txtHighScore = high;
        home._admob = admob;
        Set(home, "LuckyBox", lucky);
        Set(home, "blackTransparent", black);
        Set(home, "coinDailyBonus", dailyCoins);
        // Works only because CoinBar was created with a RectTransform.
        Set(home, "CoinBar", (RectTransform)coinBar.transform);
        Set(home, "dailyReward", view);
    }
}
