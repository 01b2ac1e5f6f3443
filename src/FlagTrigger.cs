/*
 * Fires once when a collider whose name contains TriggerName arrives carrying an Operation at size
 * TakeSize: it moves the rover and sounds the horn.
 */
using UnityEngine;

public class FlagTrigger : MonoBehaviour
{
	public string TriggerName;
	public int TakeSize;
	public RoverTrigger roverTrigger;
	private void OnTriggerEnter(Collider other)
	{
		if (other.name.Contains(this.TriggerName) && other.GetComponent<Operation>() != null)
		{
			Operation component = other.GetComponent<Operation>();
			if (this.TakeSize == component.currentSize)
			{
				this.roverTrigger.Move();
				MonoSingleton<AudioController>.Instance.AudioPlay("CarHorn", "CarHorn");
				// Removes only this component, not the GameObject, so later entries do nothing.
				Object.Destroy(this);
			}
		}
	}
}
