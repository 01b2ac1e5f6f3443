/*
 * When a placement is accepted, plays the pillar sound and has GameManager recheck the pillars.
 */
using UnityEngine;

public class PillarTrigger : Trigger
{
    public override void OnDispose()
    {
        AudioController.Instance.AudioPlay("PillarCorrect", "PillarCorrect");
        GameManager.Instance.CheckPillar();
    }
}
