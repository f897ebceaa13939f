/*
 * Restacks a column of AFoldTabs so that a collapsed tab pulls the tabs below it upward. Each
 * widget adds UpdataItem to the static De_UpdataItem delegate while it is alive, so a fold click
 * on any tab relays out every live widget. UpdataItem renumbers the tabs, rebuilds each tab's
 * element list from its children, then places each tab below the one above it.
 */
using UnityEngine;
using System.Collections.Generic;


//插件目的效果说明： 让标签watpan 折叠后标签物体Tab让 自己的子物体向上重排
// Tab折叠操作调用一次AFoldWidget.De_UpdataItem(); 重新排序
public class AFoldWidget : MonoBehaviour 
{
	public float FristTab_Y;
	public int TabWide;
	public int ElementWide;
	public Transform TabGridParent;
	public List<AFoldTabs> TabGroup = new List<AFoldTabs>();
	public static UpdataItemDelegate De_UpdataItem;
	// Use this for initialization
	void Awake () 
	{
		TabGridParent = this.transform;
		De_UpdataItem += UpdataItem;
	}
	public void OnDestroy()
	{
		De_UpdataItem -= UpdataItem;
	}
	public delegate void UpdataItemDelegate();
	void UpdataItem()
	{
		for(int i =0;i<TabGroup.Count;i++)
		{
			TabGroup[i].TabID = i;
			TabGroup[i].ChildNum = TabGroup[i].gameObject.transform.childCount-1;
             TabGroup[i].SelfElementGroup.Clear();
             foreach(Transform item in TabGroup[i].transform)
            {
                if(item.name!="Tab")
                {
                    // The list is cleared and rebuilt on every update, so each child
                    // appears in it only once.
                    TabGroup[i].SelfElementGroup.Add(item.gameObject);
                }
            }
			
			DefaultInst(i);	
		}
	}
	
	private void DefaultInst(int Index)
	{	
		if(Index>0)
		{
			int num = 0;
			if(TabGroup[Index-1].IsUnfold)
			{
				 num = TabGroup[Index-1].ChildNum;
			}
			else
			{
				 num = 0;
			}
			
		    float basey = TabGroup[Index - 1].transform.localPosition.y;
		    // Tabs are placed in list order, so the previous tab is already at its new position.
		    // For example, a previous y of 0 with TabWide 60 and ElementWide 50 puts the tab at
		    // -210 if the previous tab is unfolded with 3 children, or -60 if it is folded. Tab 0
		    // is never moved.
		    float cury = basey-(TabWide + (ElementWide * num));
		   TabGroup[Index].transform.localPosition = new Vector3(0,cury,0);
		}
	}
}
