/*
 * Holds flag labels that stay attached to a map Transform. MapFlagUI stores the Transform passed
 * to its constructor. Each subclass clones its Prefab, parents the clone under
 * KindomMapLabel_Root, tilts it 45 degrees and adds a Follow_Targert component pointed at that
 * Transform. The relic flag also sets its icon and level background on the Prefab before cloning.
 * Neither flag registers itself with KindomSceneMgr.
 */
using UnityEngine;

public abstract class MapFlagUI : MapBaseUI
{
	/// <summary>
	/// The Transform that each cloned flag follows. It is fixed at construction.
	/// </summary>
	protected Transform Target;

	protected MapFlagUI(Transform target, string name)
		: base(name)
	{
		Target = target;
	}
}

/// <summary>
/// 圣物旗标
/// </summary>
public class MapRelicFlagUI : MapFlagUI
{
	UISprite _icon;
	UISprite _bg;
	
	public MapRelicFlagUI(Transform target)
		: base(target, "RelicIcon")
	{
		
	}
	
	protected override void Init()
	{
		_icon = Prefab.FindChild("icon").GetComponent<UISprite>();
		_bg = Prefab.FindChild("Bg").GetComponent<UISprite>();
	}
	
	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		// The icon is looked up by relic id, and the background by uicast.lv rather than
		// m_relic_level.
		_icon.spriteName = FGetTableValue.Get_Relic_Type_Icon_string(uicast.m_relic_id, "icon");
		_bg.spriteName = FGetTableValue.Get_Relic_Level_Bg_string(uicast.lv);
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
		// Follow_Targert is added to the clone only, so the Prefab never follows anything.
		Go.AddComponent<Follow_Targert>().target = Target;
	}
}

/// <summary>
/// 监狱囚徒旗标
/// </summary>
public class MapPrisonFlagUI : MapFlagUI
{
	public MapPrisonFlagUI(Transform target)
		: base(target, "PrisonIcon")
	{

	}

	protected override void Init()
	{
		
	}

	protected override void DoSetInfo(UIKingdomSpriteMgr uicast)
	{
		Go = GameObject.Instantiate(Prefab.gameObject) as GameObject;
		UIUsefulTool.SetGridChild(Go, KindomMapLabel_Root, 15f);
		Go.transform.localRotation = Quaternion.Euler(45f, 0f, 0f);
		Go.AddComponent<Follow_Targert>().target = Target;
	}
}
