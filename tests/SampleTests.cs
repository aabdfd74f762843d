// The first commit's sample scripts, each run in the frame loop on an object that carries it.
using System.Linq;
using Medvedya.SpriteDeformerTools;
using UnityEngine;
using Xunit;

public class SampleTests : World
{
    // The samples need no scene: an empty world, so the start's arrival at Home unloads nothing of theirs.
    public SampleTests()
    {
        // C# runs the base World constructor first, so this reset clears what its session start
        // set up.
        Host.Reset();
    }

    /// <summary>
    /// Makes an object named after the component, adds T and lets set configure it inside
    /// Host.Build; go is filled in that callback, so the return needs Build to run it before
    /// returning.
    /// </summary>
    static GameObject Carrier<T>(System.Action<T> set) where T : MonoBehaviour
    {
        GameObject go = null;
        Host.Build(() => set((go = new GameObject(typeof(T).Name)).AddComponent<T>()));
        return go;
    }

    [Fact]
    public void BasicsMovesBothCubesBackAndForthFromWhereTheyStart()
    {
        Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
        a.position = new Vector3(1, 0, 0);
        Carrier<Basics>(s => { s.cubeA = a; s.cubeB = b; });
        // After one second each cube sits (-2, 2, 0) from where it started; after two, both are
        // back.
        Host.Run(1);
        Near(new Vector3(-1, 2, 0), a.position);
        Near(new Vector3(-2, 2, 0), b.position);
        Host.Run(1);
        Near(new Vector3(1, 0, 0), a.position);
        Near(Vector3.zero, b.position);
    }

    [Fact]
    public void SequencesMovesRotatesAndScalesThenPlaysBack()
    {
        Transform t = new GameObject("Target").transform;
        Carrier<Sequences>(s => s.target = t);
        // Two seconds reach position (4, 2, 0), scale y 0.2 and yaw 135; two more return position
        // and scale.
        Host.Run(2);
        Near(new Vector3(4, 2, 0), t.position);
        Assert.Equal(0.2f, t.localScale.y, 3);
        Assert.Equal(135f, t.eulerAngles.y, 1);
        Host.Run(2);
        Near(Vector3.zero, t.position);
        Assert.Equal(1f, t.localScale.y, 3);
    }

    [Fact]
    public void SpriteDeformerExampleCirclesItsCentrePointAndFadesItsColour()
    {
        GameObject go = Carrier<EXAMPLE_createSpriteDeformer>(s => { });
        Host.Frame();
        Host.Run(0.5f);
        SpritePoint centre = go.GetComponent<SpriteDeformerStatic>().points.Last();
        float t = Time.time;
        Assert.Equal(new Vector2(0.5f, 0.5f), centre.spritePosition);
        // Expected values use Time.time after the runs: a circle of radius 0.3 around the centre,
        // and red from Color.Lerp, which clamps t at 1.
        Assert.Equal(Mathf.Cos(t) * 0.3f, centre.offset2d.x, 3);
        Assert.Equal(Mathf.Sin(t) * 0.3f, centre.offset2d.y, 3);
        Assert.Equal(Color.Lerp(Color.blue, Color.red, t).r, centre.color.r, 3);
    }
}
