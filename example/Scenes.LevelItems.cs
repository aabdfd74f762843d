// The level scene's part for items and menus: the special item buttons on the player's canvas
// and the bomb they set off, the pause button with the pause, quit and restart menus, the revive
// dialog's buy and watch-ad buttons, and the win dialog's watch-ad x2 button (used once: it hides).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void LevelItemsAndMenus(LevelScene s)
    {
        Player p = s.Player;
        GameObject canvas = p.transform.GetChild(0).gameObject;
        Btn("UseShield", canvas, p.UseShield);
        Btn("UseMagnet", canvas, p.UseMagnet);
        Btn("UseDoubleCoin", canvas, p.UseDoubleCoin);
        Btn("UseBom", canvas, p.UseBom);
        NuclearBom(p.NuclearBom);
        PauseMenus(s);
        Btn("ReviveBuy", p.DialogRevive, s.IAP.ReviveClick);
        Btn("ReviveAd", p.DialogRevive, () => s.UI._admob.ShowRewardVideo("revive"));
        GameObject x2 = p.win_controller.x2_animator.gameObject;
        x2.AddComponent<Button>().onClick.AddListener(() =>
        {
            s.UI._admob.ShowRewardVideo("x2coin");
            x2.SetActive(false);
        });
    }

    /// <summary>The bomb: a trigger over the whole view with its own kinematic body (so its touches
    /// stay its own), whose clip ends it after a second.</summary>
    static void NuclearBom(GameObject bom)
    {
        bom.AddComponent<ActiveNuclearBom>()._specialItemManager = GameObject.Find("SpecialItemManager").GetComponent<SpecialItemManager>();
        BoxCollider2D area = bom.AddComponent<BoxCollider2D>();
        area.size = new Vector2(8, 14);
        area.offset = new Vector2(0, 3);
        area.isTrigger = true;
        bom.AddComponent<Rigidbody2D>().isKinematic = true;
        bom.AddComponent<Animator>().AddEvent("explode", 1f, "InActive");
        bom.AddComponent<DefaultState>().state = "explode";
    }

    /// <summary>The pause button, and the pause, quit and restart menus (inactive) with their buttons
    /// wired to UIManager.MenuPauseClickEvent. Each menu's "hide" clip leaves it inactive: the quit and
    /// restart menus through CanvasPlayerController.InActive, the pause menu through the event
    /// LevelClickEvent("continue"), which also sets the time back to normal.</summary>
    static void PauseMenus(LevelScene s)
    {
        UIManager ui = s.UI;
        Btn("btnPause", s.Canvas, () => ui.MenuPauseClickEvent("pause"));
        GameObject pause = ui.menuPause2 = Panel("MenuPause", s.Canvas, "LevelClickEvent");
        pause.AddComponent<ClipEvent>().Set(ui, "continue");
        GameObject quit = Panel("MenuQuit", s.Canvas, "InActive");
        GameObject restart = Panel("MenuRestart", s.Canvas, "InActive");
        quit.AddComponent<CanvasPlayerController>();
        restart.AddComponent<CanvasPlayerController>();
        // opened and closed while the time is stopped, they animate in unscaled time
        quit.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        restart.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        Set(ui, "MenuPause", pause);
        Set(ui, "MenuQuit", quit);
        Set(ui, "MenuRestart", restart);
        Set(ui, "offsoundPause", Go("PauseSoundOff", pause, false));
        Set(ui, "offmusicPause", Go("PauseMusicOff", pause, false));
        Set(ui, "MoveType1Pause", MenuButton(pause, "PauseMoveType1", ui, "movetype1").AddComponent<Image>());
        Set(ui, "MoveType2Pause", MenuButton(pause, "PauseMoveType2", ui, "movetype2").AddComponent<Image>());
        MenuButton(pause, "PauseResume", ui, "resume");
        MenuButton(pause, "PauseSound", ui, "sound");
        MenuButton(pause, "PauseMusic", ui, "music");
        MenuButton(pause, "PauseHome", ui, "home");
        MenuButton(pause, "PauseRestart", ui, "restart");
        MenuButton(quit, "QuitOk", ui, "okquit");
        MenuButton(quit, "QuitCancel", ui, "cancelquit");
        MenuButton(restart, "RestartOk", ui, "okrestart");
        MenuButton(restart, "RestartCancel", ui, "cancelrestart");
    }

    /// <summary>An inactive menu whose animator starts on "show" each time it is switched on; the end
    /// of its "hide" clip sends method.</summary>
    static GameObject Panel(string name, GameObject parent, string method)
    {
        GameObject go = Go(name, parent, false);
        go.AddComponent<Animator>().AddEvent("hide", 0.05f, method);
        go.AddComponent<DefaultState>().state = "show";
        return go;
    }

    static GameObject MenuButton(GameObject menu, string name, UIManager ui, string eventName)
    {
        return Btn(name, menu, () => ui.MenuPauseClickEvent(eventName)).gameObject;
    }
}

/// <summary>Host side of an animation event that passes a string: the clip's event calls
/// UIManager.LevelClickEvent with its argument.</summary>
public class ClipEvent : MonoBehaviour
{
    UIManager ui;
    string argument;

    public void Set(UIManager target, string arg)
    {
        ui = target;
        argument = arg;
    }

    void LevelClickEvent()
    {
        ui.LevelClickEvent(argument);
    }
}
