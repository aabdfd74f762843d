/*
 * Builds a SpriteDeformerStatic at runtime from a sprite and material, adds a center point to its
 * rectangle points, and then moves and recolors that point every frame. Start must run first,
 * because Update uses both fields it sets.
 */
using UnityEngine;
using Medvedya.SpriteDeformerTools;
public class EXAMPLE_createSpriteDeformer : MonoBehaviour
{
    public Sprite sprite;
    public Material material;

    SpriteDeformerStatic mySprite;
    SpritePoint centerPoint;

    void Start()
    {
        mySprite = this.gameObject.AddComponent<SpriteDeformerStatic>();
        mySprite.sprite = sprite;
        mySprite.material = material;
        mySprite.SetRectanglePoints();

        centerPoint = new SpritePoint(0.5f, 0.5f);
        mySprite.AddPoint(centerPoint);
        // The bounds are widened to hold every point's local position, so the new center point
        // lies inside them as well as the corners.
        Bounds newbounds = mySprite.bounds;
        foreach (SpritePoint p in mySprite.points)
        {
            newbounds.Encapsulate(mySprite.SpritePositionToLocal(p.spritePosition));
        }
        mySprite.bounds = newbounds;

        mySprite.UpdateMeshImmediate();
    }

    void Update()
    {
        // The center point circles at radius 0.3 and makes one full turn about every 6.28 seconds.
        centerPoint.offset2d = new Vector2(Mathf.Cos(Time.time), Mathf.Sin(Time.time)) * 0.3f;
        // Each change is paired with its dirty flag: offset with dirty_offset and color with
        // dirty_color.
        mySprite.dirty_offset = true;

        // PingPong goes from 0 to 1 and back every 2 seconds, so the color swings between blue and
        // red.
        float pingPong = Mathf.PingPong(Time.time, 1);
        centerPoint.color = Color.Lerp(Color.blue, Color.red, pingPong);
        mySprite.dirty_color = true;
    }
}
