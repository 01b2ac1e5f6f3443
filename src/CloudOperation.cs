/*
 * A zoomable object that scales a wind particle system with its size and, on the first zoom in
 * that reaches size 2, flattens every sand heap over eight seconds.
 */
using DG.Tweening;
using UnityEngine;

public class CloudOperation : Operation
{
    public ParticleSystem wind;
    ParticleSystem.MainModule main;
    ParticleSystem.EmissionModule emission;
    public Transform[] sandHeaps;
    bool isPlay;
    void Start()
    {
        emission = wind.emission;
        main = wind.main;
    }

    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
        SetWind(currentSize);

        if (isPlay == false && zoomType == ZoomType.In && currentSize == 2)
        {
            foreach (var item in sandHeaps)
            {
                item.DOScaleY(0,8);
            }
            isPlay = true;
        }
    }

    private void SetWind(int force)
    {
        // At sizes 0, 1 and 2 this gives a start speed of 3, 5 and 7 and an emission of 1, 4 and 7
        // per second.
        main.startSpeed = 3 + force * 2;
        emission.rateOverTime = 1 + force * 3;

    }
}
