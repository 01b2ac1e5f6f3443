/*
 * A chest-like generator. While it has fewer than three batteries, zooming in from size 1 opens
 * the lid and zooming out from size 2 closes it before the size changes. The third
 * OnStartGenerator call shakes the battery, lowers the stone cube and plays the attached sound,
 * after which zooming does nothing.
 */
using DG.Tweening;
using UnityEngine;

public class GeneratorOperation : Operation
{
    public GameObject OpenLid;
    public GameObject CloseLid;
    public Transform generatorBatteryTra;
    public Transform stoneCubeTra;

    int battery;

    public override void OnZoom(ZoomType zoomType)
    {
        if (battery!=3)
        {
            if (zoomType == ZoomType.In)
            {
                if (currentSize == 1)
                {
                    OpenLid.SetActive(true);
                    CloseLid.SetActive(false);
                    MonoSingleton<AudioController>.Instance.AudioPlay("ChestOpen", "ChestOpen");
                }

            }
            else if (zoomType == ZoomType.Out && currentSize == 2)
            {
                CloseLid.SetActive(true);
                OpenLid.SetActive(false);
                MonoSingleton<AudioController>.Instance.AudioPlay("ChestClose", "ChestClose");
            }
            Zoom(zoomType);
        }
        
    }
    public void OnStartGenerator()
    {
        battery++;
        if (battery==3)
        {
            generatorBatteryTra.DOShakeScale(27, 0.1f, 10, 0, false);
            stoneCubeTra.DOMoveY(-2,2);
            GetComponent<AudioSource>().Play();
        }
    }
}
