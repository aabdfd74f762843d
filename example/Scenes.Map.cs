// The "Map" scene: the level map (MapManager, CameraMovement on the map root), its texts, the level-11
// bonus countdown, the home and shop buttons (UIManager, MapScene) and the loading object.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The layer of the level colliders (MapManager.levelmask).</summary>
    const int LevelLayer = 8;

    static void Map()
    {
        Transform cam = MainCamera().transform;
        GameObject loading = LoadingObject();
        GameObject root = Go("Map");
        MapManager map = Go("MapManager").AddComponent<MapManager>();
        map.levelmask = 1 << LevelLayer;
        map.loadingobject = loading;
        map.Cointxt = Label("Cointxt");
        map.HighScoretxt = Label("HighScoretxt");
        // Level n stands at y = 2n - 5 on the map, left and right in turn; child 0 is the open look
        // with the tap collider, child 1 the locked look.
        for (int n = 1; n <= 30; n++)
        {
            GameObject level = Go("Level" + n, root);
            level.transform.position = new Vector3(n % 2 == 0 ? 1 : -1, 2 * n - 5, 0);
            Hit("Open" + n, level, LevelLayer, n, level.transform.position.x, level.transform.position.y);
            Go("Locked" + n, level, false);
            map.ListLevel.Add(level);
        }
        GameObject countdown = Go("TimeCountDown", map.ListLevel[10], false);
        Set(map, "TimeCountDownGameobject", countdown);
        Set(map, "hoursText", Label("hoursText", countdown));
        Set(map, "minuteText", Label("minuteText", countdown));
        Set(map, "secondsText", Label("secondsText", countdown));

        CameraMovement move = root.AddComponent<CameraMovement>();
        move._maplevel = map;
        move.StartMap = Bound("StartMap", root, -2);
        move.EndMap = Bound("EndMap", root, 60);
        Set(move, "_map2", Go("Map2", root).AddComponent<SpriteRenderer>());
        Set(move, "cameraTranform", cam);
        // The phase-2 map fades in as the map scrolls from StartPhase2 to EndPhase2 past the camera.
        Transform phase2 = Go("StartPhase2", root).transform;
        phase2.position = new Vector3(0, 25, 0);
        Set(move, "startPhase2", phase2);
        phase2 = Go("EndPhase2", root).transform;
        phase2.position = new Vector3(0, 35, 0);
        Set(move, "endPhase2", phase2);

        UIManager ui = Go("UIManager").AddComponent<UIManager>();
        ui.MapScene = true;
        ui.loadingobject = loading;
        Btn("home", ui.gameObject, () => ui.MapClickEvent("home"));
        Btn("shop", ui.gameObject, () => ui.MapClickEvent("shop"));
    }

    /// <summary>A map bound: a 4.8 x 4 box centred at height y.</summary>
    static BoxCollider2D Bound(string name, GameObject parent, float y)
    {
        GameObject go = Go(name, parent);
        go.transform.position = new Vector3(0, y, 0);
        go.transform.localScale = new Vector3(4.8f, 4, 1);
        return go.AddComponent<BoxCollider2D>();
    }
}
