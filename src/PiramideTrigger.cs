/*
 * When a placement is accepted, raises piramideTra to a height of 2.3 over one second and plays a
 * sound.
 */
using DG.Tweening;
using UnityEngine;

public class PiramideTrigger : Trigger
{
    public Transform piramideTra;

    public override void OnDispose()
    {
        piramideTra.DOMoveY(2.3f, 1);
        AudioController.Instance.AudioPlay("Correct", "CorrectSound");
    }
}
