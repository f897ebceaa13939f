/*
 * TimeQueueData groups the bars of one TimeQueueType in a dictionary keyed by bar id, with MaxNum
 * as its capacity. BarInfo is one timed bar, and its constructor overloads fill the payload that
 * matches each source: build, land unlock, march, tech or task. SortTimeQueue rebuilds the
 * dictionary by re-adding keys in ascending PassSeds order. GetFirstBarInfo takes the first
 * enumerated key, so it relies on that insertion order to return the bar with the least elapsed
 * time.
 */
using System;
using UnityEngine;
using 
proto.new_message;
using System.Collections.Generic;

public class TimeQueueData
{
		public TimeQueueType Type;
		public int MaxNum;
		public Dictionary<ulong, BarInfo> UIBars;

		public TimeQueueData (TimeQueueType type, int maxNum)
		{
				Type = type;
				MaxNum = maxNum;
				UIBars = new Dictionary<ulong, BarInfo> ();
		}

		public bool HasOverMaxNum ()
		{
				// Full once Count reaches MaxNum; a MaxNum of zero or less reports full even when
				// the queue is empty.
				return UIBars.Count >= MaxNum;
		}

		public BarInfo GetFirstBarInfo ()
		{
				BarInfo barInfo = null;
				// Returns null when empty; otherwise copies the keys into a list only to pick the
				// first one in enumeration order.
				if (UIBars.Count > 0) {
						List<ulong> keys = new List<ulong> (UIBars.Keys);
						barInfo = UIBars [keys [0]];
				}

				return barInfo;
		}

		public void SortTimeQueue ()
		{
				// Zero or one bar is already in order.
				if (UIBars.Count <= 1)
						return;

				Dictionary<ulong, BarInfo> bars = new Dictionary<ulong, BarInfo> ();
				List<ulong> keys = new List<ulong> (UIBars.Keys);
				ulong updatedId;
				// Bubble sort on the key list: pass i stops i entries early, and adjacent keys
				// swap only on strictly greater PassSeds, so equal bars keep their order. Example:
				// PassSeds 30, 10, 20 becomes 10, 30, 20 after the first swap, then 10, 20, 30.
				for (int i = 0; i < keys.Count; i++) {
						for (int j = 0; i + j < keys.Count - 1; j++) {
								if (UIBars [keys [j]].PassSeds > UIBars [keys [j + 1]].PassSeds) {								
										updatedId = keys [j];
										keys [j] = keys [j + 1];
										keys [j + 1] = updatedId;
								}
						}
				}

				// UIBars is cleared below, so the values are first kept in a temporary dictionary
				// under the sorted key order.
				for (int i = 0; i < keys.Count; i++) {
						bars.Add (keys [i], UIBars [keys [i]]);
				}

				UIBars.Clear ();
				for (int i = 0; i < keys.Count; i++) {
						UIBars.Add (keys [i], bars [keys [i]]);
				}
		}
}

/// <summary>
/// Type decides which payload field below is filled, as the markers on those fields show.
/// </summary>
public class BarInfo
{
	public ulong BarID;
	public uint equip;
		public uint CGuID;
		public TimeQueueType Type;
		public float CreatTime;
		/// <summary>
		/// Seconds is the total duration and PassSeds the elapsed part; the march and task
		/// constructors derive PassSeds as total minus time left.
		/// </summary>
		public int Seconds;
		public int PassSeds;
		public bool isHelpApplyed;
		
		public mProgressBar BarObj;
		public bool BarDone;
		public long BarCount;

		//TimeQueueType.Build ,  TimeQueueType.Destroy
		public CityBuildInfo BuildInfo;
		//TimeQueueType.UnlockLand
		public CityLandInfo LandInfo;
		//TimeQueueType.March
		public marchinfo MarchBarInfo;
		//TimeQueueType.BuffieTime
		public Buffinfo BuffInfo;
		//TimeQueueType.Develop
		public CityTechInfo TechInfo;
		//TimeQueueType.DailyTask,TimeQueueType.AllianceTask,TimeQueueType.VipTask
		public OperationTaskData DailyTaskInfo;
		//TimeQueueType.Draft
		public int DraftCount;
		//TimeQueueType.Prepare
		public Res_Type Res_Type;
	public BarInfo ()
	{
	}

		public BarInfo (TimeQueueType barType, ulong barId, uint cityId)
		{
				Type = barType;
				BarID = barId;
				CGuID = cityId;
				// Every constructor except the parameterless one stamps Unity's Time.time here.
				CreatTime = Time.time;
		}

		public BarInfo (TimeQueueType barType, ulong barId, uint cityId, CityBuildInfo binfo)
		{
				Type = barType;
				BarID = barId;
				CGuID = cityId;
				BuildInfo = binfo;
				CreatTime = Time.time;
		}

		public BarInfo (ulong barId, uint cityId, CityLandInfo linfo)
		{
				Type = TimeQueueType.UnlockLand;
				BarID = barId;
				CGuID = cityId;
				LandInfo = linfo;
				CreatTime = Time.time;
		}

		public BarInfo (uint barId, uint cityId, marchinfo minfo)
		{
				Type = TimeQueueType.March;
				BarID = barId;
				CGuID = cityId;
				MarchBarInfo = minfo;
				// Example: total_time 60 and left_time 45 give Seconds 60 and PassSeds 15.
				Seconds = minfo.total_time;
				PassSeds = minfo.total_time - minfo.left_time;
				CreatTime = Time.time;
		}

		public BarInfo (uint barId, uint cityId, CityTechInfo tinfo)
		{
				Type = TimeQueueType.Develop;
				BarID = barId;
				CGuID = cityId;
				TechInfo = tinfo;
				CreatTime = Time.time;
		}

		public BarInfo (uint cityId, int total_time, OperationTaskData operationTask)
		{
				// Only the three task types set Type; any other taskType leaves Type at its
				// default enum value.
				switch(operationTask.taskType) {
						case TaskType.DailyTask :
								Type = TimeQueueType.Daily_Task_Speed_Up;
								break;
						case TaskType.AllianceTask :
								Type = TimeQueueType.League_Task_Speed_Up;
								break;
						case TaskType.VipTask :
								Type = TimeQueueType.Vip_Task_Speed_Up;
								break;
				}
        BarID = operationTask.taskId;
				CGuID = cityId;
				Seconds = total_time;
				PassSeds = total_time - operationTask.leftTime;
				CreatTime = Time.time;
		}

		public void UpdateBarTime (int passTime)
		{
				// Overwrites elapsed seconds with an absolute value rather than adding to it.
				PassSeds = passTime;
		}
}
