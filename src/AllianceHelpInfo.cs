/// <summary>
/// One alliance help request and how often it has been helped.
/// </summary>
public class AllianceHelpInfo
{

		public ulong Help_ID;
		//帮助ID
		public uint City_ID;//帮助所属城市ID
		public int Rank;
		public int LandID;
		//帮助的地块ID
		public int ConfigID;
		//建筑ID
		public TimeQueueType BOperType;
		//此次帮助时间队列的操作类型
		public ulong Member_ID;
		//帮助者的ID
		public string Member_Name;
		//帮助者的名字
		public int HelpContCur;
		///帮助者已助力次数
		public int HelpContMax;
		//帮助者还可以助力的次数

		public AllianceHelpInfo ()
		{
		}
}
