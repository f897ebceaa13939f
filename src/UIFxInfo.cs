/*
 * Bundles a position GameObject with an effect type and a value, set together by the constructor.
 */
using UnityEngine;


public class UIFxInfo {
	public GameObject posObj;
	public int fxType;
	public int value;
	public UIFxInfo(GameObject obj, int type, int value)
	{
		this.posObj = obj;
		this.fxType = type;
		this.value = value;
	}
}
