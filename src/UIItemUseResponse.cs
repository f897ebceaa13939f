/*
 * Hides its own game object when that object is clicked; the handler is attached in Awake.
 */
using UnityEngine;

public class UIItemUseResponse : MonoBehaviour
{

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}
    void Awake()
    {
        UIEventListener.Get(this.gameObject).onClick = CloseFunc;
    }
    void CloseFunc(GameObject ob)
    {
        this.gameObject.SetActive(false);
    }
}
