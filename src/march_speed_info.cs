/*
 * Pairs a march speed with a time value, both set by the constructor.
 */
using UnityEngine;

public struct march_speed_info
{
	public float march_speed;
	public int marh_time;
	public march_speed_info(float _speed,int _time)
	{
		march_speed = _speed;
		marh_time = _time;
	}
}
