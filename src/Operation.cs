/*
 * Base class for objects the player can select, drag and pinch to resize. Selection shakes the
 * object. Dragging freezes its rigidbody and disables its collider so it follows the touch point,
 * and dropping re-enables both with rotation still frozen. Zoom steps currentSize between 0 and 2
 * and tweens the scale to the matching scaleVec3 entry; subclasses call it from OnZoom.
 */
using DG.Tweening;
using UnityEngine;

public abstract class Operation : MonoBehaviour
{
    /// <summary>
    /// When false, the object can still be selected and zoomed, but the drag methods only play
    /// sounds.
    /// </summary>
    public bool isDarg=true;
    public int currentSize;
    public Vector3[] scaleVec3;
    int maxSize=2;
    public abstract  void OnZoom(ZoomType zoomType);

    public virtual void OnSelected()
    {
        transform.DOShakeRotation(0.5f, 5, 10, 0, false);
    }
    public virtual void OnUncheck()
    {
    }
    public virtual void OnBeganDrag()
    {
        if (isDarg)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            GetComponent<Collider>().enabled = false;
        }
        MonoSingleton<AudioController>.Instance.AudioPlay("Pickup", "Pickup");
    }

    public virtual void OnTouchDrag(Vector3 point)
    {
        if (isDarg)
        {
            Vector3 v = new Vector3(point.x, point.y + 2f, point.z);
            transform.position = v;
        }
        
    }

    public virtual void OnEndedDrag()
    {
        if (isDarg)
        {
            GetComponent<Collider>().enabled = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        }
        MonoSingleton<AudioController>.Instance.AudioPlay("Drop", "Drop");
    }

    protected void Zoom(ZoomType zoomType)
    {
        if (zoomType == ZoomType.In)
        {
            if (currentSize != maxSize)
            {
                currentSize++;
                MonoSingleton<AudioController>.Instance.AudioPlay("ZoomIn", "ZoomIn");
            }
            else
            {
                MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
            }
        }
        else if (zoomType == ZoomType.Out)
        {
            if (currentSize!=0)
            {
                currentSize--;
                MonoSingleton<AudioController>.Instance.AudioPlay("ZoomOut", "Shrink");
            }
            else
            {
                MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
            }
        }

        // This runs even at a limit, so scaleVec3 needs at least three entries; for example,
        // zooming in at size 2 keeps size 2 and tweens again to scaleVec3[2].
        transform.DOScale(scaleVec3[currentSize], 0.1f);
    }

    
}
