/*
 * Builds and tears down the scene objects for one march. Init turns the march's source and target
 * grid coordinates into world positions, then creates the road line and the army model. Dispose
 * destroys both and removes the march id from the outbound or return registry on KindomSceneMgr,
 * chosen by the isGo flag given to Init. Init must run before Dispose, because Dispose reads the
 * march that Init stored.
 */
using UnityEngine;
using proto.new_message;
using System;
using System.Collections.Generic;
using LitJson;

public class walkInfo:IDisposable {
	WalkRoad walkroad;
	ArmyMgr armyWalk;
	private marchinfo info;
	public walkInfo ()
	{
		
	}

	/// <summary>
	/// Defaults to outbound until Init sets it.
	/// </summary>
	bool isGo = true;

	public WalkRoad Road{
		get {return walkroad ;}
	}
	public ArmyMgr Army{
		get {return armyWalk;}
	}

	public void Init(marchinfo march , bool isgo)
	{
		Vector3 start = KindomSceneMgr.Instance.GetLandPositionByXY(march.SourceX, march.SourceY);
		Vector3 target = KindomSceneMgr.Instance.GetLandPositionByXY(march.TargetX, march.TargetY);
		// Set before the loaders run, because both pass isGo on: to ArmyMgr.Init and to
		// WalkRoad.SetColors.
		isGo = isgo;
		info = march;
		walkroad = LoadMarchRoad(march , start ,target);
		armyWalk = LoadArmyModel(march , start ,target);
	}

	ArmyMgr LoadArmyModel(marchinfo march , Vector3 start , Vector3 target)
	{
		GameObject go = MarchMgr.Instance.CreatModelGroup(march , start ,target ,KindomSceneMgr.Instance.RoadRoot , march.Alist);
		// On failure it logs and returns null, so Army can be null after Init.
		if(go==null)
		{
			Log.ETag("march","LoadArmyModel 创建行军模型失败");
			
			return null;
		}
		
		// GetmarchPosition gives this march's fraction of the way, used to lerp x and z between
		// start and target at a fixed height. Example: a fraction of 0.25 from x 0 to x 100 puts
		// the model at x 25.
		float mp = UIUsefulTool.GetmarchPosition(march.marchID);
		go.transform.position = new Vector3(
			Mathf.Lerp(start.x,target.x,mp),
			150.5f,
			Mathf.Lerp(start.z,target.z,mp));
		ArmyMgr am = go.AddComponent<ArmyMgr>();
		am.Init(march.marchID,isGo);
		go.name = march.marchID.ToString();
		//携带圣物
		if(march.Get_relic_type!=0){
			Log.DTag(this.GetType().Name,"部队携带了圣物,id:{0},level:{1}",march.Get_relic_type,march.Get_relic_level);
			MapRelicFlagUI tempRelicFlagUi = new MapRelicFlagUI(go.transform);
			tempRelicFlagUi.SetInfo(new UIKingdomSpriteMgr(){
				m_relic_id = march.Get_relic_type,
				lv = march.Get_relic_level,
			});
		}	
		//俘虏某人
		if(march.cap_hero != 0)
		{
			MapPrisonFlagUI prison=new MapPrisonFlagUI(go.transform);
			prison.SetInfo(null);
		}
		return am;
	}

	WalkRoad LoadMarchRoad(marchinfo march , Vector3 start , Vector3 target)
	{
		GameObject go = GameObject.Instantiate(KindomSceneMgr.Instance.mroadpath) as GameObject;
		if(!go)
		{
			Log.ETag("march","行军线克隆失败");
			return null;
		}
		go.SetGridChild(KindomSceneMgr.Instance.RoadRoot ,true);
		go.name = march.marchID.ToString();
		WalkRoad walk = go.GetComponent<WalkRoad>();
		// Without a WalkRoad component the clone is destroyed at once, so no stray line stays
		// under RoadRoot.
		if(walk == null)
		{
			Log.ETag("march","行军线预制上没有WalkRoad组件");
			GameObject.DestroyImmediate(go);
			return null;
		}

		// An index at or past the list end is logged and reset to 0 on the march object itself, so
		// later readers see 0 too.
		if(march.cur_Speedlist_count >= march.Speedlist.Count)
		{
						Log.ETag("march", "march.cur_Speedlist_count >= march.Speedlist.Count {0}>{1}", march.cur_Speedlist_count, march.Speedlist.Count);
			march.cur_Speedlist_count = 0;
		}
		// The road moves at three times the current speed entry.
		walk.StartWalk(start ,target ,march.Speedlist[march.cur_Speedlist_count].march_speed*3);
		walk.SetColors(march,isGo);
		go.transform.SetMaterialRenderQueue( 4000);
		return walk;
	}

	public void Dispose()
	{
		// Unity's bool check is false for destroyed objects too, so a road or army already
		// destroyed elsewhere is skipped.
		if(walkroad)
		{
			GameObject.DestroyImmediate(walkroad.gameObject);
			walkroad = null;
		}
		if(armyWalk)
		{
			GameObject.DestroyImmediate(armyWalk.gameObject);
			armyWalk = null;
		}
		// Removes the id from the registry that matches the direction set in Init.
		if(isGo)
		{
			KindomSceneMgr.Instance.RoadArmyInfo_GO.Remove(info.marchID);
		}else{
			KindomSceneMgr.Instance.RoadArmyInfo_Back.Remove(info.marchID);
		}
	}
}
