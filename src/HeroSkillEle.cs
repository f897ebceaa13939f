/*
 * Drives one hero skill slot. Awake finds its labels and buttons by child path and subscribes to
 * two EventSysteam events, and SetInfo fills the slot from its "hero_skill" config row. The change
 * button raises a skill-change event. The add-point button turns off its own collider and raises
 * an add-point request; the collider comes back on when Res_skillPointButton fires while the slot
 * is below level 20. When UptateSkill fires, only the slot whose position equals HeroMgr's
 * CurSend_SkillPos reloads itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSkillEle : MonoBehaviour
{
	private int _sKillPos;
	private int _skillId;
	private int _skillLv;

	private UISprite _skillIcon;
	private UILabel _lblSkillLv;
	private UILabel _skillName;

	private UILabel _curInfoTitle;
	private UILabel _curInfo;
	private UILabel _nexInfoTitle;
	private UILabel _nexInfo;

	private UILabel _changeLable;
	private UILabel _addPiont;

	private UIButton _changeButton;
	private UIButton _addButton;

	/// <summary>
	/// OnDestroy removes the same two handlers, so a destroyed slot no longer receives the events.
	/// </summary>
	protected void Awake()
	{
		_skillIcon = transform.Find ("IconGroup/Icon").gameObject.GetComponent<UISprite> ();

		_lblSkillLv = transform.Find ("IconGroup/NumGroup/Num").gameObject.GetComponent<UILabel>();

		_skillName = transform.Find ("IconGroup/Label").gameObject.GetComponent<UILabel>();

		_curInfoTitle = transform.Find ("InfoGroup/CurrentGroup/Name_bg").gameObject.GetComponent<UILabel>();
		_curInfo = transform.Find ("InfoGroup/CurrentGroup/Name").gameObject.GetComponent<UILabel>();

		_nexInfoTitle = transform.Find ("InfoGroup/NextGroup/Name_bg").gameObject.GetComponent<UILabel>();
		_nexInfo = transform.Find ("InfoGroup/NextGroup/Name").gameObject.GetComponent<UILabel>();

		_changeButton = transform.Find ("ChangeButton").gameObject.GetComponent<UIButton>();
		_addButton = transform.Find ("AddPointButton").gameObject.GetComponent<UIButton>();

		_changeLable = transform.Find ("ChangeButton/Label").gameObject.GetComponent<UILabel>();
		_addPiont = transform.Find ("AddPointButton/Label").gameObject.GetComponent<UILabel>();

		
		_changeLable.text = I18N.T("hero_skill_key_8");
		_addPiont.text = I18N.T("hero_skill_key_9");

		UIEventListener.Get (_changeButton.gameObject).onClick = ChangeButtonFunc;
		UIEventListener.Get (_addButton.gameObject).onClick = AddButtonFunc;

		EventSysteam.UptateSkill += UptateSkillLv;
		EventSysteam.Res_skillPointButton += Res_skillPointButtonFunc;
	}

	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="kvSkill">Skill position and skill info.</param>
	public void SetInfo(KeyValuePair<int,HeroMgr.skillStruct> kvSkill)
	{
		// skillPoint serves as the slot level. If the config row is missing, nothing on screen
		// changes. Each call adds skillPoint to HeroMgr's skillNumAll.
		_skillId = kvSkill.Value.skillID;
		_sKillPos = kvSkill.Key;


		Dictionary<string,string> config = ConfigMgr.Instance.CheckLine(kvSkill.Value.skillID, "hero_skill",new string[]{"icon","name","des","data"});

		if (config != null)
	 	{
			// 初始化技能槽数据
			string icon = config["icon"];
			string name = I18N.T(config["name"]);

			// 初始化技能点数上限计数
			HeroMgr.Instance.skillNumAll += kvSkill.Value.skillPoint;
			
			// 初始化技能槽显示
			int heroLv = kvSkill.Value.skillPoint;
			SetEleShow(icon,heroLv,name);

			
			
			string des = I18N.T(config["des"]);
			string data = config["data"];


			Log.DTag (this.GetType().Name, "data:{0}", data);

			// "data" must be an integer string, or int.Parse throws. Example: data "150" at level
			// 3 gives a step of 1.5, a current value of 4.5 and a next value of 6. Each value is
			// rounded to two decimals and placed into the translated description format.
			double dataF = int.Parse(data) / 100f;

			double num = System.Math.Round(dataF * heroLv,2);

			string curInfo = string.Format(des,num.ToString().TrimEndDotZero());

			Log.ETag(this.GetType().Name, curInfo);

			double num2  = System.Math.Round(num + dataF,2);

			string nextInfo = string.Format(des,num2.ToString().TrimEndDotZero());

			Log.ETag(this.GetType().Name, nextInfo);


			SetSkillInfoShow(I18N.T("union_83"),curInfo,I18N.T("union_84"),nextInfo,heroLv);
		}
	}


	protected void OnDestroy()
	{
		EventSysteam.UptateSkill -= UptateSkillLv;
		EventSysteam.Res_skillPointButton -= Res_skillPointButtonFunc;
	}

	private void UptateSkillLv()
	{
		// Every live slot receives this event, so slots at other positions ignore it.
		if (HeroMgr.Instance.CurSend_SkillPos == _sKillPos) 
		{
			HeroMgr.skillStruct kkss = HeroMgr.Instance.skillGroupByHeroID[HeroMgr.Instance.CurrentHeroID][_sKillPos];

			// SetInfo counts this slot's points again, so the previously counted points come off first.
			HeroMgr.Instance.skillNumAll -= _skillLv;

			SetInfo(new KeyValuePair<int,HeroMgr.skillStruct>(_sKillPos,kkss));

			// The add button is enabled again below the cap; SetEleShow disables it at exactly 20.
			if(kkss.skillPoint < 20)
			{
				_addButton.isEnabled = true;
			}
		}
	}

	// 替换按钮
	private void ChangeButtonFunc(GameObject ob)
	{
		EventSysteam.RaiseHeroSkillChange(_skillId,_sKillPos);
	}

	// 请求加点按钮
	private void Res_skillPointButtonFunc()
	{
		// Uses the level stored by the last SetEleShow call.
		if(_skillLv < 20)
		{
			_addButton.transform.collider.enabled = true;
		}
	}
	// 加点按钮
	private void AddButtonFunc(GameObject ob)
	{
		// Turning off the collider blocks repeat clicks while a request is pending. When no points
		// are left, a notice is shown and the collider is turned back on at once.
		_addButton.transform.collider.enabled = false;

		// 当前可加点数 > 0
		if(HeroMgr.Instance.addPointNum > 0)
		{
			EventSysteam.RaiseHeroSkillAddPoint(_sKillPos);
		}
		else
		{
			string s = I18N.T("hero_skill_key_7");
			UIMgr.Instance.AddMainUINotify(s);
			_addButton.transform.collider.enabled = true;
		}
	}

	// 设置技能槽
	private void SetEleShow(string icon,int lv,string name)
	{
		_skillIcon.spriteName = icon;
		_lblSkillLv.text = lv + string.Empty;
		_skillLv = lv;


		if(_skillLv == 20) _addButton.isEnabled = false;

		_skillName.text = name;
	}
	// 设置技能槽效果提示
	private void SetSkillInfoShow(string curTitle,string curInfo,string nextTitle,string nextInfo,int mLv)
	{
		_curInfoTitle.text = curTitle;
		_curInfo.text = curInfo;
		_nexInfoTitle.text = nextTitle;

		// 达到顶级技能状态
		if(mLv == 20)
		{
			_nexInfo.text = I18N.T("build_info_12");
		}
		else
		{
			_nexInfo.text = nextInfo;
		}
	}
}
