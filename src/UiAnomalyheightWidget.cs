/*
 * Stacks hero property group panels under the "ScrollView" child. The batch StartCreatItem builds
 * one UiAnomalyheightEleme per outer entry and titles it from the "hero_attribute" config row of
 * its first property key. It then fills and sizes each panel and lays all panels out once at the
 * end. The single-panel overload adds one panel and lays out all of them again. Panels pile up in
 * _elemegroup until Dispose disposes each one and clears the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UiAnomalyheightWidget : UiComponent 
{
	// 第一个属性项的Y轴 
	private const float FristTabY = 250f;

	// 属性组预制
	private readonly Transform _prefab;

	// 属性组父亲（ScrollView下）
	private readonly Transform _itemParent;

	// 当前属性项的Y轴 
	private float _currentPosY;
	
	private readonly List<UiAnomalyheightEleme> _elemegroup = new List<UiAnomalyheightEleme>();

	public UiAnomalyheightWidget(Transform trans) : base(trans) 
	{
		_prefab = GetChild("HeroProperty_Item");
		_itemParent = GetChild("ScrollView");
	}

    public override void Dispose()
    {
        base.Dispose();

        if (_elemegroup != null)
        {
            for (int i = 0, count = _elemegroup.Count; i < count; i++)
            {
                _elemegroup[i].Dispose();
            }
            _elemegroup.Clear();
        }
    }

	/// <summary>
	/// 批量启动创建属性组
	/// </summary>
	/// <param name="elemeInfoGroup">属性组.</param>
    public void StartCreatItem(Dictionary<int, Dictionary<string, int>> elemeInfoGroup)
		{
			// Computed once per call; it is used only for the group whose key is 1.
			List<string> jobGroup = GetHeroJobAllpro(HeroMgr.Instance.CurrentHeroID);

			Dictionary<string, int> jobInfoGroup = new Dictionary<string, int>();
			Dictionary<string, int> nojobInfoGroup = new Dictionary<string, int>();

			foreach(var kv in elemeInfoGroup)	
			  {
                var trans = GameObject.Instantiate(_prefab) as Transform;

				if(trans == null)
				{
					Log.ETag("assets", "属性项预制克隆失败");
					continue;
				}

				UIUsefulTool.SetGridChild(trans.gameObject,_itemParent, true);
				
				var item = new UiAnomalyheightEleme(trans);
						
                // A group's title and description come from its first entry, so they depend on the
                // dictionary's enumeration order.
                var kvpTitle = kv.Value.FirstOrDefault();
                var title = ConfigMgr.Instance.getValue(kvpTitle.Key, "key_name", "hero_attribute", true);
                var desc = ConfigMgr.Instance.getValue(kvpTitle.Key, "explain", "hero_attribute", true);
				
				
                item.SetTitleAndInfo(title, desc);
				
				
				// Group 1 is split: properties listed for the current hero's jobs are shown
				// normally, and the rest are shown grey. Both dictionaries are cleared first
				// because they are reused across iterations, and Add cannot hit a duplicate
				// because the keys come from a single dictionary.
				if(kv.Key != 1)
				{
					item.StartCreatItem(kv.Value);			//---启动创建属性
				}
				else
				{
					jobInfoGroup.Clear();
					nojobInfoGroup.Clear();

                    foreach (var w in kv.Value)
					{
                        if (jobGroup.Contains(w.Key))
						{
                            jobInfoGroup.Add(w.Key, w.Value);
						}
                        else
						{
                            nojobInfoGroup.Add(w.Key, w.Value);
						}
					}


					//英雄Key_job
                    item.CreatItemAndSetJobPropertyColor(jobInfoGroup, nojobInfoGroup);
				}
					
				
				item.SetElemeBgWidth();					//---设置属性面板背景高度
					
				_elemegroup.Add(item);						//---将属性面板放入数组
			}

		Updata_ElemePos();								//---更新此数组面
	}

	/// <summary>
	/// 创建属性组
	/// </summary>
	/// <param name="keyTitle">Key title.</param>
	/// <param name="keyDesc">Key desc.</param>
	/// <param name="keyPropName">Key property name.</param>
	public void StartCreatItem(string keyTitle, string keyDesc,string keyPropName,string propValue)
	{
		var trans = UnityEngine.GameObject.Instantiate(_prefab) as Transform;

		if(trans == null)
		{
			Log.ETag("assets", "英雄属性预制项克隆失败");
			return;
		}

		// This overload parents the clone directly instead of going through
		// UIUsefulTool.SetGridChild.
		trans.transform.parent = _itemParent.transform;
		trans.transform.localScale = Vector3.one;
		trans.transform.localPosition = Vector3.zero;

		var item = new UiAnomalyheightEleme(trans);
        item.SetTitleAndInfo(keyTitle, keyDesc);
		item.StartCreatItem(keyPropName,propValue);
		item.SetElemeBgWidth();						
		
		_elemegroup.Add(item);

		Updata_ElemePos();								
	}

	/// <summary>
	/// 获取英雄类型所有属性列表
	/// </summary>
	/// <returns>属性列表.</returns>
	/// <param name="heroId">Hero identifier.</param>
	private List<string> GetHeroJobAllpro(uint heroId)
	{
		List<string> proList = new List<string>();
		
		List<uint> jobIdList = HeroMgr.Instance.GetJobByHeroID(heroId);
		
		for (int i = 0, count = jobIdList.Count; i < count; i++)
		{
            uint jobId = jobIdList[i];
			// Job ids of 4 and above read "attribute", and lower ids read "attribute_cz". Each
			// value is split on '|'; jobs with no value add nothing, and repeated property names
			// are kept.
			string table = jobId >= 4 ? "attribute" : "attribute_cz";
			string jobAttrs = ConfigMgr.Instance.getValue(jobId, table, "hero_job");
			
			// 没有属性，跳过
			if (string.IsNullOrEmpty(jobAttrs)) continue;
			
			proList.AddRange(jobAttrs.Split('|'));
		}
		
		return proList;
	}

	/// <summary>
	/// 更新此数组面前初始Y轴位置
	/// </summary>
	private void Updata_ElemePos()
	{
		// Positions are rebuilt from scratch on each run. Example: FristTabY 250 and a first panel
		// whose NextElemePosY is 436 put the second panel at y -186.
		for (int i = 0 , count = _elemegroup.Count; i < count; i++)
		{
			// 当前属性项属性组Y覆盖
			if(i == 0)									//---更新此数组面第一个子面板高度
			{
				_currentPosY = FristTabY;
			}
			else
			{
				//当前更新属性的上一个属性的面板 Height + 属性面板顶边的高度
				_currentPosY = _currentPosY - _elemegroup[i - 1].NextElemePosY;
			}
			_elemegroup[i].UpdatePosition(new Vector3(0, _currentPosY, 0));
		}
	}
}
