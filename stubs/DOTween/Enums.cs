// Replacement for DOTween (DG.Tweening): the enums and delegates that the game's scripts name.
namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public enum Ease { Linear, InOutQuad, InOutSine, OutCubic, OutQuad, OutSine }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    // The look-at of a path turns the object about z in both modes: the game is 2D.
    public enum PathMode { Full3D, TopDown2D }

    // Fast: the shortest way to the end rotation.
    public enum RotateMode { Fast }

    public enum AxisConstraint { None }

    public enum LogBehaviour { ErrorsOnly }
}

namespace DG.Tweening.Plugins.Options
{
    // Enemy orbits: None looks along the path with the default forward (no turn in 2D), ToPath
    // faces the sprite's left along the path.
    public enum OrientType { None, ToPath }

    public struct VectorOptions { internal bool snapping; }
    public struct QuaternionOptions { }
    public struct ColorOptions { }

    public struct PathOptions
    {
        internal bool lookAt;
        internal float lookAhead;
        internal UnityEngine.Vector3 forward;
    }
}
