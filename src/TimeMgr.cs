/*
 * Runs the current castle's resources forward on the client. StartCalCurCastleRes binds the castle
 * from DataMgr, adds a TimerMgr callback that sends a protect-UI refresh every 10 seconds, and
 * starts ResOutput once a second with InvokeRepeating. Each tick calls ResCalcuate on the castle's
 * ResourceData fields and the user's HeroPoint, passes protection state from one resource to the
 * next, and turns true results into EventMgr events. StopCalCastleRes halts only the per-second
 * tick.
 */
using UnityEngine;


public class TimeMgr:MonoBehaviour
{
    public void StartCalCurCastleRes()
    {
        // Cancelling and removing first means a repeat call, for example after the current castle
        // changes, cannot stack a second tick or timer. outTimer starts at -1 and TimerMgr ids are
        // positive, so the > 0 check skips removal before any timer exists.
        CancelInvoke("ResOutput");

        if( outTimer > 0)
            TimerMgr.Instance.RemoveTimer(outTimer);

        EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.Resource, (int)GameEvent_Resource.RefreshUI));
        calculate_city = DataMgr.Instance.GetCurCastleInfo();
        if(calculate_city != null)
        {
            // Seven counters restart at 1 on each start. The popu, culture, OutputGold and
            // OutputPopulation counters keep their earlier values.
            sedCount_Food = 1;
            sedCount_Wood = 1;
            sedCount_Stone = 1;
            sedCount_Sliver = 1;
            sedCount_Iron = 1;
            sedCount_Magic = 1;
            sedCount_Hero = 1;

            // The callback first fires after 10 seconds and then every 10 seconds; duration 0
            // means it never expires. Returning false once calculate_city is null makes TimerMgr
            // drop it.
            outTimer = TimerMgr.Instance.AddTimer(delegate()
                {
                    if (calculate_city == null)
                    {
                        return false;
                    }

                    EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.Resource, (int)GameEvent_Resource.RefreshProtectUI));
                    return true;
                }
            , 10, 10, 0);

            InvokeRepeating("ResOutput", 0f, 1f);
        }
    }

    private void ResOutput()
    {
        if (calculate_city == null)
            return;

        // needRefresh is cleared only inside each if, so each event reflects only its own stage.
        // The first stage covers food, wood, stone, iron and sliver; later stages cover magic,
        // population, culture and the two output resources.
        needRefresh += calculate_city.Res_food.ResCalcuate(ref sedCount_Food) ? 1:0;
        // Protection state cascades from food to wood, wood to stone, stone to iron, and iron to
        // sliver. Every step passes the food resource's OutputNum.
        CalculationOutputNum(ref calculate_city.Res_food, ref calculate_city.Res_wood, calculate_city.Res_food.OutputNum);

        needRefresh += calculate_city.Res_wood.ResCalcuate(ref sedCount_Wood) ? 1:0;
        CalculationOutputNum(ref calculate_city.Res_wood, ref calculate_city.Res_stone, calculate_city.Res_food.OutputNum);

        needRefresh += calculate_city.Res_stone.ResCalcuate(ref sedCount_Stone) ? 1:0;
        CalculationOutputNum(ref calculate_city.Res_stone, ref calculate_city.Res_iron, calculate_city.Res_food.OutputNum);

        needRefresh += calculate_city.Res_iron.ResCalcuate(ref sedCount_Iron) ? 1:0;
        CalculationOutputNum(ref calculate_city.Res_iron, ref calculate_city.Res_sliver, calculate_city.Res_food.OutputNum);

        needRefresh += calculate_city.Res_sliver.ResCalcuate(ref sedCount_Sliver) ? 1:0;
        if (needRefresh > 0)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.Resource, (int)GameEvent_Resource.RefreshUI));
            needRefresh = 0;
        }
        
        needRefresh += calculate_city.Res_magic.ResCalcuate_Magic(ref sedCount_Magic)?1:0;
        if (needRefresh > 0)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.CityBuff, 0));
            needRefresh = 0;
        }
        
		needRefresh += calculate_city.Res_popu.ResCalcuate(ref sedCount_Popu)?1:0;
        if (needRefresh > 0)
        {
			UserCastleInfo user = DataMgr.Instance.GetCurCastleInfo();
			// The population event is sent only while the castle level is below
			// TimelyRewardType.LevelMax.
			if ( user.Level < (int)TimelyRewardType.LevelMax ) { 
				EventMgr.Instance.DispatchEvent( new CoreEvent<int>( (int)ECoreEventType.TimelyReward, (int)TimelyRewardType.Population ) );
			}
			
            needRefresh = 0;
        }
        
        needRefresh += calculate_city.Res_culture.ResCalcuate(ref sedCount_Culture)?1:0;
        if (needRefresh > 0)
        {
            EventMgr.Instance.DispatchEvent(new CoreEvent<int>((int)ECoreEventType.PosionerUpdate, (int)PosionerUpdateType.Java));
            needRefresh = 0;
        }
        
		needRefresh += calculate_city.Res_OutputGold.ResCalcuate(ref sedCount_OutputGold)?1:0;
        if (needRefresh > 0)
        {
            needRefresh = 0;
        }
		needRefresh += calculate_city.Res_OutputPopulation.ResCalcuate(ref sedCount_OutputPopulation)?1:0;
        if (needRefresh > 0)
        {
            needRefresh = 0;
        }

        // The hero point result is ignored, so it never raises an event.
        DataMgr.Instance.UserData.HeroPoint.ResCalcuate(ref sedCount_Hero);
    }


    /// <summary>
    /// The next resource's OutBaseNum becomes resFoodoutNum only when the previous one is at or
    /// below its ProtectNum and the next is above its own. For example, food 800 with protect 1000
    /// and wood 1500 with protect 1000 gives wood the food output; any other combination gives 0.
    /// </summary>
    private void CalculationOutputNum(ref ResourceData preResourceData, ref ResourceData CurResourceData, int resFoodoutNum)
    {
        if (preResourceData.ProtectNum >= preResourceData.CurrentNum && CurResourceData.CurrentNum > CurResourceData.ProtectNum)
        {
            CurResourceData.OutBaseNum = resFoodoutNum;
        }
        else
        {
            CurResourceData.OutBaseNum = 0;
        }
    }
    /// <summary>
    /// Only the per-second tick stops. calculate_city and the 10-second timer stay as they are.
    /// </summary>
    public void StopCalCastleRes()
    {
        CancelInvoke("ResOutput");
    }

    private UserCastleInfo calculate_city { get; set; }
    private static TimeMgr m_Instance;
    public static TimeMgr Instance
    {
        get { return m_Instance; }
    }

    private int sedCount_Food = 0;
    private int sedCount_Wood = 0;
    private int sedCount_Stone = 0;
    private int sedCount_Sliver = 0;
    private int sedCount_Iron = 0;
    private int sedCount_Magic = 0;
    private int sedCount_Popu = 0;
    private int sedCount_Culture = 0;
    private int sedCount_Hero = 0;
    private int needRefresh = 0;
    private int sedCount_OutputGold = 0;
    private int sedCount_OutputPopulation = 0;
    private int outTimer = -1;

    /// <summary>
    /// Instance stays null until this runs.
    /// </summary>
    void Awake()
    {
        m_Instance = this;
    }
}
