/*
 * Stacks one snowball onto another. An entering Operation is accepted only when it is exactly one
 * size smaller than mineOperation; it is then snapped to this trigger and parented under it, and
 * snowmanOperation forms the snowman around mineOperation's transform.
 */
using UnityEngine;

public class SnowmanTrigger : MonoBehaviour
{
    public string TriggerName;
    public Operation mineOperation;
    public SnowmanOperation snowmanOperation;

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains(TriggerName) && other.GetComponent<Operation>() != null)//设置触发物体的大小+保证返回到雪球前一个大小
        {
            Operation comp = other.GetComponent<Operation>();

            // For example, if mineOperation is at size 2, only a ball at size 1 is accepted.
            if (mineOperation.currentSize == comp.currentSize + 1)
            {
                Destroy(other.GetComponent<Collider>());
                Destroy(other.GetComponent<Rigidbody>());

                comp.transform.position = transform.position;
                comp.transform.SetParent(transform);
                AudioController.Instance.AudioPlay("Correct", "CorrectSound");

                snowmanOperation.FormSnowman(mineOperation.transform); 

                Destroy(this);
            }
        }
    }
}
