/*
 * Builds a detail window that lists tables for a city building, a research item, a policy or an
 * alliance building, depending on DataMgr.Instance.dasType. Open requests the "DetailListUI" asset
 * from "ui.ab". fillContent caches the UI elements, casts m_Data to the record type for the
 * current mode and passes its id, type number and level to SetContentInfo. SetContentInfo takes
 * its section definitions from "city_building_info" and its per-level rows from the mode's own
 * table, then builds one block per section. The scroll panel stays at alpha 0 until the layout is
 * done, either at the end of SetContentInfo or in the resetGridChild coroutines after the frame
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 详情界面
/// </summary>
public class UIDetialList : UIBase
{
	/// <summary>
	/// Name of the prefab that Open requests from the "ui.ab" bundle.
	/// </summary>
	private readonly string UIAssetName = "DetailListUI";
	/// <summary>
	/// Local y of the first section; each later section goes lower by the height of the one above
	/// it, so heights of 200 and 300 give y values of 464, 264 and -36.
	/// </summary>
	private const int FirstPosY = 464;
	/// <summary>
	/// Height of one text line in a row; it sizes the grid cells and the "Info" widget of each
	/// section.
	/// </summary>
	private const int InfoItemHeight = 44;
	private const int lineWidth = 600;
	#region UI var

	private UILabel TitleInfo;

	private UIButton BtnClose;

	#endregion

	#region db var

	/// <summary>
	/// Template for a section whose "column" value is not "0": a header row plus one row per level.
	/// </summary>
	private GameObject ContItemNor;
	/// <summary>
	/// Template for a section whose "column" value is "0": free text lines, filled by the special
	/// branch of SetContentInfo.
	/// </summary>
	private GameObject ContItemSpe;
	/// <summary>
	/// Template for one row; the code expects it to hold "Grid", "TextItem", "slider" and "checked"
	/// children.
	/// </summary>
	private GameObject InfoItem;
	private GameObject ScrollView;
	/// <summary>
	/// Label below the list; its parent is shown only when the section's "building_info" is
	/// non-empty.
	/// </summary>
	private UILabel bindDes;

	#endregion

	#region mono function

	public UIDetialList()
		: base()
	{

    }
	/// <summary>
	/// base.Open runs before the asset request so the base has the data before onLoadRes fires.
	/// </summary>
	public override void Open(UIData uidata, object data = null)
	{
		base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(onLoadRes, "ui.ab", new string[] { UIAssetName });
	}

	protected override void onLoadRes(List<GameObject> gos)
	{
		base.onLoadRes(gos);
	}

	protected override void addEventListener()
	{
	}

	/// <summary>
	/// InitFields must run first because SetContentInfo reads every cached field. The "as" casts
	/// give null when m_Data is of another type, which then throws on member access, and the
	/// explicit casts throw InvalidCastException.
	/// </summary>
	protected override void fillContent()
	{
		InitFields();

        switch (DataMgr.Instance.dasType)
        {
            //有层级变化，无科技升级
            case Des_Type.BindType:

                CityBuildInfo cityData = m_Data as CityBuildInfo;

                SetContentInfo(cityData.BuildID, (int)cityData.BuildType, cityData.BuildLv);
                break;
            //无层级变化，可以科技升级
            case Des_Type.Technology:

                tItemInfo techData = m_Data as tItemInfo;

                // The type number comes from the name of tObj, so a name that is not an integer
                // makes int.Parse throw.
                SetContentInfo(techData.tID, int.Parse(techData.tObj.name), techData.curLv);

                break;
            //无详细说明，有层级变化，无科技升级
            case Des_Type.System:

                TargetSystemData systemData = (TargetSystemData)m_Data;

                // For policies the type number is the "type2" column of the policy's own row in
                // "policies".
                SetContentInfo((int)systemData.selectSystem, int.Parse(ConfigMgr.Instance.getValue(systemData.selectSystem, "type2", "policies")), systemData.systemLv);

                break;
            case Des_Type.UnionBind:
                League_Build_Info unionData = (League_Build_Info)m_Data;
                SetContentInfo(unionData.id, unionData._Type, unionData._Level);
                break;
        }
	}

	protected override void handleLanguage()
	{

	}

	protected override void removeEventListener()
	{

	}

	protected override void afterFillContent()
	{

	}

	public override void Dispose()
	{
		TitleInfo = null;

		BtnClose = null;
		ContItemNor = null;
		ContItemSpe = null;
		InfoItem = null;
		ScrollView = null;

		base.Dispose();
	}

	#endregion

	#region logic function

	/// <summary>
	/// Every path is relative to the loaded prefab. The click handler is given by the string
	/// "BtnEventClose", which matches the method below.
	/// </summary>
	private void InitFields()
	{
		TitleInfo = getElement<UILabel>("Title/lbl_Title");

		BtnClose = getElement<UIButton>("Title/btn_Close");


		ContItemNor = getChild("Info/ContItemNor").gameObject;
		ContItemSpe = getChild("Info/ContItemSpe").gameObject;
		InfoItem = getChild("Info/InfoItem").gameObject;
		ScrollView = getChild("Info/ScrollView").gameObject;
		bindDes = getElement<UILabel>("Info/bindDes/bottom_info");

		setButtonClickEvent(BtnClose, this, "BtnEventClose");
    }
    /// <summary>
    /// The back action goes through the same close path as the close button.
    /// </summary>
    public override void ClickReturnBack()
    {
        BtnEventClose();
    }

	private void BtnEventClose()
	{
		Close();
	}

    /// <summary>
    /// itemType selects both the section rows and the level rows, and itemLv marks the current
    /// level with a check.
    /// </summary>
    private void SetContentInfo(int itemId,int itemType,int itemLv)
    {
        // The list stays invisible while it is built. resetGridChild sets alpha back to 1 after
        // layout has settled, or the end of this method does when no row coroutine is started.
        ScrollView.GetComponent<UIPanel>().alpha = 0;
        // Prefix of the "city_building_info" keys for the current mode. The variable is later
        // reused as the column name that holds the type.
        var secinfoStr = string.Empty;
        switch (DataMgr.Instance.dasType)
        {
            case Des_Type.BindType:
                TitleInfo.text = I18N.T(ConfigMgr.Instance.getValue(itemId, "key_name", "city_building"));
                secinfoStr = "build_";
                break;
            case Des_Type.Technology:
                TitleInfo.text = I18N.T(ConfigMgr.Instance.getValue(itemId, "key_1", "Research"));
                secinfoStr = "research_";
                break;
            case Des_Type.System:
                TitleInfo.text = I18N.T(ConfigMgr.Instance.getValue(itemId, "key_1", "policies"));
                secinfoStr = "policies_";
                break;
            case Des_Type.UnionBind:
                secinfoStr = "union_building_";
                // For alliance buildings the title comes from the row keyed prefix + id + "_1", so
                // id 3 reads "union_building_3_1".
                TitleInfo.text = I18N.T(ConfigMgr.Instance.getValue(secinfoStr + itemId + "_1", "title", "city_building_info",true));
                break;
        }

        // Section keys have the form prefix + type + "_" + rest, and each row describes one
        // section of the window.
        Dictionary<string, Dictionary<string, string>> dicResult_1 = ConfigMgr.Instance.getTable("city_building_info");

        Dictionary<int, Dictionary<string, string>> dicDetail = new Dictionary<int, Dictionary<string, string>>();
        // Sections are numbered from 1 in the order the table's keys enumerate, and both later
        // loops look them up as idx + 1.
        int idxAdd = 1;

        string tempValue = string.Empty;
        var allinfoKeys = new List<string>(dicResult_1.Keys);
        for (int idx = 0; idx < allinfoKeys.Count; idx++)
        {
            // The key "build_12_3" with prefix "build_" becomes "12_3" and then "12", so it
            // matches itemType 12. The part before the next '_' must be an integer or int.Parse
            // throws.
            if (allinfoKeys[idx].Contains(secinfoStr))
            {
                tempValue = allinfoKeys[idx].Remove(0, secinfoStr.Length);
                tempValue = tempValue.Substring(0, tempValue.IndexOf('_'));

                if (itemType == int.Parse(tempValue))
                {
                    dicDetail.Add(idxAdd, dicResult_1[allinfoKeys[idx]]);
                    idxAdd++;
                }
            }
        }

        // With no matching section the method returns at once, so alpha is never set back to 1.
        if (dicDetail.Count == 0)
        {
            Log.W("==========表中无此详细信息！============ ID:{0}", new object[] { itemId });
            return;
        }

        Dictionary<string, string> detailHandler = null;
        int posY = FirstPosY;
        GameObject lastItem = null;
        // Creates one section per entry, in dicDetail order.
        for (int idx = 0; idx < dicDetail.Keys.Count; idx++)
        {
            detailHandler = dicDetail[idx + 1];
            GameObject item;
            if (detailHandler["column"] != "0")
            {
                item = GameObject.Instantiate(ContItemNor) as GameObject;
                item.name = string.Format("NorItem_{0}", idx + 1);
            }
            else
            {
                item = GameObject.Instantiate(ContItemSpe) as GameObject;
                item.name = string.Format("SpeItem_{0}", idx + 1);
            }
            // The fill loop below finds section i with ScrollView.transform.GetChild(i), so
            // sections must be added in the same order as dicDetail.
            UIUsefulTool.SetGridChild(item, ScrollView.transform, true);

            item.transform.localPosition = new Vector3(0, posY, 0);
            var itemWidget = item.GetComponent<UIWidget>();
            if (itemWidget != null)
            {
                posY -= itemWidget.height;
                if (idx != 0)
                {
                    // Each later section's top anchor takes the previous section's bottom anchor,
                    // so the sections stay stacked when their "Info" heights are changed below.
                    // lastItem only moves on for items that have a UIWidget.
                    itemWidget.topAnchor = lastItem.GetComponent<UIWidget>().bottomAnchor;
                }
                lastItem = item;
            }
        }

        // Chooses the per-level table and the column in it that holds the type number.
        Dictionary<string, Dictionary<string, string>> dicResult_2 = null;
        switch (DataMgr.Instance.dasType)
        {
            case Des_Type.BindType:
                dicResult_2 = ConfigMgr.Instance.getTable("city_building");

                secinfoStr = "buildingtype";
                break;
            case Des_Type.Technology:
                dicResult_2 = ConfigMgr.Instance.getTable("Research");

                secinfoStr = "position";
                break;
            case Des_Type.System:
                dicResult_2 = ConfigMgr.Instance.getTable("policies");
                secinfoStr = "type2";
                break;
            case Des_Type.UnionBind:
                // The alliance table name is read from "building_list" of the
                // "union_building_<id>_1" row. In this mode secinfoStr keeps its prefix and is not
                // used for matching.
                dicResult_2 = ConfigMgr.Instance.getTable(ConfigMgr.Instance.getValue(secinfoStr + itemId + "_1", "building_list", "city_building_info", true));
                break;
        }

        // Rows are keyed by the integer in their "level" column, or for alliance buildings by the
        // row key. The reads below use keys 1 to Count, so levels 1, 2, 3 give three rows. A
        // duplicate key makes Add throw.
        Dictionary<int, Dictionary<string, string>> dicInfo = new Dictionary<int, Dictionary<string, string>>();
        var detailInof = new List<string>(dicResult_2.Keys);
        for (int i = 0; i < detailInof.Count; i++)
        {
            detailHandler = dicResult_2[detailInof[i]];

            if (DataMgr.Instance.dasType != Des_Type.UnionBind)
            {
                if (int.Parse(detailHandler[secinfoStr]) == itemType)
                {
                    dicInfo.Add(int.Parse(detailHandler["level"]), detailHandler);
                }
            }
            else
            {
                dicInfo.Add(int.Parse(detailInof[i]), detailHandler);
            }
        }

        GameObject infolumn = null;
        GameObject infoItem = null;
        Transform infoGrid = null;

        string valueHandler = string.Empty;
        string valueHandlerAfter = string.Empty;

        string funcIdValue = string.Empty;
        string funcValue = string.Empty;
        int wordCount = 1;
        // Records whether any resetGridChild coroutine was started to restore the panel alpha.
        bool gridResetStarted = false;

        // X position of a column label. col_per is a percentage of a 600-unit row that starts at
        // -300, so "50" gives 0 and "100" gives 300.
        float offsetCol = 0;

        for (int child = 0; child < dicDetail.Keys.Count; child++)
        {
            detailHandler = dicDetail[child + 1];

            var parentItem = this.ScrollView.transform.GetChild(child).gameObject;
            var parentItemTitle = parentItem.transform.FindChild("Title/lbl_title").GetComponent<UILabel>();
            parentItemTitle.text = I18N.T(detailHandler["title"]);

            int itemColumn = int.Parse(detailHandler["column"]);

            // Normal section: one header row built from col_name_n, then one row per level built
            // from col_info_n.
            if (itemColumn > 0)//非特殊情况处理
            {
                wordCount = 1;
                infolumn = GameObject.Instantiate(InfoItem) as GameObject;
                infoGrid = infolumn.transform.FindChild("Grid");
                // The grid is removed so it does not lay out again the labels placed by hand
                // below.
                MonoBehaviour.Destroy(infoGrid.GetComponent<UIGrid>());
                infoItem = infolumn.transform.FindChild("TextItem").gameObject;
                var knob_Slider = infolumn.transform.FindChild("slider");
                knob_Slider.gameObject.SetActive(false);
                //col title
                offsetCol = -300;

                // offsetCol is not reset per column, so an empty col_per keeps the previous
                // column's x. With "0" and then "" both labels sit at -300.
                for (int col = 0; col < itemColumn; col++)
                {
                    var item = GameObject.Instantiate(infoItem) as GameObject;
                    item.GetComponent<UILabel>().text = I18N.T(detailHandler[string.Format("col_name_{0}", (col + 1))]);
                    UIUsefulTool.SetGridChild(item, infoGrid.transform, true);

                    if (!string.IsNullOrEmpty(detailHandler["col_per" + (col + 1)]))
                    {
                        offsetCol = -300 + float.Parse(detailHandler["col_per" + (col + 1)]) * 6;
                    }

                    item.transform.localPosition = new Vector3(offsetCol, 0, 0);
                }
                UIUsefulTool.SetGridChild(infolumn, parentItem.transform.FindChild("Column"), true);

                //col info
                var tmpIdx = 0;
                // A title containing "maxreward" starts at the last level, so only one row is
                // shown.
                if (detailHandler["title"].Contains("maxreward"))
                {
                    tmpIdx = dicInfo.Count - 1;//Maxreward只会显示最后一条信息
                }

                // Every normal section sets these again, so the last one processed decides the
                // label and the panel's bottom inset of 94 or 11.
                bindDes.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(detailHandler["building_info"]));
                bindDes.text = I18N.T(detailHandler["building_info"]);
                ScrollView.GetComponent<UIPanel>().bottomAnchor.absolute = !string.IsNullOrEmpty(detailHandler["building_info"]) ? 94 : 11;
                ScrollView.GetComponent<UIPanel>().ResetAndUpdateAnchors();
                // subInfo + 1 is the level key in dicInfo for this row.
                for (int subInfo = tmpIdx; subInfo < dicInfo.Count; subInfo++)
                {
                    infolumn = GameObject.Instantiate(InfoItem) as GameObject;
                    infoGrid = infolumn.transform.FindChild("Grid");
                    infoItem = infolumn.transform.FindChild("TextItem").gameObject;

                    offsetCol = -300;

                    for (int col = 0; col < itemColumn; col++)
                    {
                        var item = GameObject.Instantiate(infoItem) as GameObject;

                        valueHandlerAfter = string.Empty;
                        valueHandler = detailHandler[string.Format("col_info_{0}", (col + 1))];

                        // A '#' splits the column source from a suffix: "func_12#%" reads source
                        // "func_12" and appends "%".
                        if (valueHandler.Contains("#"))
                        {
                            valueHandlerAfter = valueHandler.Substring(valueHandler.IndexOf('#') + 1);
                            valueHandler = valueHandler.Substring(0, valueHandler.IndexOf('#'));
                        }

                        // The value comes from "city_building_func_c" for this level's
                        // function_id, with the suffix already appended. TryParse leaves 0 when
                        // the text is not a plain number, and only func_48 and func_49 use the
                        // parsed number.
                        if (valueHandler.Contains("func_"))
                        {
                            funcIdValue = dicInfo[subInfo + 1]["function_id"];
                            funcValue = string.Format("{0}{1}", ConfigMgr.Instance.getValue(funcIdValue, valueHandler, "city_building_func_c", true), valueHandlerAfter);
                            
                            //科技作用中存在百分比，转化百分比时会报错。
                            float fFuncValue;
                            // ReSharper disable once AssignNullToNotNullAttribute
                            float.TryParse(funcValue, out fFuncValue);
                            
                            // Check the func 
                            if ("func_49" == valueHandler)
                            {
                                // Check the type
                                var ftype  = int.Parse(ConfigMgr.Instance.getValue(funcIdValue, "type", "city_building_func_c", true));
                                // For func_49 with function type 8 the value is divided by 100, so
                                // 1500 shows as 15.
                                if (8 == ftype)
                                {
                                    fFuncValue /= 100.0f;
                                }
                            }

                            var funcStr = string.Empty;
                            //行走速度仅显示int
                            if ("func_48" == valueHandler || "func_49" == valueHandler)
                            {
                                // "N0" rounds to a whole number with group separators of the
                                // current culture, so 1234.6 shows as 1,235.
                                funcStr = string.Format("{0:N0}", fFuncValue);
                                item.GetComponent<UILabel>().text = funcStr;
                            }
                            else
                            {
                                funcStr = funcValue;
                                item.GetComponent<UILabel>().text = funcStr;
                            }
                        }
                        else if (dicInfo[subInfo + 1].ContainsKey(valueHandler))
                        {
                            var tmpStr = dicInfo[subInfo + 1][valueHandler];
                            int irdshow;
                            if (int.TryParse(tmpStr, out irdshow))
                            {
                                tmpStr = string.Format("{0:N0}",irdshow);
                            }
                            item.GetComponent<UILabel>().text = string.Format("{0}{1}", tmpStr, valueHandlerAfter);
                        }
                        else
                        {
                            // Any other source is a language key or a mode-specific lookup.
                            switch (DataMgr.Instance.dasType)
                            {
                                // The translated text may contain tokens such as "[func_3]". Each
                                // token is replaced by that column's value in the function row for
                                // this level, and the loop repeats while a token remains.
                                case Des_Type.BindType://"详细信息中可能存在[]，语言包key下需要继续替换"
                                    valueHandlerAfter = I18N.T(valueHandler);
                                    while (valueHandlerAfter.Contains("[func_"))
                                    {
                                        var replaceStr = valueHandlerAfter.Substring(valueHandlerAfter.IndexOf("[func_"), valueHandlerAfter.IndexOf(']', valueHandlerAfter.IndexOf("[func_")) - valueHandlerAfter.IndexOf("[func_") + 1);

                                        var funcIdHandler = ConfigMgr.Instance.getValue(dicInfo[subInfo + 1]["function_id"], replaceStr.Substring(1, replaceStr.IndexOf(']') - 1), "city_building_func_c", true);
                                        //语言包
                                        if (funcIdHandler.Contains("keywords_"))
                                        {
                                            funcIdHandler = I18N.T(funcIdHandler);
                                        }
                                        valueHandler = valueHandlerAfter.Replace(replaceStr, funcIdHandler);
                                        valueHandlerAfter = valueHandler;
                                    }
                                    valueHandler = valueHandlerAfter;
                                    break;
                                case Des_Type.System:
                                    funcIdValue = dicInfo[subInfo + 1]["function_id"];
                                    funcValue = ConfigMgr.Instance.getValue(funcIdValue, "value", "attribute_id", true);

                                    // A value with no '|' is shown as "label value suffix". A
                                    // value like "10|20" fills {0} and {1} of the translated text
                                    // instead.
                                    valueHandler = funcValue.Split('|').Length <= 1 ? string.Format("{0} {1}{2}", I18N.T(valueHandler), funcValue, valueHandlerAfter) : string.Format(I18N.T(valueHandler), (object[])funcValue.Split('|'));
                                    break;
                                case Des_Type.Technology:
                                    funcIdValue = dicInfo[subInfo + 1]["function_id"];
                                    funcValue = ConfigMgr.Instance.getValue(funcIdValue, "value", "attribute_id", true);

                                    valueHandler = string.Format("{0} {1}{2}", I18N.T(valueHandler), funcValue, valueHandlerAfter);
                                    break;
                                case Des_Type.UnionBind:
                                    // The level row has no such column in this branch, so the
                                    // 1-based row number is shown.
                                    funcIdValue = dicInfo[subInfo + 1].ContainsKey(valueHandler) ? dicInfo[subInfo + 1][valueHandler] : (subInfo + 1).ToString();
                                    valueHandler = string.Format("{0}{1}", funcIdValue, valueHandlerAfter);
                                    break;
                            }
                            int irdshow;
                            if (int.TryParse(valueHandler, out irdshow))
                            {
                                valueHandler = string.Format("{0:N0}", irdshow);
                            }
                            item.GetComponent<UILabel>().text = valueHandler;

                            // A cell's line count is its "\r" count plus one. wordCount keeps the
                            // count of the last cell handled here and sizes the rows after the
                            // loop. Multi-line labels are named "multiline" for resetGridChild.
                            wordCount = 1;
                            var tempcount = System.Text.RegularExpressions.Regex.Matches(valueHandler, "\r").Count + 1;
                            if (tempcount > wordCount)
                            {
                                wordCount = tempcount;
                            }
                            if (wordCount > 1)
                            {
                                item.name = "multiline";
                            }
                        }

                        UIUsefulTool.SetGridChild(item, infoGrid.transform, true);

                        if (!string.IsNullOrEmpty(detailHandler["col_per" + (col + 1)]))
                        {
                            offsetCol = -300 + float.Parse(detailHandler["col_per" + (col + 1)]) * 6;
                        }

                        item.transform.localPosition = new Vector3(offsetCol, 0, 0);
                    }
                    MonoBehaviour.Destroy(infoGrid.GetComponent<UIGrid>());
                    // The coroutine runs after the frame ends, once the label heights are known.
                    StartCoroutine(resetGridChild(infoGrid.transform, infolumn.transform.FindChild("slider")));
                    gridResetStarted = true;
                    if (DataMgr.Instance.dasType != Des_Type.UnionBind)
                    {
                        // Outside alliance mode the row's "level" value is compared with itemLv.
                        // In alliance mode the 1-based row number is compared.
                        if (detailHandler["check"] == "1" && int.Parse(dicInfo[subInfo + 1]["level"]) == itemLv)
                        {
                            infolumn.transform.FindChild("checked").gameObject.SetActive(true);
                        }
                    }else if (detailHandler["check"] == "1" && subInfo + 1== itemLv )
                    {
                        infolumn.transform.FindChild("checked").gameObject.SetActive(true);
                    }
                    UIUsefulTool.SetGridChild(infolumn, parentItem.transform.FindChild("Info/Grid"), true);
                }
                infoGrid = parentItem.transform.FindChild("Info/Grid");
                if (wordCount > 1)
                {
                    infoGrid.GetComponent<UIGrid>().cellHeight = InfoItemHeight * wordCount;
                }
                // Three single-line rows give 44 * 1 * 3 + 15 = 147.
                parentItem.transform.FindChild("Info").GetComponent<UIWidget>().height = InfoItemHeight * wordCount * (dicInfo.Count - tmpIdx) + 15;
            }
            else//作用说明特殊处理
            {
                // Special section: each non-empty col_info_1 to col_info_6 becomes its own row
                // with one left-aligned label.
                offsetCol = -300;

                UserCastleInfo castleInfo = DataMgr.Instance.GetCurCastleInfo();
                // Index 0 holds TroopSize and index 1 holds TroopSpeed.
                long[] troopValue = new long[] { castleInfo.TroopSize, castleInfo.TroopSpeed };

                for (int col = 0; col < 6; col++)
                {
                    if (detailHandler.ContainsKey(string.Format("col_info_{0}", (col + 1))) && detailHandler[string.Format("col_info_{0}", (col + 1))] != string.Empty)
                    {
                        infolumn = GameObject.Instantiate(InfoItem) as GameObject;
                        infoGrid = infolumn.transform.FindChild("Grid");
                        MonoBehaviour.Destroy(infoGrid.GetComponent<UIGrid>());
                        infoItem = infolumn.transform.FindChild("TextItem").gameObject;

                        var item = GameObject.Instantiate(infoItem) as GameObject;
                        valueHandler = detailHandler[string.Format("col_info_{0}", (col + 1))];
                        valueHandlerAfter = I18N.T(valueHandler);

                        // Only type 5 fills in values. For other types the label keeps the
                        // template's text, and so do columns 4 to 6 of type 5.
                        if (itemType == 5)
                        {
                            int iValue ;
                            if (int.TryParse(valueHandlerAfter, out iValue))
                            {
                                valueHandlerAfter = string.Format("{0:N0}", iValue);
                            }
                            if (col == 0)
                            {
                                item.GetComponent<UILabel>().text = string.Format(valueHandlerAfter, troopValue[col].ToPermil());
                            }
                            else if (col == 2)
                            {
                                // With TroopSpeed 5000 this gives (1 - 1 / 1.5) * 100 = 33.33%.
                                item.GetComponent<UILabel>().text = string.Format(valueHandlerAfter, System.Math.Round((1 - 1 / (1 + troopValue[1] / 10000.0f)) * 100, 2) + "%");
                            }
                            else if (col == 1)
                            {
                                // TroopSpeed 5000 shows as "0.5%".
                                item.GetComponent<UILabel>().text = string.Format(valueHandlerAfter, (System.Math.Round((troopValue[col] / 10000.0f), 2) + "%"));
                            }
                        }

                        item.GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
                        UIUsefulTool.SetGridChild(item, infoGrid.transform, true);

                        infoGrid.transform.localPosition = Vector3.zero;
                        UIUsefulTool.SetGridChild(infolumn, parentItem.transform.FindChild("Info/Grid"), true);
                        item.transform.localPosition = new Vector3(-300, 0, 0);
                    }
                }
                infoGrid = parentItem.transform.FindChild("Info/Grid");
                // Each row is one line high: with three rows the height is 44 * 3 + 15 = 147.
                parentItem.transform.FindChild("Info").GetComponent<UIWidget>().height = InfoItemHeight * infoGrid.transform.childCount + 15;
            }
        }
        // No coroutine was started, so the list is shown now.
        if (!gridResetStarted)
        {
            ScrollView.GetComponent<UIPanel>().alpha = 1;
        }
    }

	/// <summary>
	/// Waits until the end of the frame so labels report their rendered height. It then gives each
	/// "multiline" label a top-left pivot and makes the row's slider as tall as that label. Each
	/// coroutine sets alpha to 1, so the first one to finish shows the list.
	/// </summary>
	private IEnumerator resetGridChild(Transform uigrid, Transform slider)
	{
		yield return new WaitForEndOfFrame();
		for (int i = 0; i < uigrid.childCount; i++)
		{
			if (uigrid.GetChild(i).name == "multiline")
			{
				var multil = uigrid.GetChild(i).GetComponent<UILabel>();
				multil.pivot = UIWidget.Pivot.TopLeft;
                slider.GetComponent<UIWidget>().height = multil.height;
			}
		}
        ScrollView.GetComponent<UIPanel>().alpha = 1;
    }
    #endregion
}
