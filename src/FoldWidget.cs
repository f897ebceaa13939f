/*
 * Lays out collapsible tabs vertically. Clicking a tab's toggle hides or shows its children,
 * rotates the button and invokes the static De_UpdataItem delegate. Every FoldWidget that
 * subscribed in Awake then rebuilds each tab's child list and moves each tab below the previous
 * one, using whether that previous tab is unfolded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FoldTabs : MonoBehaviour
{
	public  int TabID;
	public  int ChildNum;

	public  GameObject UpDownButton;

	public bool IsUnfold = true;

	public List<GameObject> SelfElementGroup = new List<GameObject>();

	void Awake()
	{
		UIEventListener.Get(UpDownButton).onClick = UpDownButtonFunc;
	}

	/// <summary>
	/// The flag flips before the relayout call, so DefaultInst sees the new fold state.
	/// </summary>
	private void UpDownButtonFunc(GameObject ob)
	{
		if(IsUnfold)
		{
			UpDownButton.transform.localRotation = Quaternion.Euler(0,0,0);

			foreach(GameObject go in SelfElementGroup)
			{
				go.SetActive(false);
			}
		}
		else
		{
			UpDownButton.transform.localRotation = Quaternion.Euler(0,0,-90);

			foreach(GameObject go in SelfElementGroup)
			{
				go.SetActive(true);
			}
		}

		this.IsUnfold = !this.IsUnfold;

		FoldWidget.De_UpdataItem();
	}

}



public class FoldWidget : MonoBehaviour 
{
	public float FristTab_Y;

	public int TabWide;
	public int ElementWide;

	public List<FoldTabs> TabGroup = new List<FoldTabs>();

	public Transform TabGridParent;

	public delegate void UpdataItemDelegate();

	public static UpdataItemDelegate De_UpdataItem;
	
	void Awake()
	{
		De_UpdataItem += UpdataItem;
	}

	public  void OnDestroy()
	{
		De_UpdataItem -= UpdataItem;
	}

	private void UpdataItem()
	{
		for(int i = 0 ; i < TabGroup.Count ; i ++)
		{
			TabGroup[i].TabID = i;
			// One child is subtracted, on the assumption that exactly one child is the "Tab"
			// header, which the loop below leaves out.
			TabGroup[i].ChildNum = TabGroup[i].gameObject.transform.childCount - 1;


			TabGroup[i].SelfElementGroup.Clear();
			foreach(Transform tr in TabGroup[i].transform)
			{
				if(tr.name != "Tab")
				{
					// The list is cleared and rebuilt on every call, so each child appears in it
					// only once.
					TabGroup[i].SelfElementGroup.Add(tr.gameObject);
				}
			}
			DefaultInst(i);
		}
	}

	//解决自动布局的最坑爹的bug。直接暴力控制
	private void DefaultInst(int Index)
	{
		// Tabs are placed in ascending order, so the previous tab is already in place; tab 0 keeps
		// its position. Example: TabWide 60, ElementWide 40 and a previous tab at y 0 with 3
		// children give -180 when it is unfolded and -60 when it is folded.
		if(Index > 0)
		{	
			int EleChildNum = 0;

			if(TabGroup[Index - 1].IsUnfold == true)
			{
				EleChildNum = TabGroup[Index - 1].ChildNum;
			}
			else
			{
				EleChildNum = 0;
			}

			float currentY = TabGroup[Index - 1].transform.localPosition.y;

			float posY = currentY - (this.TabWide + this.ElementWide * EleChildNum);


			TabGroup[Index].transform.localPosition = new Vector3(0,posY,0);
		}
	}
}
