/// <summary>
/// Countdown for a mass; elapsed seconds are totalTimer minus leftTimer, for example 300 − 120 =
/// 180.
/// </summary>
public struct JoinBattleMassTimer
{
    public int totalTimer;              // 集结总时间，单位秒
	public int leftTimer;               // 集结剩余时间，单位秒
}
