/*
 * A zoomable container holding showObj. Zooming in from size 1 opens the lid and places showObj
 * one unit above it, and zooming out from size 2 closes the lid and drops the reference. Lid
 * changes happen before the size step; once showObj is null, only the plain resize remains.
 */
using UnityEngine;


public class ShowOperation : Operation
{
    public GameObject openLid;
    public GameObject closeLid;
    public GameObject showObj;

   
    public override void OnZoom(ZoomType zoomType)
    {
        if (showObj!=null)
        {
            if (zoomType == ZoomType.In)
            {
                if (currentSize == 1)
                {
                    openLid.SetActive(true);
                    closeLid.SetActive(false);
                    showObj.SetActive(true);
                    showObj.transform.position = transform.position + new Vector3(0, 1, 0);

                }
            }
            else if (zoomType == ZoomType.Out)
            {
                if (currentSize == 2)
                {
                    openLid.SetActive(false);
                    closeLid.SetActive(true);
                    showObj = null;

                }
            }
        }

        Zoom(zoomType);
    }

    
}
