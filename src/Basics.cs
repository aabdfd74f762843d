using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    /// <summary>
    /// SetRelative makes each target an offset of (-2, 2, 0) from the start. Both cubes loop back
    /// and forth forever.
    /// </summary>
    void Start()
    {
        // Safe mode is on, and only errors are logged.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Move cubeA back and forth, relatively, looping infinitely
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().
            SetLoops(-1, LoopType.Yoyo);
            // Move cubeB back and forth to the same place though using a To tween
            DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
            .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
