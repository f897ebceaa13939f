/*
 * Shows a pop-up grid of heroes so one can be picked for the choice type held in HeroMgr: a job in
 * a city (SetJob), or a hero for adventure, attackmonster, Expeditions, mass or WorkTask. Open
 * loads the prefab. fillContent reads the city id and builds the grid through CreatHeroItem. That
 * method sorts HeroMgr's hero list, clones a template row per hero, styles it through SetHeroItem
 * and SetItemInfo, and indexes it by hero id. The pick lives in the static defaultHeroID, which
 * outlives the window. Clicks change it and then send a job request or raise a selection event,
 * and the event handlers re-highlight or rebuild the grid.
 */
using DG.Tweening;
using proto.new_message;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroChangeCommon : UIBase
{
  /// <summary>
  /// Prefab name requested from the "ui.ab" bundle in Open.
  /// </summary>
  private readonly string UIAssetName = "Select_heroPOP";
  /// <summary>
  /// Template row found by InitPage under "Item"; CreatHeroItem clones it once per hero.
  /// </summary>
  private Transform _item;
  private UIGrid m_Grid;
  private UISprite TempClose;
  private UILabel TitleName;
  private UIPanel scrollView;
  private UIScrollView view;
  /// <summary>
  /// Maps hero id to its row. CreatHeroItem fills it with only the rows that survive SetHeroItem,
  /// DestroyAllChild empties it, and the event handlers use it to toggle highlights.
  /// </summary>
  private Dictionary<uint, GameObject> heroItemGroup = new Dictionary<uint, GameObject>();
  /// <summary>
  /// City id taken from the opening data in InitPage; it limits jobs 1, 2 and 3 to heroes in
  /// HeroGroupForCity for that city.
  /// </summary>
  private uint cityId;
  private static uint _def;

  /// <summary>
  /// Id of the picked hero, with 0 meaning none. It is static, so the pick is kept after this
  /// window closes. The setter logs every write.
  /// </summary>
  public static uint defaultHeroID
  {
    get
    {
      return UIHeroChangeCommon._def;
    }
    set
    {
      Log.D("Prop defaultHeroID = {0}", new object[1]{ (object) value });
      UIHeroChangeCommon._def = value;
    }
  }

  public override void ClickReturnBack()
  {
    // A back action closes the window only when IsMax returns true and is otherwise ignored.
    if (!this.IsMax())
      return;
    this.TempCloseFunc((GameObject) null);
  }

  public UIHeroChangeCommon()
  {
  }

  public override void Open(UIData uidata, object data = null)
  {
    base.Open(uidata, data);
    // The prefab loads through AssetsMgr, and onLoadRes receives the loaded objects.
    AssetsMgr.Instance.GetAsset((GameObjectLoadedCallback) new GameObjectLoadedCallback(this.onLoadRes), "ui.ab", new string[1]
    {
      this.UIAssetName
    });
  }

  protected override void onLoadRes(List<GameObject> gos)
  {
    base.onLoadRes(gos);
  }

  protected override void addEventListener()
  {
    // These are static events, so they hold this window through its handlers until
    // removeEventListener takes the same handlers off again.
    EventSysteam.SetJobSuccess += new EventSysteam.SetJobSuccessHandle(this.SetJobSuccessFunc);
    EventSysteam.HeroChangeCommon_HeroSelect += new EventSysteam.HeroChangeCommon_HeroSelectHandle(this.HeroChangeCommon_HeroSelectFunc);
    EventSysteam.OnHeroListChanged += new EventSysteam.UpdateHander(this.OnHeroListChanged);
  }

  protected override void fillContent()
  {
    // InitPage must run first because CreatHeroItem uses m_Grid, _item and view, which it looks
    // up.
    this.InitPage();
    this.CreatHeroItem(true);
  }

  private void OnHeroListChanged()
  {
    // With no pick yet, the current choice type's default hero from HeroMgr becomes the pick. The
    // grid is rebuilt only if some id is then set, so a list change with no pick and no default
    // leaves the grid as it is.
    if ((int) UIHeroChangeCommon.defaultHeroID == 0)
    {
      HeroInfo forFunc = HeroMgr.Instance.GetDefaultHeroForFunc(HeroMgr.Instance.CurrentHeroChoiseType);
      if (forFunc != null)
        UIHeroChangeCommon.defaultHeroID = forFunc.heroID;
    }
    if ((int) UIHeroChangeCommon.defaultHeroID == 0)
      return;
    this.CreatHeroItem(true);
  }

  protected override void handleLanguage()
  {
  }

  protected override void removeEventListener()
  {
    EventSysteam.SetJobSuccess -= new EventSysteam.SetJobSuccessHandle(this.SetJobSuccessFunc);
    EventSysteam.HeroChangeCommon_HeroSelect -= new EventSysteam.HeroChangeCommon_HeroSelectHandle(this.HeroChangeCommon_HeroSelectFunc);
    EventSysteam.OnHeroListChanged -= new EventSysteam.UpdateHander(this.OnHeroListChanged);
  }

  protected override void afterFillContent()
  {
  }

  public override void Dispose()
  {
    this.TitleName = (UILabel) null;
    this.m_Grid = (UIGrid) null;
    // heroItemGroup is null after this, so no handler that reads it may run once the window is
    // disposed.
    this.heroItemGroup.Clear();
    this.heroItemGroup = (Dictionary<uint, GameObject>) null;
    base.Dispose();
  }

  private void InitPage()
  {
    // The opening data must hold the city id as a uint.
    this.cityId = (uint) this.m_Data;
    Log.DTag("hero", "初始化英雄选择界面,城堡ID:{0}", new object[1]
    {
      (object) this.cityId
    });
    this._item = this.getChild("Item");
    this.m_Grid = this.getElement<UIGrid>("DragPanel/Panel/Grid");
    this.TempClose = this.getElement<UISprite>("bg");
    this.TitleName = this.getElement<UILabel>("Bg_pop/Lbl_title");
    this.TitleName.text = I18N.T("hero_chooice_1");
    // scrollView and view come from the same "DragPanel/Panel" object, as its panel and its scroll
    // view.
    this.scrollView = this.getElement<UIPanel>("DragPanel/Panel");
    this.view = this.getElement<UIScrollView>("DragPanel/Panel");
    UIEventListener.Get(this.TempClose.gameObject).onClick = new UIEventListener.VoidDelegate(this.TempCloseFunc);
  }

  private void TempCloseFunc(GameObject ob)
  {
    this.Close();
  }

  private void HeroChangeCommon_HeroSelectFunc(HeroInfo info)
  {
    // Clears the highlight on the current pick's row. The new hero is stored and highlighted only
    // if it has a row, and a notice is then posted. Otherwise the old row stays unhighlighted
    // while defaultHeroID keeps its value.
    if (this.heroItemGroup.ContainsKey(UIHeroChangeCommon.defaultHeroID))
      this.heroItemGroup[UIHeroChangeCommon.defaultHeroID].GetComponent<HeroItem>().ChangeDefaultShow(false);
    if (!this.heroItemGroup.ContainsKey(info.heroID))
      return;
    UIHeroChangeCommon.defaultHeroID = info.heroID;
    Log.D("HeroChangeCommon_HeroSelectFunc defaultHeroID={0}", new object[1]
    {
      (object) UIHeroChangeCommon.defaultHeroID
    });
    this.heroItemGroup[info.heroID].GetComponent<HeroItem>().ChangeDefaultShow(true);
    UIMgr.Instance.AddMainUINotify(I18N.T("mass_100"));
  }

  private void SetJobSuccessFunc(uint heroID)
  {
    // Same steps as a selection but without a notice, and the highlight is set before the id is
    // stored.
    if (this.heroItemGroup.ContainsKey(UIHeroChangeCommon.defaultHeroID))
      this.heroItemGroup[UIHeroChangeCommon.defaultHeroID].GetComponent<HeroItem>().ChangeDefaultShow(false);
    if (!this.heroItemGroup.ContainsKey(heroID))
      return;
    this.heroItemGroup[heroID].GetComponent<HeroItem>().ChangeDefaultShow(true);
    UIHeroChangeCommon.defaultHeroID = heroID;
    Log.D("SetJobSuccessFunc defaultHeroID={0}", new object[1]
    {
      (object) UIHeroChangeCommon.defaultHeroID
    });
  }

  public static string GetSuccesRate(uint heroid)
  {
    // Rounds the hero's special success ratio to two decimals and appends "%". For example,
    // 12.3456 gives "12.35%" and 0 gives "0%", which SetItemInfo treats as having no ratio.
    return Math.Round((double) UIDailyTask.CreaterProperty(heroid, "special_success_ratio"), 2).ToString() + "%";
  }

  private void DestroyAllChild()
  {
    int childCount = this.m_Grid.transform.childCount;
    // Goes from the last child to the first because DestroyImmediate detaches each child at once,
    // which shifts the indices of the later children.
    for (int index = childCount - 1; index >= 0; --index)
      UnityEngine.Object.DestroyImmediate((UnityEngine.Object) this.m_Grid.transform.GetChild(index).gameObject);
    this.heroItemGroup.Clear();
  }

  private void CreatHeroItem(bool reset = true)
  {
    this.DestroyAllChild();
    // In SetJob mode, heroes in state 3 or 7 sort after those in other states, and heroes of equal
    // state sort by ascending id. The sort changes HeroMgr's own list in place.
    if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.SetJob)
    {
      HeroMgr.Instance.heroGroup.Sort((Comparison<HeroInfo>) ((item1, item2) =>
      {
        if (item1.heroState == item2.heroState)
          return item1.heroID.CompareTo(item2.heroID);
        if (item2.heroState != (byte) 3 && item2.heroState != (byte) 7 && (item1.heroState == (byte) 3 || item1.heroState == (byte) 7))
          return 1;
        return -1;
      }));
    }
    else
    {
      // In other modes, heroes in state 1 come before the rest, and equal states sort by ascending
      // id.
      HeroMgr.Instance.heroGroup.Sort((Comparison<HeroInfo>) ((item1, item2) =>
      {
        if (item1.heroState == item2.heroState)
          return item1.heroID.CompareTo(item2.heroID);
        if (item2.heroState == (byte) 1 && item1.heroState != (byte) 1)
          return 1;
        return -1;
      }));
    }
    Log.D("CreatHeroItem defaultHeroID={0}", new object[1]
    {
      (object) UIHeroChangeCommon.defaultHeroID
    });
    GameObject gameObject1;
    int num = 1;
    using (List<HeroInfo>.Enumerator enumerator = HeroMgr.Instance.heroGroup.GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        HeroInfo current = enumerator.Current;
        gameObject1 = UnityEngine.Object.Instantiate((UnityEngine.Object) this._item.gameObject) as GameObject;
        // Picks the row status. The picked hero gets 1. Otherwise SetJob gives 3 for states 3 and
        // 7 and 2 for the rest, and other modes give 2 for state 1 and 3 for the rest. Example: in
        // mass mode with nothing picked, a state-1 hero gets 2 and a state-4 hero gets 3, which
        // draws it dark.
        if ((int) UIHeroChangeCommon.defaultHeroID != 0 && (int) UIHeroChangeCommon.defaultHeroID == (int) current.heroID)
          num = 1;
        else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.SetJob)
          num = current.heroState == (byte) 3 || current.heroState == (byte) 7 ? 3 : 2;
        else
          num = current.heroState == (byte) 1 ? 2 : 3;
        // Parents the row under the grid and resets its local position and scale, so Reposition
        // lays rows out from a clean transform.
        gameObject1.transform.parent = this.m_Grid.transform;
        gameObject1.transform.localPosition = Vector3.zero;
        gameObject1.transform.localScale = Vector3.one;
        // The row's name is the hero id as text; onClickFunc and ClickCancel find the HeroInfo by
        // comparing against it.
        gameObject1.name = current.heroID.ToString();
        this.SetHeroItem(gameObject1, current, num, reset);
        if ((int) UIHeroChangeCommon.defaultHeroID != 0 && (int) UIHeroChangeCommon.defaultHeroID == (int) current.heroID)
          gameObject1.transform.SetAsFirstSibling();
        // SetHeroItem can destroy the row with DestroyImmediate. The Unity null check then fails,
        // so the hero gets no entry.
        if ((bool) ((UnityEngine.Object) gameObject1))
          this.heroItemGroup.Add(current.heroID, gameObject1);
      }
    }
    // Lays rows out in sibling order, so the picked hero comes first, and then scrolls the view
    // back to its start.
    this.m_Grid.Reposition();
    this.view.ResetPosition();
  }

  private void SetCancleButtonShow()
  {
    Dictionary<string, Dictionary<string, string>> table = ConfigMgr.Instance.getTable("hero_choice");
    // The hero_choice row is keyed by the numeric choice type. Its "permit" value of 1 or 2 sets
    // the panel's clip region, while any other value, or a missing row, only logs an error.
    if (table.ContainsKey(((int) HeroMgr.Instance.CurrentHeroChoiseType).ToString()))
    {
      uint uint32 = uint.Parse(table[((int) HeroMgr.Instance.CurrentHeroChoiseType).ToString()]["permit"]);
      if ((int) uint32 == 1)
      {
        this.scrollView.baseClipRegion = new Vector4(0.0f, 10.9f, 470f, 532f);
      }
      else
      {
        if ((int) uint32 != 2)
        {
          Debug.LogError((object) ("No find this permit" + (object) uint32));
          return;
        }
        this.scrollView.baseClipRegion = new Vector4(0.0f, -20f, 470f, 594f);
      }
    }
    else
    {
      Debug.LogError((object) ("hero_choice 表中无此选择类型：" + (object) (int) HeroMgr.Instance.CurrentHeroChoiseType));
    }
  }

  private void SetHeroItem(GameObject heroItem, HeroInfo m_heroInfo, int status, bool reset = true)
  {
    // In SetJob mode, a hero in state 1 or 2 offered job 1, 2 or 3 is styled only if it is in this
    // city's group; otherwise its row is destroyed. If the city has no group, an error is logged
    // and the row stays as cloned.
    if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.SetJob)
    {
      if (m_heroInfo.heroState == (byte) 1 || m_heroInfo.heroState == (byte) 2)
      {
        switch (HeroMgr.Instance.CurrentJobOnClick)
        {
          case 1:
          case 2:
          case 3:
            if (HeroMgr.Instance.HeroGroupForCity.ContainsKey(this.cityId))
            {
              if (HeroMgr.Instance.HeroGroupForCity[this.cityId].Contains(m_heroInfo))
              {
                this.SetItemInfo(heroItem, m_heroInfo, status);
                break;
              }
              UnityEngine.Object.DestroyImmediate((UnityEngine.Object) heroItem);
              break;
            }
            Debug.LogError((object) ("CCastleGuid：" + (object) this.cityId));
            break;
          default:
            this.SetItemInfo(heroItem, m_heroInfo, status);
            break;
        }
      }
      else
        this.SetItemInfo(heroItem, m_heroInfo, status);
    }
    else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.adventure || HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.attackmonster || (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.Expeditions || HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.mass) || HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.WorkTask)
    {
      // For the five listed modes, the picked state-1 hero moves to the front and any other
      // state-1 hero checks the type's "default" job in hero_choice. Heroes in other states are
      // styled at once, and choice types outside these five and SetJob get no styling.
      if (m_heroInfo.heroState == (byte) 1)
      {
        if ((int) UIHeroChangeCommon.defaultHeroID != 0 && (int) UIHeroChangeCommon.defaultHeroID == (int) m_heroInfo.heroID)
        {
          heroItem.transform.SetAsFirstSibling();
          this.SetItemInfo(heroItem, m_heroInfo, status);
        }
        else
        {
          Dictionary<string, Dictionary<string, string>> table = ConfigMgr.Instance.getTable("hero_choice");
          if (table.ContainsKey(((uint) HeroMgr.Instance.CurrentHeroChoiseType).ToString()))
          {
            uint int32 = uint.Parse(table[((uint) HeroMgr.Instance.CurrentHeroChoiseType).ToString()]["default"]);
            if (m_heroInfo.heroJob.Contains(int32) && (int) UIHeroChangeCommon.defaultHeroID == 0)
            {
              if ((int) int32 != 4)
              {
                this.SetItemInfo(heroItem, m_heroInfo, status);
              }
              else
              {
                // With default job 4, a city with no group logs an error and leaves the row
                // unstyled.
                if (!HeroMgr.Instance.HeroGroupForCity.ContainsKey(this.cityId))
                {
                  Debug.LogError((object) ("CCastleGuid：" + (object) this.cityId));
                  return;
                }
                if (HeroMgr.Instance.HeroGroupForCity[this.cityId].Contains(m_heroInfo))
                  this.SetItemInfo(heroItem, m_heroInfo, status);
                else
                  this.SetItemInfo(heroItem, m_heroInfo, status);
              }
            }
            else
              this.SetItemInfo(heroItem, m_heroInfo, status);
          }
          else
          {
            // A type missing from hero_choice logs an error, and only WorkTask still styles the
            // row.
            Debug.LogError((object) ("当前类型不在hero_choice表中" + (object) HeroMgr.Instance.CurrentHeroChoiseType));
            if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.WorkTask)
              this.SetItemInfo(heroItem, m_heroInfo, status);
          }
        }
      }
      else
        this.SetItemInfo(heroItem, m_heroInfo, status);
    }
  }

  /// <summary>
  /// Styles one row by status. Status 1 marks the pick and shows the selection frame on a tinted
  /// see-through background, status 2 gets a white see-through background, and status 3 turns the
  /// icon, level badge and background black.
  /// </summary>
  private void SetItemInfo(GameObject heroItem, HeroInfo m_heroInfo, int status)
  {
    UISprite component1 = ((Component) heroItem.transform.FindChild("Icon_picture")).GetComponent<UISprite>();
    UISprite component2 = ((Component) heroItem.transform.FindChild("Icon_picture/Icon_lv")).GetComponent<UISprite>();
    component1.spriteName = HeroMgr.Instance.ShowHeroIcon(m_heroInfo.heroFace, 1);
    if (status == 3)
    {
      component1.color = Color.black;
      component2.color = Color.black;
    }
    else
    {
      component1.color = Color.white;
      component2.color = Color.white;
    }
    ((Component) heroItem.transform.FindChild("Icon_picture/Lbl_lv")).GetComponent<UILabel>().text = m_heroInfo.heroLevel.ToString();
    ((Component) heroItem.transform.FindChild("Lbl_name")).GetComponent<UILabel>().text = m_heroInfo.heroName;
    Transform child = heroItem.transform.FindChild("bg_select");
    if (status == 1)
      ((Component) child).gameObject.SetActive(true);
    else
      ((Component) child).gameObject.SetActive(false);
    UISprite component3 = ((Component) heroItem.transform.FindChild("bg")).GetComponent<UISprite>();
    if (status == 1)
    {
      component3.spriteName = "Btn_YingXiong_XuanZhong1";
      component3.color = new Color(0.6627451f, 0.9843137f, 0.29803923f, 0.38431373f);
    }
    else if (status == 2)
    {
      component3.spriteName = "Btn_YingXiong_XuanZhong1";
      component3.color = new Color(1f, 1f, 1f, 0.38431373f);
    }
    else
    {
      component3.spriteName = "Btn_YingXiong_XuanZhong1";
      component3.color = Color.black;
    }
    Transform transform = heroItem.transform.FindChild("Lbl_LV/Lbl_num");
    // For a state-1 hero the value label shows the success ratio when it is nonzero and the power
    // through ToPermil otherwise. Other states hide the value and show the state text. All of this
    // text uses NGUI color markup closed by "[-]".
    if (m_heroInfo.heroState == (byte) 1)
    {
      if ((bool) ((UnityEngine.Object) transform))
        ((Component) transform).gameObject.SetActive(true);
      string successRate = UIHeroChangeCommon.GetSuccesRate(m_heroInfo.heroID);
      if (successRate != "0%")
      {
        ((Component) heroItem.transform.FindChild("Lbl_LV")).GetComponent<UILabel>().text = I18N.T("d_special_success_ratio");
        ((Component) transform).GetComponent<UILabel>().text = "[78ff44]" + successRate + "[-]";
      }
      else
      {
        ((Component) heroItem.transform.FindChild("Lbl_LV")).GetComponent<UILabel>().text = string.Format(I18N.T("player_info_34"), (object) string.Empty);
        if ((bool) ((UnityEngine.Object) transform))
          ((Component) transform).GetComponent<UILabel>().text = "[78ff44]" + m_heroInfo.heroPower.ToPermil() + "[-]";
      }
    }
    else
    {
      if ((bool) ((UnityEngine.Object) transform))
        ((Component) transform).gameObject.SetActive(false);
      ((Component) heroItem.transform.FindChild("Lbl_LV")).GetComponent<UILabel>().text = "[ff0000]" + I18N.T("mass_22") + ":" + HeroMgr.Instance.GetStateStrByState(m_heroInfo.heroState) + "[-]";
    }
    // Setting onClick replaces any earlier handler, so styling a row again does not add a second
    // click handler.
    UIEventListener.Get(heroItem).onClick = new UIEventListener.VoidDelegate(this.onClickFunc);
    // The row's button shows only on the picked hero outside SetJob, where it serves as a cancel
    // button wired to ClickCancel.
    if ((int) UIHeroChangeCommon.defaultHeroID != (int) m_heroInfo.heroID)
    {
      ((Component) heroItem.transform.FindChild("Btn")).gameObject.SetActive(false);
    }
    else
    {
      if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.SetJob)
      {
        ((Component) heroItem.transform.FindChild("Btn")).gameObject.SetActive(false);
      }
      else
      {
        UISprite component4 = ((Component) heroItem.transform.FindChild("Btn")).GetComponent<UISprite>();
        component4.spriteName = "Btn_red_1";
        ((Component) heroItem.transform.FindChild("Btn/gou")).GetComponent<UILabel>().text = I18N.T("chat_12");
        ((Component) heroItem.transform.FindChild("Btn")).gameObject.SetActive(true);
        GameObject go = ((Component) heroItem.transform.FindChild("Btn")).gameObject;
        UIEventListener.Get(go).onClick = new UIEventListener.VoidDelegate(this.ClickCancel);
      }
    }
  }

  private void ClickCancel(GameObject go)
  {
    // The button is a direct child of the row, so its parent's name is the hero id. The row is
    // redrawn as available without rebuilding the grid, so it keeps its place.
    HeroInfo heroInfo = HeroMgr.Instance.heroGroup.Find((Predicate<HeroInfo>) (item => item.heroID.ToString() == ((UnityEngine.Object) go.transform.parent).name));
    GameObject gameObject = ((Component) go.transform.parent).gameObject;
    UIHeroChangeCommon.defaultHeroID = 0U;
    this.SetItemInfo(gameObject, heroInfo, 2);
    EventSysteam.UpCancelSelectHeroMsg();
  }

  private void onClickFunc(GameObject ob)
  {
    // Clicking the current pick, or a hero in state 3 or 7, does nothing. The pick is stored
    // before any request, so the rebuild at the end draws it first with status 1.
    HeroInfo heroInfo = HeroMgr.Instance.heroGroup.Find((Predicate<HeroInfo>) (item => item.heroID.ToString() == ((UnityEngine.Object) ob).name));
    if ((int) UIHeroChangeCommon.defaultHeroID == (int) heroInfo.heroID)
      return;
    if (heroInfo.heroState == (byte) 7 || heroInfo.heroState == (byte) 3)
    {
      return;
    }
    else
    {
      // A selection mode ignores a hero that is not in state 1 before the pick is stored. When
      // SetJob sends no request, the previous pick is put back.
      if (HeroMgr.Instance.CurrentHeroChoiseType != HeroMgr.CommonHeroChoise.SetJob && heroInfo.heroState != (byte) 1)
        return;
      uint previousHeroID = UIHeroChangeCommon.defaultHeroID;
      UIHeroChangeCommon.defaultHeroID = heroInfo.heroID;
      Log.D("onClickFunc defaultHeroID={0}", new object[1]
      {
        (object) UIHeroChangeCommon.defaultHeroID
      });
      if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.SetJob)
      {
        // A hero that already holds the clicked job gets no new request.
        if (heroInfo.heroJob.Contains(HeroMgr.Instance.CurrentJobOnClick))
        {
          UIHeroChangeCommon.defaultHeroID = previousHeroID;
          return;
        }
        switch (HeroMgr.Instance.CurrentJobOnClick)
        {
          case 1:
          case 2:
          case 3:
            // Jobs 1, 2 and 3 accept only heroes in this city's group; any other hero brings
            // notice prompt_info_23.
            if (HeroMgr.Instance.HeroGroupForCity[this.cityId].Contains(heroInfo))
            {
              // The pick stays set while the request is pending; SetJobSuccessFunc later
              // highlights the hero id it receives.
              JobDataMgr.Instance.SetHeroJobRequest(HeroMgr.Instance.CurrentJobOnClick, heroInfo.heroID);
              break;
            }
            UIHeroChangeCommon.defaultHeroID = previousHeroID;
            UIMgr.Instance.AddMainUINotify(I18N.T("prompt_info_23"));
            return;
          default:
            JobDataMgr.Instance.SetHeroJobRequest(HeroMgr.Instance.CurrentJobOnClick, heroInfo.heroID);
            break;
        }
      }
      else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.Expeditions)
      {
        if (heroInfo.heroState != (byte) 1)
          return;
        // This window also receives the event through HeroChangeCommon_HeroSelectFunc, which it
        // subscribed in addEventListener.
        EventSysteam.Raise_HeroChangeCommon_HeroSelect(heroInfo);
      }
      else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.mass)
      {
        if (heroInfo.heroState != (byte) 1)
          return;
        EventSysteam.Raise_HeroChangeCommon_HeroSelect(heroInfo);
      }
      else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.attackmonster)
      {
        if (heroInfo.heroState != (byte) 1)
          return;
        EventSysteam.Raise_HeroChangeCommon_HeroSelect(heroInfo);
      }
      else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.adventure)
      {
        if (heroInfo.heroState != (byte) 1)
          return;
        EventSysteam.Raise_HeroChangeCommon_HeroSelect(heroInfo);
      }
      else if (HeroMgr.Instance.CurrentHeroChoiseType == HeroMgr.CommonHeroChoise.WorkTask)
      {
        if (heroInfo.heroState != (byte) 1)
          return;
        EventSysteam.Raise_HeroChangeCommon_HeroSelect(heroInfo);
      }
      // Every accepted click rebuilds the grid, which moves the new pick's row to the front.
      this.CreatHeroItem(false);
    }
  }
}
