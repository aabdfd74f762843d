// The level scenes "level1" ... "level29": one builder for all of them, given the level number. It makes
// what the play scripts find or read: the level manager with its data and orbits, the managers found by
// name, the touch area, the player with its three ships, the dialogs, and the
// prefabs of ordinary enemies, enemy shots, coins and items. The other parts (weapons, special enemies,
// bosses, items and menus) come in through the partial hooks below, each in its own file.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

public static partial class Scenes
{
    /// <summary>The level scene's main objects, for the hooks.</summary>
    public class LevelScene
    {
        public int Number;
        public LevelManager Manager;
        public LevelData Data;
        public UIManager UI;
        public Player Player;
        public InAppPurchase IAP;
        public GameObject Canvas;
        public GameObject[] Ships = new GameObject[3];
        public GameObject EnemyShot, CoinSpawner, Explosion;
        public GameObject[] EnemyShotsV2 = new GameObject[3];
    }

    // The level's parts, each in its own file Scenes.Level<Part>.cs.
    /// <summary>Items, special items, pause, lose and revive.</summary>
    static partial void LevelItemsAndMenus(LevelScene s);
    /// <summary>The weapon slots of each ship (AllWeapons), pets and homing missiles.</summary>
    static partial void LevelWeapons(LevelScene s);
    /// <summary>Enemy prefabs 12 to 26 and the beam prefab.</summary>
    static partial void LevelSpecialEnemies(LevelScene s);
    /// <summary>LevelData.prefab_boss, an inactive scene object.</summary>
    static partial void LevelBoss(LevelScene s);

    static void Level(int number)
    {
        LevelScene s = new LevelScene { Number = number };
        MainCamera();
        s.Canvas = Go("Canvas");
        s.UI = Go("UIManager").AddComponent<UIManager>();
        s.UI.loadingobject = LoadingObject();
        Go("ShipManager").AddComponent<ShipManager>().levelplaying = true;
        Go("TimeManager").AddComponent<TimeManager>();
        Go("SpecialItemManager").AddComponent<SpecialItemManager>();
        LevelManagerObject(s);
        Orbits(s);
        Boundaries();
        PlayerObject(s);
        TouchAndStart(s);
        ShopNow(s);
        Dialogs(s);
        EnemyPrefabs(s);
        ItemPrefabs(s);
        LevelItemsAndMenus(s);
        LevelSpecialEnemies(s);
        LevelBoss(s);
        LevelWeapons(s);
    }

    /// <summary>"Levelmanager": LevelManager and LevelData, the wave banner and its sprites.</summary>
    static void LevelManagerObject(LevelScene s)
    {
        GameObject go = Go("Levelmanager");
        s.Data = go.AddComponent<LevelData>();
        s.Manager = go.AddComponent<LevelManager>();
        s.Manager._leveldata = s.Data;
        s.Data.spriteWaves = new Sprite[9];
        for (int i = 0; i < s.Data.spriteWaves.Length; i++)
        {
            s.Data.spriteWaves[i] = Blank("wave" + (i + 1));
        }
        GameObject banner = Go("WaveEffect", s.Canvas, false);
        banner.AddComponent<TextWaveController>();
        banner.AddComponent<Animator>().AddEvent("show", 2f, "InActive");
        banner.AddComponent<DefaultState>().state = "show";
        s.Data.WaveEffect = banner;
        s.Data.txtCurrentWave = Go("CurrentWave", banner).AddComponent<Image>();
        s.Data.txtTotalWave = Go("TotalWave", banner).AddComponent<Image>();
        s.Data.warningBoss = Go("WarningBoss", s.Canvas, false);
    }

