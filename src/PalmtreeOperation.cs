/*
 * A zoomable palm tree that, the first time a zoom out reaches size 0, shrinks its leaves, raises
 * the water over 3.6 seconds, and plays the vapour particles and a sizzling sound, once only.
 */
using DG.Tweening;
using UnityEngine;

public class PalmtreeOperation : Operation
{
    bool isPlay;
    public Transform water;
    public Transform leafes;
    public ParticleSystem vapour;
    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
        if (isPlay==false)
        {
            if (zoomType == ZoomType.Out && currentSize == 0)
            {
                leafes.DOScale(new Vector3(0.6f, 0.6f, 0.6f), 3.6f);
                water.DOMoveY(1.7f, 3.6f);
                vapour.Play();
                MonoSingleton<AudioController>.Instance.AudioPlay("SizzlingWater", "SizzlingWater");
                isPlay = true;
            }
        }
    }
}
