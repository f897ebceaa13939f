/*
 * One alliance language row that acts as a radio button. Clicking its check box raises a shared
 * event carrying its LagID. Every subscribed row then stores that ID as the user's selection and
 * shows its check mark only if the ID is its own.
 */
using UnityEngine;
// 联盟语言项
public class AlliLItem : MonoBehaviour 
{
	public int LagID;
	public UISprite flag;
	public UILabel LaName;
	public GameObject checkBox;
	public UISprite checkBoxSp;
	public void SetEvent()
	{
		UIEventListener.Get(checkBox).onClick = checkBoxFunc;
	}
	
	 void checkBoxFunc(GameObject ob)
	{
		EventSysteam.Raises_AllicLangueSet(LagID);
	}
	void Awake ()
	{
		EventSysteam.AllicLangueSet+=AllicLangueSetFunc;
	}
	public void OnDestroy()
	{
		EventSysteam.AllicLangueSet-=AllicLangueSetFunc;
	}
	
	 void AllicLangueSetFunc(int ID)
	{
		NetMgr.Instance.UINetAlliaceMsg.UserCurSelectLanguageID = ID;
		checkBoxSp.gameObject.SetActive(false);
		if(LagID == ID)
		{
			
			checkBoxSp.gameObject.SetActive(true);
		}
		
	}
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
