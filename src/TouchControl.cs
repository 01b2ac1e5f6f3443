/*
 * Per-frame touch handler for the level. One finger selects an Operation and drags it along the
 * surface, or rotates the rotateY pivot when nothing is selected. Two fingers pinch the selected
 * Operation's size, or the orthographic camera size when nothing is selected. The selected
 * Operation stays in operation until a tap releases it, and touches that start over UI are
 * ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchControl : MonoBehaviour
{
    Operation operation;
    int singleTouchIndex;
    int doubleTouchIndex;
    float zoomDistance;
    public Transform rotateY;

    [Range(0,5)]
    public float dragXSpeed;
    float lastPosX;
    /// <summary>
    /// Set when a press hits a collider while an object is held; a one-finger touch that ends at
    /// exactly this position releases the object, and the value is then cleared to zero.
    /// </summary>
    Vector2 lastPos = Vector3.zero;

    GameObject targetCirkle;
    Camera cam;
    private void Start()
    {
        // It is activated when a draggable Operation is selected and deactivated when it is
        // released.
        targetCirkle = Instantiate(Resources.Load("Prefab/TargetCirkle")) as GameObject;
        cam = Camera.main;
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                TouchDispose(Input.GetTouch(i));
            }
        }    
    }

    private void TouchDispose(Touch touch)
    {

        if (touch.phase == TouchPhase.Began)
        {
            if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                
                if (Input.touchCount==1)
                {
                    lastPosX = touch.position.x;
                    if (Physics.Raycast(cam.ScreenPointToRay(touch.position), out RaycastHit hit))
                    {
                        if (operation==null)
                        {
                            if (hit.transform.GetComponent<Operation>()!=null)
                            {
                                Debug.Log("标记操作物体");
                                operation = hit.transform.GetComponent<Operation>();
                                operation.OnSelected();
                                operation.OnBeganDrag();

                                if (operation.isDarg)
                                {
                                    targetCirkle.SetActive(true);
                                    // Offset 0 puts the marker right under the finger at pickup;
                                    // while moving, offset 100 aims the ray 100 pixels above the
                                    // finger.
                                    SetTargetPoint(touch.position, 0);
                                }
                                
                            }
                        }
                        else//操作位移物体
                        {
                            // The held draggable object's collider is disabled, so this press
                            // records a hit on whatever lies beneath it.
                            lastPos = touch.position;
                        }   
                    }
                    singleTouchIndex = touch.fingerId;
                }
                else if(Input.touchCount==2)
                {
                    doubleTouchIndex = touch.fingerId;
                    zoomDistance = GetDoubleTouchDistance();
                    Debug.Log("双指记录开始距离：" + zoomDistance);
                }
            }
        }
        else if (touch.phase == TouchPhase.Moved)
        {
            if (Input.touchCount==1)
            {
                if (operation!=null)
                {
                    if (operation.isDarg==true)
                    {
                        SetTargetPoint(touch.position, 100);
                    }
                }
                else
                {
                    RotateCamera(touch);
                }
                
            }
            else if (Input.touchCount == 2)
            {
                if (operation!=null)
                {
                    // These are the same thresholds as in the lobby: from a 200 pixel gap, more
                    // than 300 zooms in and less than about 133 zooms out, and the current gap
                    // then becomes the reference.
                    if (zoomDistance * 1.5f < GetDoubleTouchDistance())
                    {
                        Debug.Log("放大");

                        operation.OnZoom(ZoomType.In);
                        zoomDistance = GetDoubleTouchDistance();
                    }
                    else if (GetDoubleTouchDistance() < zoomDistance / 1.5f)
                    {
                        Debug.Log("缩小");
                        operation.OnZoom(ZoomType.Out);
                        zoomDistance = GetDoubleTouchDistance();
                    }
                }
                else
                {
                    ZoomCamera();
                }
            }
        }
        else if (touch.phase == TouchPhase.Ended)
        {
            if (Input.touchCount == 1)
            {
                if (operation != null)
                {
                    // Only a touch that ends where a collider-hitting press began releases the
                    // object; a drag ends elsewhere and keeps the object held.
                    if (lastPos == touch.position)
                    {
                        operation.OnEndedDrag();
                        operation.OnUncheck();
                        if (operation.isDarg)
                        {
                            targetCirkle.SetActive(false);
                        }
                        operation = null;
                        lastPos = Vector3.zero;
                        Debug.Log("取消标记");
                    }

                }
            }
        }
    }

    private void SetTargetPoint(Vector2 touchPos,float offset)
    {
        Vector2 mPos = new Vector2(touchPos.x, touchPos.y + offset);
        if (Physics.Raycast(cam.ScreenPointToRay(mPos), out RaycastHit hitPoint))
        {
            Vector3 target = hitPoint.point;
            operation.OnTouchDrag(hitPoint.point);
            target.Set(target.x, target.y + 0.1f, target.z);
            targetCirkle.transform.position = target;
        }
    }

    private float GetDoubleTouchDistance()
    {
      
        return Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
    }

    private void ZoomCamera()
    {
        // There is no threshold here: each frame's gap change nudges the size by 0.1, and the
        // reference follows every frame. The size settles near 6 to 7; for example, at 6.05 it can
        // drop once more to 5.95 before stopping.
        if (zoomDistance < GetDoubleTouchDistance())
        {

            Debug.Log("小");
            if (cam.orthographicSize > 6f)
            {
                cam.orthographicSize -= 0.1f;
            }
        }
        else if (GetDoubleTouchDistance() < zoomDistance)
        {
            Debug.Log("大");
            if (cam.orthographicSize < 7f)
            {
                cam.orthographicSize += 0.1f;
            }
        }
        zoomDistance = GetDoubleTouchDistance();
    }

    private void RotateCamera(Touch touch)
    {
        Vector2 current = touch.position;
        // Rotation steps only after the finger has moved more than 20 pixels from lastPosX; for
        // example, moving from x 100 to x 125 adds dragXSpeed degrees and makes 125 the new
        // anchor.
        if (lastPosX != current.x && Mathf.Abs(lastPosX - current.x) > 20)
        {
            float rotateY = this.rotateY.localRotation.eulerAngles.y;

            if (lastPosX > current.x)
            {
                rotateY -= dragXSpeed;
            }
            else
            {
                rotateY += dragXSpeed;
            }
            lastPosX = current.x;
            this.rotateY.localRotation = Quaternion.Euler(new Vector3(0, rotateY, 0));
        }
        
    }
}
