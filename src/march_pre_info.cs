using proto.new_message;

/// <summary>
/// Request data for sending a march.
/// </summary>
public class march_pre_info
{
	public march_Type m_type;
	public int m_time;
	/// <summary>
	/// 获取资源.
	/// </summary>
	public int m_Count;
	/// <summary>
	/// 表现位置 唯一ID
	/// </summary>
	public uint KindomId;
	public int Pos_X;
	public int Pos_Y;

	/// <summary>
	/// 未去程的时候为NULL,且不使用
	/// </summary>
	public marchinfo MarchInfo;
	
	public march_pre_info(){
		
	}
}
