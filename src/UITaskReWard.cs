/*
 * Shows the rewards of a task id for two seconds. The id comes from the open data or from a
 * TaskRewardEvent. Init_Reward_Items reads seven resource amounts and the item list from the
 * task_empire table. It sets the shared RewardItem template for each reward and clones it into
 * rows of four inside a GridPanel clone placed under RewardPanel. A new event cancels the pending
 * Close_UI, builds the layout for the new id and restarts the two-second timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务奖励界面
/// </summary>
public class UITaskReWard : UIBase {
	/// <summary>
	/// Pending task ids; in the shown flow each enqueue is followed at once by a dequeue.
	/// </summary>
	private Queue<uint> m_ReWardList = new Queue<uint>();
	/// <summary>
	/// Row grids of the current layout; cleared before each build and grown by Add_Grid.
	/// </summary>
	private List<GameObject> m_Grid_list = new List<GameObject>();
	private const float RewardViewTime = 2f;

	private GameObject m_RewardPanel;
	private GameObject m_GridPanel;
	private GameObject m_Colone;
	private GameObject m_GridItem;
	private GameObject m_Reward_item;

	private UISprite m_Icon;
	private UILabel m_lbl_Count;

	private int Total_Item_Count;

	private int m_Rew_Count = 7;
	/// <summary>
	/// Resource keys read from the task row. The key at index i maps to item_bag id i+1 in
	/// Init_Reward_Item, and the loop reads m_Rew_Count entries from this array.
	/// </summary>
	private string[] m_Rew_key = { "food", "wood", "stone", "iron", "silver", "gold", "exp" };
	private int _column;
	/// <summary>
	/// Items per row: the row index is Total_Item_Count / 4.
	/// </summary>
	private const int cont_colum = 4;
	// 资源的名称
	private readonly string UIAssetName = "TaskReWardUI";

	public override void ClickReturnBack() {
	}

	public override void Open(UIData uidata, object data = null) {
		base.Open(uidata, data);
		AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", UIAssetName);
	}

	protected override void addEventListener() {
		EventMgr.Instance.AddEventListener<uint>(ECoreEventType.TaskRewardEvent, OnAddReWard);
	}

	protected override void fillContent() {
        // InitFields dequeues without checking, so opening with null data leaves the queue empty
        // and Dequeue throws InvalidOperationException.
        if (m_Data != null) {
            m_ReWardList.Enqueue((uint) m_Data);
        }
		InitFields();
	}

	protected override void handleLanguage() {
	}

	protected override void removeEventListener() {
		EventMgr.Instance.RemoveEventListener<uint>(ECoreEventType.TaskRewardEvent, OnAddReWard);
	}

	protected override void afterFillContent() {

	}

	#region 加载Item
	/// <summary>
	/// 初始化相关字段
	/// </summary>
	private void InitFields() {
		m_RewardPanel = getChild("RewardPanel").gameObject;
		m_GridPanel = getChild("GridPanel").gameObject;
		m_GridItem = getChild("GridItem").gameObject;
		m_Reward_item = getChild("RewardItem").gameObject;

		m_Icon = getElement<UISprite>(m_Reward_item.transform, "Icon");
		m_lbl_Count = getElement<UILabel>(m_Reward_item.transform, "lbl_Des");

		SetReWard(m_ReWardList.Dequeue());
	}

	private void AddReWard(uint _id) {
		m_ReWardList.Enqueue(_id);
		SetReWard(m_ReWardList.Dequeue());
	}

	private void SetReWard(uint _id) {
		Clear_Pre_Info();
		Init_Reward_Items(_id);
		// Close_UI runs RewardViewTime seconds later unless OnAddReWard cancels it first.
		Invoke("Close_UI", RewardViewTime);
	}
	#endregion

	#region Event
	private void OnAddReWard(CoreEvent<uint> e) 
	{
		// Cancelling first gives the new reward a full RewardViewTime before the close.
		CancelInvoke("Close_UI");
		AddReWard(e.Data);
	} 
	#endregion

	#region function
	private void Clear_Pre_Info() {
		m_Grid_list.Clear();
	}

	private void Init_Reward_Items(uint id) {
		_column = 0;
		Total_Item_Count = 0;

		m_Colone = null;

		m_Colone = Instantiate(m_GridPanel) as GameObject;

		m_Colone.SetGridChild(m_RewardPanel.transform);

		for (int i = 0; i < m_Rew_Count; i++) {
			// A resource is shown only when its configured value is neither "0" nor empty.
			if (Get_string(id, m_Rew_key[i]) != "0" && Get_string(id, m_Rew_key[i])!=string.Empty) {
				_column = Total_Item_Count / cont_colum;

				// Rows are added one ahead of the row in use. Items 0 and 1 each add a grid,
				// leaving two, and item 4, the first in row 1, adds a third.
				if (_column + 1 >= m_Grid_list.Count) {
					Add_Grid();
				}

				Init_Reward_Item(i, id);
				Total_Item_Count++;
			}
		}

		// Items continue the same Total_Item_Count, so they follow on in the row where the
		// resources stopped.
		Init_Prop_Items(id);

		for (int i = 0; i < m_Grid_list.Count; i++) {
			if (m_Grid_list[i] != null && m_Grid_list[i].GetComponent<UIGrid>() != null) {
				m_Grid_list[i].GetComponent<UIGrid>().Reposition();
			}
		}

		m_Colone.GetComponent<UIGrid>().Reposition();
		m_Colone.AddComponent<ReWardShowItem>().Init(true);
	}
	private void Init_Prop_Items(uint _Taskid) {
		string _propkey = Get_string(_Taskid, "item");
        List<uint> _temp_list1 = new List<uint>();
		List<int> _temp_list2 = new List<int>();
		uint _temp_uint = 0;
		int _temp_int = 0;
		// Example: item "101|102" with number "5|3" gives ids [101, 102] and counts [5, 3]. An id
		// that fails to parse is logged and skipped, while its count is still added.
		if (_propkey != "0" && _propkey != string.Empty) {
			if (_propkey.Contains("|")) {

				string[] _array = _propkey.Split('|');
				string[] _array1 = Get_string(_Taskid, "number").Split('|');

				for (int i = 0; i < _array.Length; i++) {
					if (uint.TryParse(_array[i], out _temp_uint)) {
						_temp_list1.Add(_temp_uint);
					} else {
						Log.E("任务奖励道具id== {0} 解析不出来}", _array[i]);
					}
					
					if (int.TryParse(_array1[i], out _temp_int)) {
						_temp_list2.Add(_temp_int);
					}
				}

			} else {
				if (uint.TryParse(_propkey, out _temp_uint)) {
					_temp_list1.Add(_temp_uint);
				} else {
					Log.E("任务奖励道具id {0} 解析不出来}",_propkey);
				}
				if (int.TryParse(Get_string(_Taskid, "number"), out _temp_int)) {
					_temp_list2.Add(_temp_int);
				}
			}
		}
		for (int i = 0; i < _temp_list1.Count; i++) {
			_column = Total_Item_Count / cont_colum;

			if (_column + 1 >= m_Grid_list.Count) {
				Add_Grid();
			}

			Init_Prop_Item(_temp_list1[i], _temp_list2[i]);

			Total_Item_Count++;
		}
	}

	private void Add_Grid() {
		GameObject _colone = Instantiate(m_GridItem) as GameObject;
		m_Grid_list.Add(_colone);
		_colone.SetGridChild(m_Colone.transform);
	}

	private void Init_Reward_Item(int _num,uint taskid) {
		// The shared template icon and label are set first and then cloned, so each clone keeps
		// the values set just before its Instantiate.
		Init_res(m_Icon, m_lbl_Count,_num+1, m_Rew_key[_num], taskid);
		GameObject _colone = Instantiate(m_Reward_item) as GameObject;
		_colone.SetGridChild(m_Grid_list[_column].transform);
	}

	private void Init_res(UISprite _icon, UILabel _lbl,int _id, string _key, uint _Tid) {
		_icon.spriteName = Get_string_item(_id, "icon_show");
		// The amount text is the raw config string with a plus sign, e.g. "+500".
		_lbl.text = string.Format("+{0}", Get_string(_Tid, _key));

		(_icon.transform.FindChild("bg0").GetComponent(typeof(UISprite)) as UISprite).spriteName 
			= Utils.GetQ(Get_string_item(_id, "rare"));
    }

	private void Init_Prop_Item(uint _id, int _count) {
		Init_item(m_Icon, m_lbl_Count,(int)_id, _count);

		GameObject _colone = Instantiate(m_Reward_item) as GameObject;
		_colone.SetGridChild(m_Grid_list[_column].transform);
	}

	private void Init_item(UISprite _icon, UILabel _lbl,int _id, int _Count) {
		_lbl.text = string.Format("+{0}", _Count);
		_icon.spriteName = Get_string_item(_id, "icon");

		(_icon.transform.FindChild("bg0").GetComponent(typeof(UISprite)) as UISprite).spriteName 
			= Utils.GetQ(Get_string_item(_id, "rare"));
	}


	private void Close_UI() {
		Close();
	}

	/// <summary>
	/// Task rows come from the task_empire table; item rows come from item_bag in Get_string_item.
	/// </summary>
	private string Get_string(uint _id, string _key) {
		return ConfigMgr.Instance.getValue(_id, _key, "task_empire");
	}

	private string Get_string_item(int _id, string _key) {
		return ConfigMgr.Instance.getValue(_id, _key, "item_bag");
	}
	#endregion
}
