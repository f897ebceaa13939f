/*
 * Bundles a march request with the callback to run once sending succeeds.
 */
using System;

public class ExpeditionInfo
{
	//发兵请求信息
	public march_pre_info PreInfo;
	//发兵成功执行动作
	public Action DoSrcAction;
}
