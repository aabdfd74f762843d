// Stand-in for the Medvedya SpriteDeformer plugin (a sprite-mesh renderer): keeps the points, bounds and sprite-to-local mapping; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Medvedya.SpriteDeformerTools
{
    // A mesh point: spritePosition in the sprite's 0..1 space, moved by offset2d, tinted by color.
    public class SpritePoint
    {
        public Vector2 spritePosition;
        public Vector2 offset2d;
        public Color color = Color.white;

        public SpritePoint(float x, float y) { spritePosition = new Vector2(x, y); }
    }

    public class SpriteDeformer : MonoBehaviour
    {
        readonly List<SpritePoint> pointList = new List<SpritePoint>();

        public Sprite sprite { get; set; }
        public Material material { get; set; }
        public Bounds bounds { get; set; }
        public IList<SpritePoint> points => pointList;

        // Set when offsets or colours changed; the mesh rebuild clears them.
        public bool dirty_offset, dirty_color;

        // Sprites here carry no size: a sprite spans one unit, centred on the object.
        public Vector3 SpritePositionToLocal(Vector2 spritePosition) =>
            new Vector3(spritePosition.x - 0.5f, spritePosition.y - 0.5f, 0f);

        // The four corners, and the bounds around them.
        public void SetRectanglePoints()
        {
            pointList.Clear();
            pointList.Add(new SpritePoint(0f, 0f));
            pointList.Add(new SpritePoint(1f, 0f));
            pointList.Add(new SpritePoint(1f, 1f));
            pointList.Add(new SpritePoint(0f, 1f));
            bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
        }

        public void AddPoint(SpritePoint point) => pointList.Add(point);

        // Nothing is drawn: rebuilding the mesh only takes the changes.
        public void UpdateMeshImmediate() { dirty_offset = false; dirty_color = false; }

        void LateUpdate()
        {
            if (dirty_offset || dirty_color) UpdateMeshImmediate();
        }
    }

    public class SpriteDeformerStatic : SpriteDeformer { }

    public class SpriteDeformerAnimation : SpriteDeformer { }
}
