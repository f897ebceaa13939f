/*
 * Destroys its own object when LastTriggerLeave reports a mark equal to ColliderMark, such as a
 * mark raised by TriggerBox.
 */
using UnityEngine;

public class TriggerCollider : MonoBehaviour {
	public uint ColliderMark = 0;
	// Use this for initialization
	void Awake () {
		EventSysteam.LastTriggerLeave+=LastTriggerLeaveFunc;

	}
	
	public void OnDestroy()
	{
		EventSysteam.LastTriggerLeave-=LastTriggerLeaveFunc;
	}
	
	void LastTriggerLeaveFunc(uint mark)
	{
		if(mark == ColliderMark)
		{
			Destroy(gameObject);
		}
	}




}
