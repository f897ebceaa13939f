/*
 * Builds one property group panel. It clones the "PropertyItem" child into the "PropertyItemGrid"
 * grid once per property and counts the rows created. It then resizes the "DragScrollView_bg"
 * background to fit and records NextElemePosY, the vertical space the panel takes, for the widget
 * that stacks the panels. Rows must be created before SetElemeBgWidth is called, because it reads
 * the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiAnomalyheightEleme : UiComponent 
{
	//生成的每个属性所在面板 与 行的高度
	// 每一行格子的高度
	private const int UiGridCellHeight = 43;

	// 属性组离顶边的高度
	private const int ElemeTopHeight = 50;

	// 属性项个数
	private const int ModelUImItemCount = 5;

	private readonly Transform _prefab;
	private readonly UIGrid _itemParent;

	// 背景
	private readonly UISprite _elemeBg;

	// 属性组面板标题
	private readonly UILabel _lblTitle;

	// 属性组面板描述
	private readonly UILabel _lblDesc;

	/// <summary>
	/// Row count read by SetElemeBgWidth. Both StartCreatItem overloads add one per row created,
	/// while CreatItemAndSetJobPropertyColor overwrites it.
	/// </summary>
	private int _mItemCount;


	public int NextElemePosY;


	public UiAnomalyheightEleme(Transform trans) : base(trans) 
	{
		_prefab = GetChild("PropertyItem");
		_itemParent = GetElement<UIGrid>("PropertyItemGrid");
		_elemeBg = GetElement<UISprite>("DragScrollView_bg");

		_lblTitle = GetElement<UILabel>("TopTitle/PosLabel");
		_lblDesc = GetElement<UILabel>("TopInfo/Label_Info");

	}

	/// <summary>
	/// 设置属性组面板标题和描述
	/// </summary>
	/// <param name="keyTitle">Key title.</param>
	/// <param name="keyDesc">Key desc.</param>
	public void SetTitleAndInfo(string keyTitle,string keyDesc)
	{
		// Null or empty keys are written as they are, without an I18N lookup.
		if(string.IsNullOrEmpty(keyTitle))
		{
			_lblTitle.text = keyTitle;
		}
		else
		{
			_lblTitle.text = I18N.T(keyTitle);
		}

		if(string.IsNullOrEmpty(keyDesc))
		{
			_lblDesc.text = keyDesc;
		}
		else
		{
			_lblDesc.text = I18N.T(keyDesc);
		}
	}

	/// <summary>
	/// 启动创建属性
	/// </summary>
	/// <param name="infoGroup">Info group.</param>
	public void StartCreatItem(Dictionary<string,int> infoGroup)
	{
		// 循环创建属性项
		foreach(var kv in infoGroup)	
		{
			// The value is divided by 100 and given a percent sign, so 1250 shows as "12.5%". Keys
			// get the prefix "d_" before translation, so "atk" looks up "d_atk". Rows whose clone
			// fails are not counted.
			float tempFloat = kv.Value / 100f;
			
			var propValue = string.Format("{0}{1}",tempFloat,"%");

            

            var proName = string.Format("{0}{1}", "d_", kv.Key);

			if(StartCreateItem(proName,propValue) != null) //新的属性项-左右lable
			{
				// 创建计数
				_mItemCount++;
			}
		}
		// repositionNow
		_itemParent.repositionNow = true;
	}

	/// <summary>
	/// 创建属性项
	/// </summary>
	/// <returns>创建成功的属性.</returns>
	private UiAhPropertyItem StartCreateItem(string keyPropName,string propValue)
	{
        // Returns null when the clone is not a Transform; callers then skip counting or coloring
        // that row.
        var trans = UnityEngine.GameObject.Instantiate(_prefab) as Transform;

		if(trans == null)
		{
			Log.ETag("assets", "属性结合项克隆失败");
			return null;
		}
		
		UIUsefulTool.SetGridChild(trans.gameObject,_itemParent.transform, true);
		
		var ui = new UiAhPropertyItem(trans);

		
		ui.SetInfo(I18N.T(keyPropName), propValue);	//新的属性项-左右lable
		
		return ui;
	}

    /// <summary>
    /// 启动创建属性
    /// </summary>
    /// <param name="keyPropName">Key property name.</param>
    /// <param name="propValue">Property value.</param>
    public void StartCreatItem(string keyPropName, string propValue)
    {
        if (StartCreateItem(keyPropName, propValue) != null) //新的属性项-左右lable
        {
            // 创建计数
            _mItemCount++;
        }
        // repositionNow
        _itemParent.repositionNow = true;
    }

	/// <summary>
	/// （总属性格子高度 - 初始属性格子高度）+ 初始背景的高度  = 总属性的高度
	/// </summary>
	public void SetElemeBgWidth()
	{
		// 初始属性背景高度
		int eleBgHeight = _elemeBg.height;         

		// 初始属性格子高度
		int initialItemHeight = UiGridCellHeight * ModelUImItemCount;   
		    
		// 总属性格子高度
		int machItemHeight = UiGridCellHeight * _mItemCount;		    
		
		// 总属性高度
		_elemeBg.height = machItemHeight + (eleBgHeight - initialItemHeight); 		

		// Example: a prefab background of 300 with 7 rows becomes 43*7 + (300 - 43*5) = 386 high,
		// and NextElemePosY becomes 386 + 50 = 436. The height is read as it is now, so this
		// assumes the prefab size; a second call would add the difference again.
		NextElemePosY = _elemeBg.height + ElemeTopHeight;
	}
	

	/// <summary>
	/// 创建属性组，并设置非英雄专属属性为灰色
	/// </summary>
	/// <param name="infoGroup">属性组.</param>
	/// <param name="noJobInfoGroup">非专属属性项.</param>
	public void CreatItemAndSetJobPropertyColor(Dictionary<string, int> infoGroup, Dictionary<string, int> noJobInfoGroup)
	{
		// The count is taken from both dictionaries before any row is made. Rows from
		// noJobInfoGroup come after those from infoGroup and are turned grey.
		_mItemCount = infoGroup.Count + noJobInfoGroup.Count;

        foreach (var kv in infoGroup)	
		{
            float tempFloat = kv.Value / 100f;
            var propValue = string.Format("{0}{1}", tempFloat, "%");
            var proName = string.Format("{0}{1}", "d_", kv.Key);

			StartCreateItem(proName, propValue); 
		}

        foreach (var kv in noJobInfoGroup)
		{
            var tempFloat = kv.Value / 100f;
            var propValue = string.Format("{0}{1}", tempFloat, "%");
            var proName = string.Format("{0}{1}", "d_", kv.Key);

			UiAhPropertyItem item = StartCreateItem(proName, propValue);

			if (item != null)
			{
				item.SetColor(Color.grey);
			}
		}

		// repositionNow
		_itemParent.repositionNow = true;
	}

	/// <summary>
	/// 更新属性组的位置
	/// </summary>
	/// <param name="pos">Position.</param>
	public void UpdatePosition(Vector3 pos)
	{
		Trans.localPosition = pos;
	}
}
