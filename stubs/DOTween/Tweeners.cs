// Replacement for DOTween (DG.Tweening): the kinds of tween the game's scripts start, and the waypoint path.
using System;
using System.Collections.Generic;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    sealed class VectorTweener : TweenerCore<Vector3, Vector3, VectorOptions>
    {
        internal override void Startup()
        {
            startValue = getter();
            if (isRelative) endValue += startValue;
        }

        internal override void Apply(float e)
        {
            Vector3 v = startValue + (endValue - startValue) * e;
            if (plugOptions.snapping) v = new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z));
            setter(v);
        }
    }

    // Turns from the start rotation to the end angles the shortest way.
    sealed class QuaternionTweener : TweenerCore<Quaternion, Vector3, QuaternionOptions>
    {
        Quaternion from, to;

        internal override void Startup()
        {
            from = getter();
            to = Quaternion.Euler(endValue);
        }

        internal override void Apply(float e) => setter(Quaternion.Slerp(from, to, e));
    }

    sealed class ColorTweener : TweenerCore<Color, Color, ColorOptions>
    {
        internal override void Startup() => startValue = getter();

        internal override void Apply(float e)
        {
            Color a = startValue, b = endValue;
            setter(new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e));
        }
    }

    // Runs from the object's position through the waypoints at a steady speed along the path.
    sealed class PathTweener : TweenerCore<Vector3, Path, PathOptions>
    {
        internal Transform transform;
        internal bool local;

        internal override void Startup() => endValue.Build(getter());

        internal override void Apply(float e)
        {
            Vector3 p = endValue.Point(e);
            setter(p);
            if (!plugOptions.lookAt) return;
            // Turns about z so that the forward direction points along the path.
            Vector3 f = plugOptions.forward;
            if (f.x * f.x + f.y * f.y < 1e-8f) return;
            float ahead = Mathf.Max(plugOptions.lookAhead, 0.001f);
            Vector3 dir = e + ahead <= 1f || endValue.closed
                ? endValue.Point((e + ahead) % 1f) - p
                : p - endValue.Point(e - ahead);
            if (dir.x * dir.x + dir.y * dir.y < 1e-10f) return;
            float z = (Mathf.Atan2(dir.y, dir.x) - Mathf.Atan2(f.y, f.x)) * Mathf.Rad2Deg;
            if (local) transform.localRotation = Quaternion.Euler(0f, 0f, z);
            else transform.rotation = Quaternion.Euler(0f, 0f, z);
        }
    }

    // Shakes the position around where it starts and comes back there.
    sealed class ShakeTweener : Tweener
    {
        internal Transform transform;
        internal float strength, randomness;
        internal int vibrato;
        internal bool snapping, fadeOut;
        Vector3 start;
        Vector3[] offsets;

        internal override void Startup()
        {
            start = transform.position;
            int n = Mathf.Max(2, Mathf.RoundToInt(vibrato * duration));
            offsets = new Vector3[n + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int k = 1; k < n; k++)
            {
                // Each shake goes roughly back the other way, turned by up to `randomness` degrees.
                angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                float size = strength * (fadeOut ? 1f - (float)k / n : 1f);
                offsets[k] = new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0f) * size;
            }
        }

        internal override void Apply(float e)
        {
            float x = Mathf.Clamp01(e) * (offsets.Length - 1);
            int i = Mathf.Min((int)x, offsets.Length - 2);
            Vector3 v = start + offsets[i] + (offsets[i + 1] - offsets[i]) * (x - i);
            if (snapping) v = new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z));
            transform.position = v;
        }
    }
}

namespace DG.Tweening.Plugins.Core
{
    // A path from a start point through waypoints (back to the start when closed), Linear or
    // Catmull-Rom, measured along its length so that a tween moves along it at a steady speed.
    public sealed class Path
    {
        readonly Vector3[] wps;
        readonly PathType type;
        readonly int resolution;
        internal bool closed;
        Vector3[] pts;
        readonly List<float> lengths = new List<float>();

        internal Path(Vector3[] wps, PathType type, int resolution)
        {
            this.wps = wps;
            this.type = type;
            this.resolution = Mathf.Max(1, resolution);
        }

        internal void Build(Vector3 start)
        {
            var list = new List<Vector3> { start };
            list.AddRange(wps);
            if (closed) list.Add(start);
            pts = list.ToArray();
            // lengths[k]: length from the start to sample k, `Steps` samples a segment.
            lengths.Clear();
            lengths.Add(0f);
            Vector3 prev = start;
            for (int i = 0; i < pts.Length - 1; i++)
                for (int k = 1; k <= Steps; k++)
                {
                    Vector3 q = At(i, (float)k / Steps);
                    lengths.Add(lengths[lengths.Count - 1] + (q - prev).magnitude);
                    prev = q;
                }
        }

        int Steps => type == PathType.Linear ? 1 : resolution;

        internal Vector3 Point(float t)
        {
            if (pts.Length == 1) return pts[0];
            float d = Mathf.Clamp01(t) * lengths[lengths.Count - 1];
            int j = 0;
            while (j < lengths.Count - 2 && lengths[j + 1] < d) j++;
            float span = lengths[j + 1] - lengths[j];
            float u = (j % Steps + (span > 0f ? (d - lengths[j]) / span : 0f)) / Steps;
            return At(j / Steps, u);
        }

        // Point at u (0..1) of the segment from pts[i] to pts[i + 1].
        Vector3 At(int i, float u)
        {
            Vector3 p1 = pts[i], p2 = pts[i + 1];
            if (type == PathType.Linear) return p1 + (p2 - p1) * u;
            int last = pts.Length - 1;
            Vector3 p0 = i > 0 ? pts[i - 1] : closed ? pts[last - 1] : p1;
            Vector3 p3 = i + 2 <= last ? pts[i + 2] : closed ? pts[1] : p2;
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }
    }
}
