// Replacement for DOTween's DOTweenPath component: the path settings that the scripts read; it plays nothing by itself.
using System.Collections.Generic;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1f;
        public float delay;
        public AnimationCurve easeCurve;
        public int loops = 1;
        public LoopType loopType;
        public PathType pathType = PathType.CatmullRom;
        public PathMode pathMode;
        public int pathResolution = 10;
        public bool isClosedPath;
        public OrientType orientType;
    }
}
