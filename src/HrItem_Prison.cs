/*
 * Drives one row of the hero list for a hero held in prison or captivity. Awake looks up every
 * label, button and slider by child path, sets fixed localized captions and wires the click
 * handlers, so the prefab hierarchy must match these paths exactly. Init then fills the row from a
 * HeroInfo: it reads coordinates, ids and remaining times from the JSON in its extend field,
 * starts a countdown that ticks once per timer call, and shows the skill icons. The contact and
 * rescue handlers parse the saved Extend string again on each click. Renaming is coordinated with
 * the other rows through HeroMgr and two shared EventSysteam events.
 */
using LitJson;
using proto.new_message;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using HeroInfo = proto.new_message.HeroInfo;


	public class HrItem_Prison : MonoBehaviour {

        private UILabel lblValHeroName;
        private UILabel lblValXYZ;
        private UILabel lblValWz;
        private UILabel lblValLv;

        private UISlider slider;
        private UnityEngine.Transform HeroIcon;

        private UILabel lblName;
        private UILabel lblState;
        private UILabel lblWz;
        private UILabel lblSkill;
        private UILabel lblPrison;
        private UILabel lblTime;

        private UILabel lblBtnLeft;
        private UILabel lblBtnCenter;
        private UILabel lblBtnRight;

        private uint HeroID;
        private string SelfName;
        /// <summary>
        /// Kept as raw JSON so that ContactButtonFunc and RescueButtonFunc can parse it again when
        /// clicked.
        /// </summary>
        private string Extend;
        /// <summary>
        /// Handle returned by TimerMgr.AddTimer for the current countdown. It keeps its default of
        /// zero until Init starts a countdown.
        /// </summary>
        private int countdownTimer;

        /// <summary>
        /// SkillIconGroup holds the three skill sprites in Cs_sp01, Cs_sp02, Cs_sp03 order.
        /// IconGroup maps skill slot keys 1, 2 and 3 to those sprites and is rebuilt on every
        /// ShowSkillIcon.
        /// </summary>
        private List<UISprite> SkillIconGroup = new List<UISprite>();
        private Dictionary<int, UISprite> IconGroup = new Dictionary<int, UISprite>();

        private UnityEngine.GameObject ContactButton;
        private UnityEngine.GameObject RewardButton;
        private UnityEngine.GameObject RescueButton;
        private UIButton changeName;
        /// <summary>
        /// True only between this row's rename button press and the next Hero_Rename event, so that
        /// only the row that opened the dialog takes the new name.
        /// </summary>
        private bool selectHero;
        private GameObject reHeroName;
		// Use this for initialization
		void Awake () {
            UnityEngine.Transform InfoGroup = transform.FindChild("heroTop/InfoGroup");
            HeroIcon = transform.FindChild("heroTop/IconGroup/Icon");
            lblName = InfoGroup.FindChild("NameGroup/Name_bg").GetComponent<UILabel>();
            lblState = InfoGroup.FindChild("StateGroup/State_bg").GetComponent<UILabel>();
            lblWz = InfoGroup.FindChild("CoatofarmsGroup/Cs_bg").GetComponent<UILabel>();
            lblSkill = InfoGroup.FindChild("SkillGroup/skill_bg").GetComponent<UILabel>();
            lblPrison = InfoGroup.FindChild("StateGroup/State").GetComponent<UILabel>();
            lblTime = transform.FindChild("heroTop/Progress Bar/InfoTime").GetComponent<UILabel>();

            lblBtnLeft = transform.FindChild("heroTop/ShowSkillUIButton/Label").GetComponent<UILabel>();
            lblBtnCenter = transform.FindChild("heroTop/ShowArmsUIButton/Label").GetComponent<UILabel>();
            lblBtnRight = transform.FindChild("heroTop/HeroInfoButton/Label").GetComponent<UILabel>();

            ContactButton = transform.FindChild("heroTop/ShowSkillUIButton").gameObject;
            RewardButton = transform.FindChild("heroTop/ShowArmsUIButton").gameObject;
            // The reward button starts disabled, and nothing in this class enables it.
            RewardButton.GetComponent<UIButton>().isEnabled = false;
            RescueButton = transform.FindChild("heroTop/HeroInfoButton").gameObject;

            lblValXYZ = InfoGroup.FindChild("StateGroup/XYZ").GetComponent<UILabel>();
            lblValHeroName = InfoGroup.FindChild("NameGroup/Name").GetComponent<UILabel>();
            lblValWz = InfoGroup.FindChild("CoatofarmsGroup/NonShowLable").GetComponent<UILabel>();
            lblValLv = transform.FindChild("heroTop/IconGroup/LvGroup/Lv").GetComponent<UILabel>();

            slider = transform.FindChild("heroTop/Progress Bar").GetComponent<UISlider>();
            changeName = InfoGroup.FindChild("NameGroup/btn_ChangeName").GetComponent<UIButton>();

            // The rename dialog lives under the UI_HeroList page, so that page must already be
            // loaded when this row's Awake runs.
            reHeroName = UIMgr.Instance.GetPage(EUIPage.UI_HeroList).UIGo.transform.FindChild("SecondUI_HeroReNameUI").gameObject;

            lblName.text = I18N.T("hero_2");
            lblState.text = I18N.T("hero_3");
            lblWz.text = I18N.T("hero_4");
            lblSkill.text = I18N.T("hero_5");
            lblPrison.text = I18N.T("hero_6");
            lblBtnLeft.text = I18N.T("prison_9");
            lblBtnCenter.text = I18N.T("prison_11");
            lblBtnRight.text = I18N.T("prison_10");
            lblValWz.text = I18N.T("map_3");


            SkillIconGroup.Add(transform.FindChild("heroTop/InfoGroup/SkillGroup/Cs_sp01").GetComponent<UISprite>());
            SkillIconGroup.Add(transform.FindChild("heroTop/InfoGroup/SkillGroup/Cs_sp02").GetComponent<UISprite>());
            SkillIconGroup.Add(transform.FindChild("heroTop/InfoGroup/SkillGroup/Cs_sp03").GetComponent<UISprite>());

            UIEventListener.Get(HeroIcon.gameObject).onClick = HeroInfoButtonFunc;
            UIEventListener.Get(ContactButton).onClick = ContactButtonFunc;
            UIEventListener.Get(RewardButton).onClick = RewardButtonFunc;
            UIEventListener.Get(RescueButton).onClick = RescueButtonFunc;
            // Clicking the coordinate label starts a rescue, just like the rescue button.
            UIEventListener.Get(lblValXYZ.gameObject).onClick = RescueButtonFunc;


            // Every row subscribes to these shared events. OnDestroy removes the same handlers, so
            // a destroyed row is no longer called.
            EventSysteam.CloseHeroReNameUI += CloseHeroReNameUIFunc;
            EventSysteam.Hero_Rename += Hero_RenameFunc;
            // Records this hero as current in HeroMgr and marks this row as the rename source. It
            // then clears the dialog input and fills its preview from CurrentHeroInfo before
            // showing it. Find returns the first hero whose heroID matches.
            changeName.onClick.Add(new EventDelegate(()=> {
                HeroMgr.Instance.CurrentHeroID = HeroID;
                HeroMgr.Instance.CurrentHeroInfo = HeroMgr.Instance.heroGroup.Find(x => x.heroID == HeroID);
                selectHero = true;
                var heroReName = reHeroName.GetComponent<HeroReName>();
                heroReName.m_Input.value = string.Empty;
                heroReName.SetHeroUIShow(HeroMgr.Instance.CurrentHeroInfo.heroFace, HeroMgr.Instance.CurrentHeroInfo.heroName, HeroMgr.Instance.CurrentHeroInfo.heroLevel.ToString());
                reHeroName.SetActive(true);

            }));
        }
        private void CloseHeroReNameUIFunc()
        {
            reHeroName.SetActive(false);
        }

        /// <summary>
        /// Runs in every row on each Hero_Rename. The label changes only in the row that opened the
        /// dialog, while its id is still CurrentHeroID and LocalSaveName is non-empty. The flag is
        /// cleared in every case, so a later rename started from another row leaves this row alone.
        /// </summary>
        private void Hero_RenameFunc()
        {
            if (selectHero && HeroMgr.Instance.CurrentHeroID == HeroID && !string.IsNullOrEmpty(HeroMgr.Instance.LocalSaveName))
            {
                lblValHeroName.text = HeroMgr.Instance.LocalSaveName;
            }
            selectHero = false;
        }

        void OnDestroy()
        {
            EventSysteam.CloseHeroReNameUI -= CloseHeroReNameUIFunc;
            EventSysteam.Hero_Rename -= Hero_RenameFunc;
        }

        public void Init(HeroInfo info)
        {
            this.HeroID = info.heroID;
            this.SelfName = info.heroName;
            this.Extend = info.extend;
            // A countdown from an earlier Init of this row stops here.
            TimerMgr.Instance.RemoveTimer(countdownTimer);

            HeroIcon.GetComponent<UISprite>().spriteName = HeroMgr.Instance.ShowHeroIcon(info.heroFace, 2);
            lblValHeroName.text = info.heroName;
            lblValLv.text = info.heroLevel.ToString();

            // When prison_kingdom is absent, lblValXYZ keeps whatever text it had before.
            // Otherwise a JSON with kingdom 3, x 120 and y 45 shows as the underlined link K:3
            // X:120 Y:45.
            JsonData json = JsonMapper.ToObject(info.extend);
            if (json.Contains("prison_kingdom"))
            {
                lblValXYZ.text = string.Format("[u]K:{0} X:{1} Y:{2}[-]", json["prison_kingdom"], json["prison_x"], json["prison_y"]);
            }
            if (json.Contains("prison_left_time") || json.Contains("captive_left_time"))
            {
                // State 3 reads captive_left_time, uses captive_total_time as the full span and
                // takes caption prison_8. Any other state reads prison_left_time against
                // UIPrisonMsg.TotalTime and takes prison_7. Appending "" turns the JsonData into a
                // string for int.Parse.
                int time = info.heroState == 3 ? int.Parse(json["captive_left_time"] + "") : int.Parse(json["prison_left_time"] + "");
                string key = info.heroState == 3 ? "prison_8" : "prison_7";
                long total = info.heroState == 3 ? int.Parse(json["captive_total_time"] + "") : UIPrisonMsg.TotalTime;
                // The callback captures time and lowers it by one per call. Each call shows the
                // caption and the formatted remaining time and sets the slider to time/total. It
                // returns false once the row is destroyed or right after showing zero, so a start
                // of 3 shows 3, 2, 1, 0 over four calls.
                countdownTimer = TimerMgr.Instance.AddTimer(delegate
                {
                    // Unity's overloaded null check is true once this component has been
                    // destroyed, so a removed row stops touching its labels.
                    if (this == null)
                    {
                        return false;
                    }
                    lblTime.text = I18N.T(key) + ":" + UIUsefulTool.FormatTimeStr(time);
                    // Multiplying by 1f forces float division. For example, time 90 against total
                    // 3600 puts the slider at 0.025, where integer division would give 0.
                    slider.value = time * 1f / total;
                    if (time <= 0)
                    {
                        return false;
                    }
                    --time;

                    if (HeroMgr.Instance.HeroGroupForCity.ContainsKey(DataMgr.CCastleGuid))
                    {
                        var temp = HeroMgr.Instance.HeroGroupForCity[DataMgr.CCastleGuid].FindIndex(item => item.heroID == info.heroID);
                    }

                    return true;
                }, 0f, 1f, 0f);
            }

            // The dictionary indexer throws when skillGroupByHeroID has no entry for this hero.
            // The entry's keys are skill slot numbers.
            ShowSkillIcon(HeroMgr.Instance.skillGroupByHeroID[info.heroID]);
        }

        /// <summary>
        /// Maps slot n to the n-th sprite, counting from 1. It uses Add, so IconGroup must be empty
        /// beforehand.
        /// </summary>
        private void SetIconPos()
        {
            if (SkillIconGroup != null && SkillIconGroup.Count > 0)
            {
                for (int i = 0; i < SkillIconGroup.Count; i++)
                {
                    IconGroup.Add(i + 1, SkillIconGroup[i]);
                }
            }
        }

        void ShowSkillIcon(Dictionary<int, HeroMgr.skillStruct> m_SkillGroup)
        {
            // Clearing first lets Init run again on the same row; otherwise Add would throw on the
            // keys already present.
            IconGroup.Clear();
            SetIconPos();
            GameObject temp = null;
            // Slots 2 and 3 may be missing from the hero's skills. In that case a click on their
            // Cs_sp02_side or Cs_sp03_side overlay shows the hero_skill_key_4 or hero_skill_key_5
            // notice. Slot 1 gets no such handling.
            if (!m_SkillGroup.ContainsKey(2))
            {
                temp = IconGroup[2].transform.parent.FindChild("Cs_sp02_side").gameObject;
                if (temp)
                {
                    UIEventListener.Get(temp).onClick = delegate (GameObject go) { UIMgr.Instance.AddMainUINotify(I18N.T("hero_skill_key_4")); };
                }
            }
            if (!m_SkillGroup.ContainsKey(3))
            {
                temp = IconGroup[3].transform.parent.FindChild("Cs_sp03_side").gameObject;
                if (temp)
                {
                    UIEventListener.Get(temp).onClick = delegate (GameObject go) { UIMgr.Instance.AddMainUINotify(I18N.T("hero_skill_key_5")); };
                }
            }

            // Each skill's icon name comes from the hero_skill config row keyed by its skillID as
            // a string. A skill with isEffect 0 is tinted black. A key outside 1 to 3 throws,
            // because IconGroup holds only those keys.
            foreach (var item in m_SkillGroup)
            {
                string icon = ConfigMgr.Instance.getTable("hero_skill")[item.Value.skillID.ToString()]["icon"];
                IconGroup[item.Key].spriteName = icon;
                if (item.Value.isEffect == 0)
                {
                    IconGroup[item.Key].color = Color.black;
                }
            }
        }

        /// <summary>
        /// Publishes this hero's id, name and Extend to HeroMgr, opens the detail page, closes the
        /// list and more-menu pages, and requests equipment and properties. CurrentHeroInfo is set
        /// only afterwards, by a full scan: with duplicate ids the last match wins, and with no
        /// match it keeps its previous value.
        /// </summary>
        void HeroInfoButtonFunc(GameObject ob)
        {
            HeroMgr.Instance.CurrentHeroID = HeroID;
            HeroMgr.Instance.CurrentHeroName = SelfName;
            HeroMgr.Instance.CurrentExtend = Extend;
            UIMgr.Instance.Open(EUIPage.UI_HeroParticularInfo, null);
            UIMgr.Instance.Close(EUIPage.UI_HeroList);
            UIMgr.Instance.Close(EUIPage.UI_MoreMenu);
            HeroMgr.Instance.Send_c2s_get_hero_equip_request(HeroMgr.Instance.CurrentHeroID);
            HeroMgr.Instance.c2s_hero_property_request(HeroID);
            foreach (var item in HeroMgr.Instance.heroGroup)
            {
                if (item.heroID == HeroID)
                {
                    HeroMgr.Instance.CurrentHeroInfo = item;
                }
            }
        }

        void ContactButtonFunc(GameObject ob)
        {
            // Acts only when Extend has prison_id. That id is parsed as a uint and sent along with
            // prison_name, an empty string, 2 and UI_HeroList.
            JsonData json = JsonMapper.ToObject(Extend);
            if(json.Contains("prison_id"))
            {
                UIPrisonMsg.SendEmail(uint.Parse(json["prison_id"] + ""), json["prison_name"] + "" ,string.Empty, 2, EUIPage.UI_HeroList);
            }
        }

        void RewardButtonFunc(GameObject ob)
        {
        }

        void RescueButtonFunc(GameObject ob)
        {
            // Acts only when Extend has prison_x. prison_y is then read too, and both are parsed
            // as int before UIPrisonMsg.Rescue is called.
            JsonData json = JsonMapper.ToObject(Extend);
            if (json.Contains("prison_x"))
            {
                int X = int.Parse(json["prison_x"].ToString());
                int Y = int.Parse(json["prison_y"].ToString());
                UIPrisonMsg.Rescue(X, Y);
            }
        }
        
    }
