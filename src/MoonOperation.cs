/*
 * A zoomable moon that rescales the sea and the ship to the array entries for its current size,
 * and on a zoom in reaching size 2 shows the charge object while the ship is active.
 */
using DG.Tweening;
using UnityEngine;

public class MoonOperation : Operation
{
    public Transform seaTra;
    public Transform shipTra;
    public GameObject chargeObj;
    public Vector3[] seaScaleVec3;
    public Vector3[] shipScaleVec3;

    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
        seaTra.transform.DOScale(seaScaleVec3[currentSize],0.1f);
        shipTra.transform.DOScale(shipScaleVec3[currentSize], 0.1f);

        if(zoomType == ZoomType.In && currentSize == 2)
        {
            if (shipTra.gameObject.activeSelf == true && chargeObj.activeSelf==false)
            {
                chargeObj.SetActive(true);

            }
        }
    }
}
