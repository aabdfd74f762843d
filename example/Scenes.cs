// The scenes Unity would load, built in code: the fewest objects and Inspector values that the scripts
// read. One builder per scene (Scenes.<Name>.cs); Register gives Host each builder by scene name.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        Host.AddScene("Loading", Loading);
        Host.AddScene("Home", Home);
        Host.AddScene("Map", Map);
        Host.AddScene("Shop", Shop);
        for (int n = 1; n <= 29; n++) { int level = n; Host.AddScene("level" + level, () => Level(level)); }
    }

    /// <summary>Build index 0: the game's loader (TestCrash, active: its Start loads "Home") and the
    /// objects that live across scenes.</summary>
    static void Loading()
    {
        MainCamera();
        LoadingObject(true);
        SoundManager sound = Go("SoundManager").AddComponent<SoundManager>();
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
        {
            if (f.FieldType == typeof(AudioSource))
            {
                f.SetValue(sound, Go(f.Name, sound.gameObject).AddComponent<AudioSource>());
            }
            else if (f.FieldType == typeof(GameObject) && !f.IsStatic)
            {
                f.SetValue(sound, Host.Prefab(Go(f.Name)));
            }
        }
        Go("FireBaseLogEvent").AddComponent<FireBaseLogEvent>();
    }

    /// <summary>The loading object every scene has: TestCrash and the "CloseLoading" curtain. Inactive in
    /// a scene, the scene-change helpers switch it on after naming the next scene.</summary>
    static GameObject LoadingObject(bool active = false)
    {
        GameObject go = Go("Loading", null, active);
        go.AddComponent<Animator>();
        TestCrash loader = go.AddComponent<TestCrash>();
        Set(loader, "_loadingBar", Go("LoadingBar", go).transform);
        Set(loader, "_endBar", Go("EndBar", go).transform);
        Set(loader, "_bugLoading", Go("BugLoading", go).transform);
        return go;
    }

    /// <summary>Every scene's camera: orthographic, tagged MainCamera, at the origin.</summary>
    static Camera MainCamera()
    {
        GameObject go = Go("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        Camera cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 5;
        return cam;
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent = null)
    {
        return Go(name, parent).AddComponent<Text>();
    }

    static Button Btn(string name, GameObject parent, System.Action onClick)
    {
        Button b = Go(name, parent).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A tap target: a box collider on the layer and the ButtonSelectedName code.</summary>
    static GameObject Hit(string name, GameObject parent, int layer, int code, float x = 0, float y = 0)
    {
        GameObject go = Go(name, parent);
        go.layer = layer;
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<ButtonSelectedName>().name = code;
        return go;
    }

    /// <summary>Sets a private [SerializeField] as the Inspector would.</summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
