/*
 * A zoomable snowman that shows its charge at its own position on reaching size 2. On the second
 * FormSnowman call it appears at the given position in place of the snowball object.
 */
using UnityEngine;
using DG.Tweening;
public class SnowmanOperation : Operation
{
    public GameObject charge;
    public GameObject snowballObj;
    int snowball;

    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);

        if (currentSize == 2 && charge.activeSelf == false)
        {
            charge.SetActive(true);
            charge.transform.position = transform.position;
        }
    }

    public void FormSnowman(Transform tra)
    {
        snowball++;
        if (snowball == 2)
        {
            transform.position = tra.position;
            gameObject.SetActive(true);
            snowballObj.SetActive(false);
        }
    }
}
