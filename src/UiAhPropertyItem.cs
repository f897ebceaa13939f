/*
 * Wraps one property row prefab: the constructor finds the name and value labels under "propLine",
 * and the two methods set their text or give both labels the same color.
 */
using UnityEngine;

public class UiAhPropertyItem : UiComponent
{
	private readonly UILabel _lblPropName;		// 属性项名
	private readonly UILabel _lblPropValue;		// 属性项值

	public UiAhPropertyItem(Transform trans) : base(trans) 
	{
		_lblPropName = GetElement<UILabel>("propLine/Name_bg");
		_lblPropValue = GetElement<UILabel>("propLine/Value");
	}

	/// <summary>
	/// 设置属性信息
	/// </summary>
	/// <param name="propName">属性名</param>
	/// <param name="propValue">属性值</param>
	public void SetInfo(string propName,string propValue)
	{
		_lblPropName.text = propName;

		_lblPropValue.text = propValue;
	}

	/// <summary>
	/// 设置属性组颜色（根据专属情况变色）
	/// </summary>
	/// <param name="color">Color.</param>
	public void SetColor(Color color)
	{
		_lblPropName.color = color;

		_lblPropValue.color = color;
	}
}
