/*
 * When a placement is accepted, shakes the rocket for two seconds while lifting it upward over
 * five.
 */
using DG.Tweening;
using UnityEngine;

public class RocketTrigger : Trigger
{
    public Transform rocket;
    public override void OnDispose()
    {
        rocket.DOShakeRotation(2, 3, 10, 0, false);
        rocket.DOMoveY(20, 5);
    }
}
