/*
 * One color swatch. When OnClick is called, or the shared selection event carries this swatch's
 * colorID, it shows its pressed sprite and announces itself as the current color.
 */
using UnityEngine;

public class Colorbox : MonoBehaviour
{
	public int colorID;
	public UISprite colorIcon;
	public UISprite colorOnpress;
	Colorbox Self;
	// Use this for initialization
	void Awake()
	{
		Self = this.gameObject.GetComponent<Colorbox>();
		EventSysteam.CurColorSelectID+=CurColorSelectIDFunc;
	}
	
	void CurColorSelectIDFunc(int id)
	{
		if(id ==colorID)
		{
			OnClick();
		}
	}
	public void OnClick()
	{
		this.colorOnpress.gameObject.SetActive(true);
		EventSysteam.Raise_CurColorSelect(Self);
	}
	public void OnDestroy()
	{
		EventSysteam.CurColorSelectID-=CurColorSelectIDFunc;
	}
}
