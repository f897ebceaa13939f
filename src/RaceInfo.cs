/*
 * Records a race type, whether it is unlocked, and an unlock time value.
 */
using UnityEngine;
using LitJson;

public class RaceInfo
{
		public bool Unlocked;

		public RaceInfo ()
		{

		}

		public RaceType rType { get; set; }

		public int UnlockedTime { get; set; }
}
