/*
 * Keeps one scene manager reachable through a static instance and switches the game between the
 * city, kingdom and alliance scenes. Change_Scene records the old scene and runs that scene's
 * leave call. It then stores the new scene and runs its enter call, dispatching a click-block
 * event with false before each enter. Only the kingdom scene receives the target coordinate.
 */
using UnityEngine;



public class SceneMgr : MonoBehaviour {



    /// <summary>
    /// Set in Start, so Instance is null until this component has started.
    /// </summary>
    static SceneMgr m_Instance;

    public static SceneMgr Instance {

        get { return m_Instance; }

    }



    public bool Thumbnail_WorldMap_Scene;



    public Scene_Type Cur_Scene = Scene_Type.Scene_City;



    /// <summary>

    /// 切换场景的前一个场景

    /// </summary>

    public Scene_Type Pre_Scene;



    public bool Scene_Changing = false;



    void Start () {



        m_Instance = this;

    }



    public void Change_Scene(Scene_Type _type)

    {

        // Default target (500, 500); only the kingdom branch of the full overload uses it.
        Change_Scene(_type, new Vctor2(500, 500));

    }

   

    /// <summary>

    /// 场景切换

    /// </summary>

    /// <param name="_type">要转换到的场景</param>

    public void Change_Scene(Scene_Type _type, Vctor2 target)

    {

        Scene_Changing = true;

        // Pre_Scene must be taken before Cur_Scene is overwritten, because the leave switch below
        // reads it; asking for the current scene again still leaves it and enters it anew.
        Pre_Scene = Cur_Scene;



        if (!GuideDramaAmendMgr.Is_GuideDAing){

            EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Event_HideWarRepotEntrace, true));  //新手中的“战报”点击处理

        }



        switch (Pre_Scene)

        {

            case Scene_Type.Scene_City://退出城市       

                CitySceneMgr.Instance.Leave_City();



                break;

            case Scene_Type.Scene_KingDom://退出王国



                // The kingdom force-hide event is sent only while the moved touch panel page
                // exists.
                if (UIMgr.Instance.GetPage(EUIPage.UI_TouchPanel_Moved) != null)

                {

                    EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Event_KingdomForceHide, true));

                    

                }



                KindomSceneMgr.Instance.Leave_KingDom();



                break;

            case Scene_Type.Scene_Alliance://退出联盟

                AllianceSceneMgr.Instance.Leave_AllianceScene();

                break;

            default:

                break;

        }

        Cur_Scene = _type;

        switch (_type)

        {

            case Scene_Type.Scene_City://进入城市

                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Event_ForbidClick, false));

                CitySceneMgr.Instance.Goto_City();



                break;

            case Scene_Type.Scene_KingDom://进入王国

                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Event_ForbidClick, false));

                KindomSceneMgr.Instance.Goto_KingDom(target);

              

                KindomSceneMgr.Instance.m_CameraDrag.Last_Change_Scene = true;

                break;

            case Scene_Type.Scene_Alliance:

                EventMgr.Instance.DispatchEvent<bool>(new CoreEvent<bool>(ECoreEventType.Event_ForbidClick, false));

                AllianceSceneMgr.Instance.GoTo_AllianceScene();

                break;

            default:

                break;

        }

    }

   

}
