/*
 * Collapses or expands this tab's element rows on each button click by hiding or showing the
 * background sprite and every element in SelfElementGroup. It then flips IsUnfold and asks every
 * live AFoldWidget to restack its tabs.
 */
using UnityEngine;
using System.Collections.Generic;
public class AFoldTabs : MonoBehaviour 
{
	public int TabID;//标签的下标顺序
	public int ChildNum;//展开后的要素项
	public GameObject Sprite_Bg;//标签包裹要素物体
	public GameObject UpDownButton;//标签按钮本身
	public bool IsUnfold = true;//状态位，展开状态
	
	public List<GameObject> SelfElementGroup = new List<GameObject>();
	// Use this for initialization
	void Awake () 
	{
		UIEventListener.Get(UpDownButton).onClick = UpDownButtonFunc;
	}
	void UpDownButtonFunc(GameObject ob)
	{
		if(IsUnfold == true)
		{
			Sprite_Bg.SetActive(false);
			foreach (GameObject m_ob in SelfElementGroup)
			{
				m_ob.SetActive(false);
			}
		}
		if(IsUnfold ==false)
		{
			Sprite_Bg.SetActive(true);
			// The height covers the tab row plus one 60-unit row per element. For example, 3
			// elements give 60*4 = 240.
			Sprite_Bg.GetComponent<UISprite>().height = 60*(SelfElementGroup.Count+1);
			foreach (GameObject m_ob in SelfElementGroup)
			{
				m_ob.SetActive(true);
			}
		}
		IsUnfold = !IsUnfold;
		AFoldWidget.De_UpdataItem();
	}
	public void Init()
	{
		// IsUnfold starts true, so the first call collapses the tab.
		UpDownButtonFunc(this.gameObject);
	}
}
