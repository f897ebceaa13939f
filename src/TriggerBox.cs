/*
 * Hides the hero model while a collider tagged TriggerColliderIsGo is inside and shows it again on
 * any exit. A nonzero mark is reported through LastTriggerLeave.
 */
using UnityEngine;

// 进入此触发器，则关闭英雄模型；
public class TriggerBox : MonoBehaviour {
	public uint ColliderMark = 0;

	// 英雄模型
	public GameObject my_model = null;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "TriggerColliderIsGo")
		{
			my_model.SetActive(false);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		my_model.SetActive(true);

		if(ColliderMark != 0)
		EventSysteam.RaiseLastTriggerLeave(ColliderMark);
	}

	
}
