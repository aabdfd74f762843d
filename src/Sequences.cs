using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// When Insert runs, Duration() is 2 s, so the x move of 4 spans the whole sequence. Four yoyo
    /// loops end back at the start state.
    /// </summary>
    void Start()
    {
        // Create the sequence
        Sequence mySequence = DOTween.Sequence();
        // Add a movement tween at the beginning
        mySequence.Append(target.DOMoveY(2, 1));
        // Join an animation to the previous one
        mySequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        // Append a scale animation
        mySequence.Append(target.DOScaleY(0.2f, 1));
        // Also insert a relative movement tween at the beginning
        mySequence.Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative());
        // Play the sequence four times back and forth
        mySequence.SetLoops(4, LoopType.Yoyo);
    }
}
