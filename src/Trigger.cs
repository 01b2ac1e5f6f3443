/*
 * Base class for placement triggers. An entering object whose name contains TriggerName and whose
 * Operation is exactly at TakeSize is snapped onto this trigger and parented under it, then the
 * subclass reacts through OnDispose.
 */
using UnityEngine;

public abstract class Trigger : MonoBehaviour
{
    public string TriggerName;
    public int TakeSize;

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains(TriggerName) && other.GetComponent<Operation> () != null)//设置触发物体的大小
        {
            Operation comp = other.GetComponent<Operation>();
            if (TakeSize == comp.currentSize)
            {
                comp.transform.position = transform.position;
                comp.transform.SetParent(transform);
                OnDispose();

                // Destroying the Operation and then this trigger makes the placement final, so it
                // fires only once.
                Destroy(comp);
                Destroy(this);
            }
        }
    }
    public abstract void OnDispose();
}