    /// <summary>The orbit types the level files name (index = OrbitType), shared by every wave.</summary>
    static void Orbits(LevelScene s)
    {
        List<GameObject> orbits = new List<GameObject>
        {
            Orbit("RowLeft", 3f, new Vector3(-4, 7), new Vector3(-3, 5), new Vector3(-2, 3), new Vector3(-1, 3), new Vector3(0, 3), new Vector3(1, 3), new Vector3(2, 3)),
            Orbit("RowRight", 3f, new Vector3(4, 7), new Vector3(3, 4), new Vector3(2, 2), new Vector3(1, 2), new Vector3(0, 2), new Vector3(-1, 2), new Vector3(-2, 2)),
            Orbit("RowBob", 3f, new Vector3(3, 7), new Vector3(2.5f, 5), new Vector3(2, 4), new Vector3(1, 4), new Vector3(0, 4), new Vector3(-1, 4), new Vector3(-2, 4)),
            Orbit("Wander", 3f, new Vector3(-3, 7), new Vector3(-1.5f, 3.5f), new Vector3(-0.5f, 3.5f), new Vector3(0.5f, 3.5f), new Vector3(1.5f, 3.5f)),
            Orbit("Dive", 4f, new Vector3(-2.5f, 7), new Vector3(0, 0), new Vector3(2.5f, -7)),
        };
        // second stages: a bob that loops, random wandering; the dive leaves the screen and counts as a kill
        OrBit bob = orbits[2].GetComponent<OrBit>();
        bob.AdditionOrBit[0] = Path(Go("Bob", orbits[2]), 1f, new Vector3(0, 0), new Vector3(0, -0.6f));
        bob.AdditionOrBit[0].loops = -1;
        bob.AdditionOrBit[0].loopType = LoopType.Yoyo;
        bob.LocalOrbit[0] = true;
        orbits[3].GetComponent<OrBit>().FlyRandom = true;
        orbits[4].GetComponent<OrBit>().autoDestroy = true;
        for (int i = 0; i < s.Data.spriteWaves.Length; i++)
        {
            s.Manager.ListWaveOrbit.Add(new WaveOrbit { orbit = orbits });
        }
    }

    static GameObject Orbit(string name, float duration, params Vector3[] wps)
    {
        GameObject go = Go(name);
        Path(go, duration, wps);
        go.AddComponent<OrBit>().MainOrbit = go.GetComponent<DOTweenPath>();
        return go;
    }

    static DOTweenPath Path(GameObject go, float duration, params Vector3[] wps)
    {
        DOTweenPath path = go.AddComponent<DOTweenPath>();
        path.wps = new List<Vector3>(wps);
        path.duration = duration;
        return path;
    }

    /// <summary>Trigger edges just outside the view (half extents 2.8 x 5) that return shots, coins and
    /// items to the pool; the top one lets items and coins come in.</summary>
    static void Boundaries()
    {
        Edge("TopBoundary", 0, 7, 12, 1).topBoundary = true;
        Edge("BottomBoundary", 0, -6.5f, 12, 1);
        Edge("LeftBoundary", -3.8f, 0, 1, 20);
        Edge("RightBoundary", 3.8f, 0, 1, 20);
    }

    static BoundaryController Edge(string name, float x, float y, float w, float h)
    {
        GameObject go = Go(name);
        go.transform.position = new Vector3(x, y, 0);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = true;
        return go.AddComponent<BoundaryController>();
    }

