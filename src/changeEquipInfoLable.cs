/*
 * Renders one equipment attribute as a type label and a value label. Init formats the localized
 * template with the text and splits it at an ASCII or full-width colon. It then appends, in
 * parentheses, the number from ProcAttrValue, which scales it by the attribute table type and
 * colors it by sign.
 */
using System.Collections.Generic;
using UnityEngine;

public class changeEquipInfoLable  : MonoBehaviour {
    public UILabel type;
    public UILabel Info;
	
	public void Init(KeyValuePair<string, KeyValuePair<int,string>> attr) {//<attr,<value,text>>
		string i18nStr = I18N.T(attr.Key);
		// The formatted template needs a colon so that temp has a second part.
		string[] temp = string.Format(i18nStr, attr.Value.Value).Split(':','：');
		type.text = UIUsefulTool.AddTextColor( string.Format("{0}：", temp[0]), TextColor.black);
		Info.text = string.Format("{0}{1}{2}{3}", UIUsefulTool.AddTextColor(temp[1],TextColor.black) , UIUsefulTool.AddTextColor("(", TextColor.black),ProcAttrValue(attr.Key,attr.Value.Key), UIUsefulTool.AddTextColor(")", TextColor.black));
	}
	// 属性类型数值处理
	private string ProcAttrValue(string attr,int value)
	{
		string str = string.Empty;
		// 属性表，  1表示整数，2表示百分比
		int attr_type = 0;	
		if (ConfigMgr.Instance.getTable("attribute").ContainsKey(attr)){
			attr_type =int.Parse(ConfigMgr.Instance.getTable("attribute")[attr]["type"]);
		}else{
			Debug.LogError("NO find  in attribute lable,attr="+attr);
		}
		if (attr_type == 1) {
			str = value.ToString();
		}else if(attr_type == 2){
			// With value 150, type 2 and a template that contains %, the result is green "+1.5%".
			// Values of zero or below are red, and an unknown attr leaves the number empty.
			str = (value * 0.01).ToString();
		}
		string t = I18N.T(attr);
		int i = t.IndexOf('%');
		if (i >= 0) {
			str += "%";
		}
		if (value > 0) {
            str = "+"+str;
			str = UIUsefulTool.AddTextColor(str, TextColor.green);
		}
		else {
			str = UIUsefulTool.AddTextColor(str, TextColor.red);		
        }
		return str;
	}
}
