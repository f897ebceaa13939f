/*
 * Handles taps on one city land tile, whose id comes from its object name, and opens the page that
 * matches the tile's state. OnMouseUp filters out drags, guide restrictions and taps over other
 * objects. ProclandId then either flashes an empty tile through LandTwinkle, which opens the page
 * afterwards, or calls OnGetLandInfo directly. SetLandTwinkle and its invoked helpers blink the
 * tile for a few seconds, and tile 30 alone also manages a wall fire effect driven by the
 * castle-attacked event.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SelectLand : MonoBehaviour
{
    Material mMaterial;
    MeshRenderer mRender;
    float TwinkleTime = 0.2f;
    Vector3 MouseDownPos;
    LandFireEffect _landFireEffect;

    /// <summary>
    /// Parsed from the object name; stays 0 if parsing fails.
    /// </summary>
    int _landId;

    /// <summary>
    /// 唯一邮件ID，守城战的时候使用
    /// </summary>
    uint m_id = 0;


    protected void Awake ()
    {
        bool parseSucceed = false;
        // The characters after the first four make up the id, so a name with "30" after its first
        // four characters gives 30; names of four characters or fewer fail.
        if (this.name.Length > 4)
        {
            string idStr = this.name.Substring(4);
            parseSucceed = Int32.TryParse(idStr, out _landId);
        }

        if (!parseSucceed)
        {
            Log.ETag("assets", "地格的名字错误:{0}", this.name);
        }
        else
        {
            if (_landId == 30)
            {
                Log.DTag("city", "初始化城墙着火特效脚本，并监听城堡被攻击消息");
                // Only tile 30 subscribes, so only it reacts to fire updates; OnDestroy removes
                // the same listener.
                EventMgr.Instance.AddEventListener<int>(ECoreEventType.CITY_UPDATE_FIRE_TIME, OnCastleBeAttacked);
            }
        }
    }

    protected void OnDestroy()
    {
        if(_landId == 30)
        {
            EventMgr.Instance.RemoveEventListener<int>(ECoreEventType.CITY_UPDATE_FIRE_TIME, OnCastleBeAttacked);

            if (_landFireEffect != null)
            {
                _landFireEffect.Dispose();
                _landFireEffect = null;
            }
        }
    }

    void OnCastleBeAttacked(CoreEvent<int> arg)
    {
        Log.DTag("city", "监听到城堡被攻击信息");
        if (_landFireEffect == null)
        {
            _landFireEffect = new LandFireEffect(transform);
        }
        // The event's int value is passed to CreateFire, and the effect object is created once and
        // reused.
        _landFireEffect.CreateFire(arg.Data);
    }

    void OnMouseDown()
    {
        MouseDownPos = Input.mousePosition;
    }

    void OnMouseUp()
    {
        if (GuideMgr.Instance.IsGuideing && GuideMgr.Instance.IsMaskCenter)
            return;
        
        if (Vector3.Distance(Input.mousePosition, MouseDownPos) > UIMgr.Instance.TouchOffset) {
            return ;
        }

        // m_id still holds the value from the previous tap here, and the tap is ignored when it
        // equals the box the guide points at.
        if ( GuideMgr.Instance.IsGuideing 
                && LandGuider.Instance.CurGuidefloorBoxID !=-1 
                && (long)m_id == LandGuider.Instance.CurGuidefloorBoxID)
        {
            return;
        }
        
        // Counts only when the hovered object is the main camera's object and the UI camera is not
        // changing.
        if (UICamera.hoveredObject == UICamera.mainCamera.gameObject && !UIMgr.Instance.UICamera_is_changing)
        {
            // Reset so that only an active task guide can carry an id into the building list.
            m_id = 0;

            //如果在做新手任务引导则直接点开对应建筑
            if(TaskGuideMgr.Instance.IsShowing && TaskGuideMgr.Instance.CurTaskId != 0u )
            {
                TaskGuideMgr.Instance.Hide_Hand();
                string idStr = ConfigMgr.Instance.getValue(TaskGuideMgr.Instance.CurTaskId, "condition0", "task_empire");
                if (string.IsNullOrEmpty(idStr))
                {
                    Log.ETag("config", "函数名:SelectLand.OnMouseUp,找不到{0}这条任务id", TaskGuideMgr.Instance.CurTaskId);
                }
                // If the config value is missing or unparsable, TryParse leaves m_id at 0.
                UInt32.TryParse(idStr, out m_id);
            }

            int _id = int.Parse(gameObject.name.Substring(4));
            ProclandId(_id);
        }
    }

    public void ProclandId(int landId)
    {
        // The camera path is paused before any page opens.
        CitySceneMgr.Instance.m_CameraPath.PauseCamera();
        
        CityLandInfo cityInfo = DataMgr.Instance.GetCityLandInfo(DataMgr.CCastleGuid, landId);
        // An empty unlocked tile is flashed first, and LandTwinkle opens the building list when
        // the flash ends. Other tiles open at once, except that during the guide only the guided
        // tile does.
        if ( cityInfo.State == landState.normal && cityInfo.Build == null )
        {
            if (mRender == null)
            {
                mRender = transform.GetComponent<MeshRenderer>();
            }

            // Reading Renderer.material gives this renderer its own material instance, so the
            // _Bias changes affect only this tile.
            if (mMaterial == null || mRender.material != null)
            {
                mMaterial = mRender.material;
            }

			mRender.enabled = true;
			StartCoroutine(LandTwinkle());
        }
        else if (!GuideMgr.Instance.IsGuideing || LandGuider.Instance.CurGuidefloorBoxID == landId)
        {
            OnGetLandInfo(landId);
        }
        
        // The touch event is raised for every tapped tile, whichever branch ran.
        EventSysteam.Raise_Touchfloor(landId);
        if (GuideMgr.Instance.IsGuideing && !GuideMgr.Instance.IsMaskCenter 
            && LandGuider.Instance.CurGuidefloorBoxID == landId)
        {
            GuideMgr.Instance.IsMaskCenter = true;
        }
        
    }

    /// <summary>
    /// Opens the page for the tile's state. A built tile opens the touch panel, an empty tile opens
    /// the building list, a tile in wait state asks for its unlock reward and takes it, and a locked
    /// tile either collects a pending unlock or opens the unlock page.
    /// </summary>
    public void OnGetLandInfo(int landId, uint _id = 0)
    {
        // Stored so the value reaches the building list; ProclandId's direct call passes 0.
        m_id = _id;

        // The shared grid info object is updated in place, so whichever page opens reads this
        // tile's id and building.
        GridInfo gridPage_InputInfo = DataMgr.Instance.CSGridInfo;
		gridPage_InputInfo.CityLandID = landId;

		UserCastleInfo info = DataMgr.Instance.GetCurCastleInfo();
        if (info != null && info.CityLands.ContainsKey(landId))
        {
            if (info.CityLands[landId].State == landState.normal)
            {
                if (info.CityLands[landId].Build != null)
                {
					gridPage_InputInfo.Build = info.CityLands[landId].Build;

					gridPage_InputInfo.obj = CitySceneMgr.Instance.GetCityLandObj(landId);
					
					// Without a scene object for the tile, no page opens.
					if(gridPage_InputInfo.obj==null)
						return;

                    UIMgr.Instance.Open(EUIPage.UI_TouchPanel, gridPage_InputInfo);
                }
                else
                {
                    UIMgr.Instance.Open(EUIPage.UI_BuildingList, m_id);

                    // Tile 14 in a Protoss castle also opens an extra info page.
                    if (landId == 14)
                    {
                        if(DataMgr.Instance.GetCastleInfoByGuid(DataMgr.CCastleGuid).Race==Races.Protoss)
                            DataMgr.Instance.whetherOpenSpacePage(0,"race_info_4",false,-150f);
                    }
                }
            }
            else if (info.CityLands[landId].State == landState.wait)
            {
                NetMgr.Instance.UINetCastleMsg.Send_Get_RewardInfo_Request(DataMgr.Instance.UserData.UserID, info.GUID, GetRewardTypeCmd.Cmd_buildingLand, landId);
                NetMgr.Instance.UINetCastleMsg.Send_UnlockReward_Request(info.GUID, landId);
            }
            else
            {
                int unlockLandId = DataMgr.Instance.GetCityUnlockingLandID(info.GUID);//获取正在解锁中的地格

                // 0 means no tile is unlocking; a pending tile in wait state gets its reward page
                // instead of the unlock page.
                if (unlockLandId != 0 && info.CityLands[unlockLandId].State == landState.wait)//如果响应的地格正在解锁中则弹出领奖界面方便领取
                {
                    NetMgr.Instance.UINetCastleMsg.Send_Get_RewardInfo_Request(DataMgr.Instance.UserData.UserID, info.GUID, GetRewardTypeCmd.Cmd_buildingLand, unlockLandId);
                }
                else
                {
                    UIMgr.Instance.Open(EUIPage.UI_UnlockLand, null);
                }
            }
        }
    }

    IEnumerator LandTwinkle()
    {
        // The tile is lit with _Bias 0.7 for TwinkleTime (0.2 s), then restored and hidden.
        mMaterial.SetFloat("_Bias", 0.7f);
        yield return new WaitForSeconds (TwinkleTime);
        mMaterial.SetFloat("_Bias", 0);

        transform.GetComponent<MeshRenderer>().enabled = false;
        // m_id carries the task-guide id, if any, into the building list.
        OnGetLandInfo(int.Parse(gameObject.name.Substring(4)),m_id);
    }

    public void SetLandTwinkle(bool isT)
    {
        if (mRender == null)
        {
            mRender = transform.GetComponent<MeshRenderer>();
        }

        if (mMaterial == null || mRender.material != null)
        {
            mMaterial = mRender.material;
        }

        mRender.enabled = true;
        if (isT)
        {
            // A flash starts every 0.8 s (TwinkleTime times 4) and lasts 0.4 s; Stop_T ends the
            // cycle at 3 s, giving flashes at 0, 0.8, 1.6 and 2.4 s.
            InvokeRepeating("Set_T", 0, TwinkleTime * 4);

            Invoke("Stop_T", 3.0f);
        }

        else
        {
            // Stops further flashes and hides the tile at once.
            CancelInvoke("Set_T");
            Set_F();
        }
    }
    void Set_T()
    {
        mRender.enabled = true;
        mMaterial.SetFloat("_Bias", 0.7f);
        Invoke("Set_F", TwinkleTime * 2);
    }

    void Set_F()
    {
        mMaterial.SetFloat("_Bias", 0);
        mRender.enabled = false;
    }


    void Stop_T()
    {
        CancelInvoke("Set_T");

        Set_F();
    }

    public void ShowFire ()
    {
        if (_landId == 30)
        {
            if (_landFireEffect == null)
            {
                _landFireEffect = new LandFireEffect(transform);
            }
            // Called with no argument, unlike the event handler, which passes the event's value.
            _landFireEffect.CreateFire();
        }
    }

}