    /// <summary>The player: child 0 the canvas of item buttons, child 1 the ships (hidden at the win);
    /// its bars, texts and effects.</summary>
    static void PlayerObject(LevelScene s)
    {
        GameObject go = Go("Player");
        go.tag = Tags.player;
        go.transform.position = new Vector3(0, -8, 0);
        Player p = s.Player = go.AddComponent<Player>();
        p._myCollider = go.AddComponent<CapsuleCollider2D>();
        p._myCollider.size = new Vector2(0.6f, 0.8f);
        p._myCollider.isTrigger = true;
        go.AddComponent<Rigidbody2D>().isKinematic = true;

        GameObject canvas = Go("CanvasPlayer", go);
        canvas.AddComponent<CanvasPlayerController>();
        p.CanvasPlayerController = canvas.AddComponent<Animator>();
        p.CanvasPlayerController.AddEvent("fadeout", 0.3f, "InActive");
        p._energy = Blank("energy");
        p._energy_emty = Blank("energy_empty");
        p.imgCountShieldUtil = Bar("ShieldUtil", canvas, 5);
        p.imgCountBomUtil = Bar("BomUtil", canvas, 5);
        p.imgCountDoubleCoinUtil = Bar("DoubleCoinUtil", canvas, 5);
        p.imgCountMagnetUtil = Bar("MagnetUtil", canvas, 5);

        GameObject ships = Go("Ships", go);
        p.ChosenShips = new List<GameObject>();
        p.listAnimator = new Animator[3];
        p.listMeshRenderers = new List<MeshRenderer>();
        p.AllWeapons = new List<AllWeapons>();
        for (int i = 0; i < 3; i++)
        {
            GameObject ship = s.Ships[i] = Go("Ship" + i, ships, false);
            ship.AddComponent<Medvedya.SpriteDeformerTools.SpriteDeformerAnimation>();
            ship.AddComponent<ChangeColorShip>().ListColors = new[] { Blank("ship" + i + " colour 0"), Blank("ship" + i + " colour 1"), Blank("ship" + i + " colour 2"), Blank("ship" + i + " colour 3") };
            p.listAnimator[i] = ship.AddComponent<Animator>();
            p.listMeshRenderers.Add(ship.AddComponent<MeshRenderer>());
            Go("Jet" + i, ship);
            p.ChosenShips.Add(ship);
            p.AllWeapons.Add(new AllWeapons());
        }
        p.prefab_pet = new List<GameObject>();
        p.HomingMissileWeapon = Go("HomingMissileWeapon", go, false);
        foreach (string name in new[] { "Shield", "particleMagnet", "_DoubleCoinEffect", "NuclearBom", "BoostEffect1", "BoostEffect2" })
        {
            typeof(Player).GetField(name).SetValue(p, Go(name, go, false));
        }
        p.m_explosion = Go("PlayerExplosion", go, false).AddComponent<ParticleSystem>();
        p.AddScoreEffect = Effect("AddScoreEffect");

        p.txtHealth = Label("txtHealth", s.Canvas);
        p.txtHealth.text = "100";
        p.healthBar = Go("HealthBar", s.Canvas).AddComponent<Slider>();
        p.healthBar.maxValue = 100;
        p.healthBar.value = 100;
        p.txtCoin = Label("txtCoin", s.Canvas);
        p.txtCoin.text = "0";
        p.txtScore = Label("txtScore", s.Canvas);
        p.txtScore.text = "0";
        p._levelWeaponSprite = Blank("level");
        p.LevelWeapons = new Image[11];
        for (int i = 0; i < p.LevelWeapons.Length; i++)
        {
            p.LevelWeapons[i] = Go("LevelWeapon" + i, s.Canvas).AddComponent<Image>();
        }
    }

    /// <summary>A row of count Image children (the special items' counters).</summary>
    static GameObject Bar(string name, GameObject parent, int count)
    {
        GameObject bar = Go(name, parent);
        for (int i = 0; i < count; i++)
        {
            Go(name + i, bar).AddComponent<Image>();
        }
        return bar;
    }

