/// <summary>
/// Pairs an unsigned id with an unsigned state value, both set by the constructor.
/// </summary>
public class Alarm_info
{
	public Alarm_info(uint _id,uint _state)
	{
		m_id = _id;
		m_state = _state;
	}
	public uint m_id;
	public uint m_state;
}
