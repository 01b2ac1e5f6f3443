using DG.Tweening;
using System.Collections;
using UnityEngine;

public class RoverTrigger : Trigger
{
    public GameObject charge3;
    public Transform charge2;
    public override void OnDispose()
    {
        transform.DOMoveZ(20, 3);
        charge3.SetActive(true);
        AudioController.Instance.AudioPlay("CorrectSound", "CorrectSound");
    }

    public void Move()
    {
        // The return takes 5 s, and the coroutine waits the same 5 s before detaching charge2. This
        // trigger destroyed itself when it fired, so the wait runs on GameManager.
        transform.DOMoveZ(0, 5);
        MonoSingleton<GameManager>.Instance.StartCoroutine(SetParent());
    }

    IEnumerator SetParent()
    {
        yield return new WaitForSeconds(5);
        charge2.SetParent(null);
    }
}
