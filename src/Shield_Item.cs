/*
 * Drives one row of a block list for a player or an alliance. Callers set the fields, call setShow
 * for the texts, then call SetSelf, SetShielEvent or SetCancelShielEvent to set up the button. The
 * block handler and the cancel handler send the same request built from optType, blockType and
 * _id, so the action taken depends on the optType the caller set.
 */
using UnityEngine;

public class Shield_Item : MonoBehaviour
{
	public GameObject Icon;
	public UILabel IDLable;
	public UILabel Info;
	public GameObject ShieldButton;
	public ulong _id;//被屏蔽者ID
	public int optType;//屏蔽操作类型
	public int blockType;//屏蔽玩家还是联盟 1代表玩家 2代表联盟
	public bool IsShielState;//是否被屏蔽的
	public string league_tag = string.Empty;
	public string m_name = string.Empty;
	
	public void SetSelf()
	{
		// Both the UIButton and the collider are switched off, so the button looks disabled and
		// also receives no clicks.
		this.ShieldButton.GetComponent<UIButton>().isEnabled = false;
		ShieldButton.transform.collider.enabled = false;
		UILabel SBText = ShieldButton.transform.Find("Lbl-shield").GetComponent<UILabel>();
		SBText.text = I18N.T ("union_133");
	}
	public void SetShielEvent()
	{
		if(IsShielState)
		{
			ShieldButton.GetComponent<UIButton>().isEnabled = false;
			ShieldButton.transform.collider.enabled = false;
			UILabel SBText = ShieldButton.transform.Find("Lbl-shield").GetComponent<UILabel>();
			SBText.text = I18N.T ("union_134");
		}
		else
		{
			ShieldButton.GetComponent<UIButton>().isEnabled = true;
			ShieldButton.transform.collider.enabled = true;
			UILabel SBText = ShieldButton.transform.Find("Lbl-shield").GetComponent<UILabel>();
			SBText.text = I18N.T ("union_133");
			UIEventListener.Get(ShieldButton).onClick = ShieldButtonFunc;
		}
	
	}
	
	public void SetCancelShielEvent()
	{
		ShieldButton.GetComponent<UISprite>().spriteName = "Btn_Green_1";
		UILabel SBText = ShieldButton.transform.Find("Lbl-shield").GetComponent<UILabel>();
		SBText.text = I18N.T ("union_138");
		UIEventListener.Get(ShieldButton).onClick = CancelShieldButtonFunc;
		
	}
	 void CancelShieldButtonFunc(GameObject ob)
	{
		
		NetMgr.Instance.UINetAlliaceMsg.c2s_block_player_or_league_request(optType,blockType,_id);
		
	}
	 void ShieldButtonFunc(GameObject ob)
	{
		// The button is disabled before the request is sent, so further clicks on this row are
		// ignored.
		ShieldButton.GetComponent<UIButton>().isEnabled = false;
		ShieldButton.transform.collider.enabled = false;
		UILabel SBText = ShieldButton.transform.Find("Lbl-shield").GetComponent<UILabel>();
		SBText.text = I18N.T ("union_134");
		NetMgr.Instance.UINetAlliaceMsg.c2s_block_player_or_league_request(optType,blockType,_id);
		
	}
	public void setShow(string m_Info)
	{
		string _info = string.Empty;
		if(blockType ==1)
		{
			IDLable.text = m_name.ToString();
			_info = string.Format(I18N.T("player_info_2"),m_Info);
		}
		if(blockType == 2)
		{
			// Alliance names get their tag in brackets; for example, tag ABC and name Bob show as
			// [ABC]Bob. Any blockType other than 1 or 2 leaves IDLable unchanged and sets Info to
			// an empty string.
			string unionName = string.Format("{0}{1}{2}{3}","[",league_tag,"]",m_name);
			IDLable.text = unionName.ToString();
			_info = string.Format(I18N.T("alliance_11"),m_Info);
		}
		Info.text = _info.ToString();
		
	}
}
