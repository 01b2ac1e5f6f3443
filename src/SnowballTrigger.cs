/*
 * Works like the base Trigger without inheriting from it: it accepts an Operation only at exactly
 * TakeSize, then shows charge at that object's position while the object shrinks away over five
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

public class SnowballTrigger : MonoBehaviour
{
    public string TriggerName;
    public int TakeSize;
    public GameObject charge;

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains(TriggerName) && other.GetComponent<Operation>() != null)//设置触发物体的大小
        {
            Operation comp = other.GetComponent<Operation>();
            // Objects of any other size are ignored, and the trigger stays armed for another try.
            if(TakeSize == comp.currentSize)
            {
                charge.SetActive(true);
                charge.transform.position = other.transform.position;
                Destroy(other.GetComponent<Collider>());
                Destroy(other.GetComponent<Rigidbody>());
                other.transform.DOScale(0, 5);
                AudioController.Instance.AudioPlay("SizzlingWater", "SizzlingWater");

                Destroy(comp);
                Destroy(this);
            }
        }
    }
}
