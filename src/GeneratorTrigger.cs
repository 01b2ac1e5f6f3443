/*
 * When an Operation of the required size is placed here, starts the generator and plays the
 * correct sound.
 */
using DG.Tweening;
using UnityEngine;

public class GeneratorTrigger : Trigger
{
    public GeneratorOperation generatorOperation;
    public override void OnDispose()
    {
        generatorOperation.OnStartGenerator();
        AudioController.Instance.AudioPlay("Correct" , "CorrectSound");
		 Debug.Log("放置电池");
    }
}
