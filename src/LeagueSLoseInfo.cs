/*
 * Tracks whether a castle is damaged, when the applied buff ends, and the applying league's tag.
 * It can be set from a JSON string, from parsed JsonData or from direct values.
 */
using LitJson;

public class LeagueSLoseInfo
{
	public bool isLosing;//城堡是否受损坏
	public long endTime;//施加的buff将于什么时间消失
	public string winTag;	//施加方联盟Tag
	
	public LeagueSLoseInfo(){
		
	}
	
	public void UpLoseInfo(string sLoseInfo)
	{
		JsonData info = JsonMapper.ToObject(sLoseInfo);
		// Any isLosing of 1 or more counts as losing; values pass through ToString before parsing,
		// so non-numeric text throws.
		isLosing = int.Parse(info["isLosing"].ToString())>=1?true:false;
		endTime = long.Parse(info["endTime"].ToString());
		winTag = info["tag"].ToString();

	}
	public void UpLoseInfo(JsonData loseData)
	{
		isLosing = int.Parse(loseData["isLosing"].ToString())>=1?true:false;
		endTime = long.Parse(loseData["endTime"].ToString());
		winTag = loseData["tag"].ToString();
	}

	public void UpLoseInfo(int isLose, string fighter_tag)
	{
		isLosing = isLose >= 1 ? true : false;
		// This overload always resets endTime to zero.
		endTime = 0;
		winTag = fighter_tag;
	}
}
