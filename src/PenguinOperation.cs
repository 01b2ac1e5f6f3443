/*
 * A zoomable penguin that moves floneTra to a height equal to its size, and at size 2 reveals a
 * hidden charge with a success sound.
 */
using DG.Tweening;
using UnityEngine;

public class PenguinOperation : Operation
{
    public Transform floneTra;
    public GameObject charge;

    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
        floneTra.DOMoveY(currentSize, 1);

        if (currentSize == 2 && charge.activeSelf==false)
        {
            charge.SetActive(true);
            MonoSingleton<AudioController>.Instance.AudioPlay("Correct", "CorrectSound");
        }
    }
}
