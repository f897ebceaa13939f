/*
 * Maps a numeric guide type to one of the guider singletons that share the
 * StartGuide/CompleteGuide contract, and clears those singletons on teardown. The POPMsg type also
 * decides where the kingdom guide should point before it hands back the castle popup guider.
 */
using UnityEngine;

  public abstract class BaseGuider {
      protected bool hasCommplete;
      protected int vn;
      public abstract void StartGuide();
      public abstract void CompleteGuide();
  
      public static BaseGuider Create(int type)
      {
          // Unknown type values, apart from the literal 9 and 99, yield null, so callers must
          // check the result.
          switch (type)
          {
              case (int)E_RechangeType.LAND:
                  return LandGuider.Instance;
              case (int)E_RechangeType.UI:
                  return UIGuider.Instance;
              case (int)E_RechangeType.Npc:
                  return NpcGuider.Instance;
              case (int)E_RechangeType.POP:
                  return PopGuider.Instance;
  	    case (int)E_RechangeType.POPMsg:
  		// A pending hasPos flag is consumed and reset here. Only when it is absent is the guide
  		// target set to the player's current castle coordinates.
  		if (UIMgr.Instance.hasPos)
  		{
  		    Log.G("BaseGuider Create 引导跳到资源点");
  		    Log.W("BaseGuider Create 引导跳到资源点");
  		    UIMgr.Instance.hasPos = false;
  		}
  		else
  		{
  		    Log.G("BaseGuider Create 引导跳到王国城市");
  		    Log.W("BaseGuider Create 引导跳到王国城市");
                  UserCastleInfo info = DataMgr.Instance.GetCurCastleInfo();
                  UIMgr.Instance.KindgomGuidePos = new Vector2(info.PosX, info.PosY);
  		}
                  return CastlePopGuider.Instance;
  	    case (int)E_RechangeType.DRAG:
  		return DragGuider.Instance;
  	    case (int)E_RechangeType.TASK:
  		return TaskGuider.Instance;
  	    case 9:
  		return HighLightGuider.Instance;
  	    case 99:
  		return EmptyGuider.Instance;
              default:
                  return null;
          }
      }
      public static void DestroyAllGuider()
      {
          LandGuider.Dispose();
          UIGuider.Dispose();
          NpcGuider.Dispose();
          PopGuider.Dispose();
          CastlePopGuider.Dispose();
          DragGuider.Dispose();
          TaskGuider.Dispose();
          HighLightGuider.Dispose();
          EmptyGuider.Dispose();
      }
  }
