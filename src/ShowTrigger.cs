/*
 * When a placement is accepted, activates every object in showObj and plays the clip named
 * audioName.
 */
using UnityEngine;

public class ShowTrigger : Trigger
{
    public GameObject[] showObj;
    public string audioName;
    public override void OnDispose()
    {
        foreach (var item in showObj)
            item.SetActive(true);

        AudioController.Instance.AudioPlay(audioName, audioName);
    }
}
