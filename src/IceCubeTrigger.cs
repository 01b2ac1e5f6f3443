/*
 * When an object whose name contains TriggerName and that carries an Operation enters, this
 * releases charge to fall under physics, shrinks the object to nothing over five seconds and plays
 * a sizzle.
 */
using DG.Tweening;
using UnityEngine;

public class IceCubeTrigger : MonoBehaviour
{
    public string TriggerName;
    public GameObject charge;

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains(TriggerName) && other.GetComponent<Operation> () != null)//设置触发物体的大小
        {
            Operation comp = other.GetComponent<Operation>();

            charge.GetComponent<Rigidbody>().isKinematic = false;
            charge.GetComponent<Collider>().enabled = true;
            charge.transform.SetParent(null);

            Destroy(other.GetComponent<Collider>());
            Destroy(other.GetComponent<Rigidbody>());
            other.transform.DOScale(0, 5);
            AudioController.Instance.AudioPlay("SizzlingWater" , "SizzlingWater");

            Destroy(comp);
            // Removing the object's Operation and this component means the melt can happen only
            // once.
            Destroy(this);
        }
    }
}