    /// <summary>A player shot: Bullet1 flying up, tag bullet_player, its hit effect.</summary>
    static GameObject Shot(string name, int levelBonus)
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = Tags.bullet_player;
        Trigger(go, 0.2f);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Bullet1 b = go.AddComponent<Bullet1>();
        b.Speed = 12;
        b.levelBonus = levelBonus;
        b.EffectExplore = Effect("BulletHit");
        return go;
    }

    /// <summary>The full-screen touch area (its pointer down/up reach the Player as an EventTrigger
    /// would), the start button and the hit warning.</summary>
    static void TouchAndStart(LevelScene s)
    {
        Go("CanvasToTouch", s.Canvas).AddComponent<TouchArea>().player = s.Player;
        Btn("btnStart", s.Canvas, s.Player.StartGame);
        Go("Warning", s.Canvas);
    }

    /// <summary>"ShopNow" (special items on sale before the start) with "ShopManager" and "IAP": per item a
    /// buy button showing the price and a counter bar, read as bar.parent.GetChild(0).GetChild(0).</summary>
    static void ShopNow(LevelScene s)
    {
        GameObject panel = Go("ShopNow", s.Canvas);
        ShopManager shop = Go("ShopManager").AddComponent<ShopManager>();
        shop._energy = s.Player._energy;
        shop._energy_emty = s.Player._energy_emty;
        shop.txtTotalCoin = Label("ShopNowCoin", panel);
        shop.imgCountShield = ShopItem(panel, "Shield", shop.BuyShield);
        shop.imgCountBom = ShopItem(panel, "Bom", shop.BuyBom);
        shop.imgCountDoubleCoin = ShopItem(panel, "DoubleCoin", shop.BuyDoubleCoin);
        shop.imgCountMagnet = ShopItem(panel, "Magnet", shop.BuyMagnet);
        s.IAP = Go("IAP").AddComponent<InAppPurchase>();
        s.IAP.m_player = s.Player;
        s.IAP.totalGoldtxt = shop.txtTotalCoin;
        Set(s.IAP, "_shopitem", shop);
    }

    static GameObject ShopItem(GameObject panel, string name, System.Action buy)
    {
        GameObject item = Go(name, panel);
        Label("Price" + name, Btn("Buy" + name, item, buy).gameObject);
        return Bar("Count" + name, item, 5);
    }

    /// <summary>The win, lose and revive dialogs (inactive) with their texts and buttons.</summary>
    static void Dialogs(LevelScene s)
    {
        Player p = s.Player;
        p.DialogWin = Go("DialogWin", s.Canvas, false);
        p.win_controller = Menu(p.DialogWin, s.UI, "Win");
        p.txtTotalCoinWin = Label("txtTotalCoinWin", p.DialogWin);
        p.txtTotalScoreWin = Label("txtTotalScoreWin", p.DialogWin);
        p.txtTotalHealth = Label("txtTotalHealth", p.DialogWin);
        p.DialogLose = Go("DialogLose", s.Canvas, false);
        p.lose_controller = Menu(p.DialogLose, s.UI, "Lose");
        p.txtTotalCoinLose = Label("txtTotalCoinLose", p.DialogLose);
        p.txtTotalScoreLose = Label("txtTotalScoreLose", p.DialogLose);
        Set(s.UI, "MenuWin", p.DialogWin);
        p.DialogRevive = Go("DialogRevive", s.Canvas, false);
        ReviveController revive = p.DialogRevive.AddComponent<ReviveController>();
        revive.txtTime = Label("txtReviveTime", p.DialogRevive);
        revive.black = Go("ReviveBlack", s.Canvas, false);
        p.DialogRevive.AddComponent<Animator>().AddEvent("Revivehide", 0.5f, "InActive");
        s.IAP.m_revive = revive;
        s.UI._admob = Go("AdmobManager").AddComponent<AdmobManager>();
        s.UI._admob.m_player = p;
        s.UI._admob.m_revive = revive;
    }

    /// <summary>A win/lose dialog's MenuController and its buttons map, shop, restart (named e.g.
    /// "WinMap"), hidden until the "win_button_show" clip switches them on; that clip also starts the
    /// Shop's hints, and the x2 button shakes.</summary>
    static MenuController Menu(GameObject dialog, UIManager ui, string prefix)
    {
        dialog.AddComponent<AudioSource>();
        Animator anim = dialog.AddComponent<Animator>();
        anim.AddEvent("win_button_show", 0.3f, "PlaySwooshEffect");
        anim.AddEvent("win_button_show", 0.6f, "shakeX2button");
        anim.AddEvent("win_button_show", 0.6f, "playTutorial");
        MenuController menu = dialog.AddComponent<MenuController>();
        menu.black = Go(prefix + "Black", dialog.transform.parent.gameObject, false);
        menu.x2_animator = Go(prefix + "X2", dialog).AddComponent<Animator>();
        foreach (string name in new[] { "map", "shop", "restart" })
        {
            Button b = Btn(prefix + char.ToUpper(name[0]) + name.Substring(1), dialog, () => ui.MenuWinLoseClickEvent(name));
            b.gameObject.SetActive(false);
            anim.AddActive("win_button_show", 0f, b.gameObject);
        }
        return menu;
    }

    /// <summary>Enemy prefabs 0 to 3 (ordinary: plain, flipped, shield-rotating, not rotating) with their
    /// shared shot, coin spawner and explosion; slots up to 26 stay empty for the special enemies.</summary>
    static void EnemyPrefabs(LevelScene s)
    {
        s.EnemyShot = EnemyShot("BulletEnemy", 4);
        for (int i = 0; i < 3; i++)
        {
            s.EnemyShotsV2[i] = EnemyShot("BulletEnemyV2_" + i, 5 + i);
        }
        s.Explosion = Effect("EnemyExplosion");
        SpawnCoin coins = Host.Prefab(Go("CoinSpawner")).AddComponent<SpawnCoin>();
        coins.coins = new[] { Coin("Gold", Coins.coin_type.gold), Coin("Silver", Coins.coin_type.silver), Coin("Copper", Coins.coin_type.copper) };
        s.CoinSpawner = coins.gameObject;
        s.Data.EnemyPrefabs = new List<GameObject>(new GameObject[27]);
        s.Data.EnemyPrefabs[0] = EnemyPrefab(s, "Enemy0");
        s.Data.EnemyPrefabs[1] = EnemyPrefab(s, "Enemy1");
        s.Data.EnemyPrefabs[1].GetComponent<Enemy>().EnemyFlip = true;
        s.Data.EnemyPrefabs[2] = EnemyPrefab(s, "Enemy2");
        s.Data.EnemyPrefabs[2].GetComponent<Enemy>().Shield0 = true;
        s.Data.EnemyPrefabs[3] = EnemyPrefab(s, "Enemy3");
        s.Data.EnemyPrefabs[3].GetComponent<Enemy>().noRotate = true;
    }

    /// <summary>An ordinary enemy prefab: tag chicken, trigger collider, Enemy with the level's shots,
    /// explosion and coin spawner.</summary>
    static GameObject EnemyPrefab(LevelScene s, string name)
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = Tags.chicken;
        Trigger(go, 0.6f);
        Enemy e = go.AddComponent<Enemy>();
        e.BulletEnemy = s.EnemyShot;
        e.BulletEnemyv2 = s.EnemyShotsV2;
        e._explosion = s.Explosion;
        e.prefab_spawncoin = s.CoinSpawner.GetComponent<SpawnCoin>();
        return go;
    }

    static GameObject EnemyShot(string name, float speed)
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = Tags.bulletenemy;
        Trigger(go, 0.2f);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<BulletEnemy>().speed = speed;
        return go;
    }

    static GameObject Coin(string name, Coins.coin_type type)
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = Tags.coin;
        go.AddComponent<CircleCollider2D>().radius = 0.2f;
        go.AddComponent<Rigidbody2D>();
        Coins c = go.AddComponent<Coins>();
        c.type = type;
        c._audioGetCoin = Host.Prefab(Go("CoinSound"));
        c._audioGetCoin.AddComponent<AudioSource>();
        c._audioGetCoin.AddComponent<AudioShootPool>();
        return go;
    }

    /// <summary>Item prefabs 0 to 8: weapon1-5, thunder, upgrade, super power, health.</summary>
    static void ItemPrefabs(LevelScene s)
    {
        ItemManager.ItemType[] types =
        {
            ItemManager.ItemType.weapon1, ItemManager.ItemType.weapon2, ItemManager.ItemType.weapon3,
            ItemManager.ItemType.weapon4, ItemManager.ItemType.weapon5, ItemManager.ItemType.weapomthunder,
            ItemManager.ItemType.upgrade, ItemManager.ItemType.supperpower, ItemManager.ItemType.health,
        };
        s.Data.ItemPrefabs = new List<GameObject>();
        foreach (ItemManager.ItemType type in types)
        {
            GameObject go = Host.Prefab(Go("Item_" + type));
            go.tag = Tags.item;
            Trigger(go, 0.3f);
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            go.AddComponent<ItemManager>().TypeOfItem = type;
            s.Data.ItemPrefabs.Add(go);
        }
    }

    static void Trigger(GameObject go, float radius)
    {
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = true;
    }

    /// <summary>A short-lived effect prefab (DespawnExplosion).</summary>
    static GameObject Effect(string name)
    {
        GameObject go = Host.Prefab(Go(name));
        go.AddComponent<DespawnExplosion>().lifeTime = 0.5f;
        return go;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }
}

/// <summary>Host side of CanvasToTouch's EventTrigger: pointer down and up on the full-screen touch area
/// call Player.GetTouchDown and GetTouchUp.</summary>
public class TouchArea : MonoBehaviour
{
    public Player player;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            player.GetTouchDown();
        }
        if (Input.GetMouseButtonUp(0))
        {
            player.GetTouchUp();
        }
    }
}

/// <summary>Host side of an Animator's default state: each time its object is switched on, the state
/// plays from its start, as Unity's animator does.</summary>
public class DefaultState : MonoBehaviour
{
    public string state;

    void OnEnable()
    {
        GetComponent<Animator>().Play(state, 0, 0f);
    }
}
