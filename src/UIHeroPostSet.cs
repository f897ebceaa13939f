/*
 * Builds a scrolling list with one cloned item per row of the hero_job config table, giving each
 * item its job id from the row key, the row data and a hero icon; filling the list also switches
 * the hero choice mode to SetJob.
 */
using UnityEngine;

using log4net;
using proto.new_message;


public class UIHeroPostSet : UIBase
{
    private readonly string UIAssetName = "HeroPostSet";


    public UIHeroPostSet() : base()
    {
    }

    #region UIbase function

    public override void Open(UIData uidata, object data = null)
    {
        base.Open(uidata, data);
        AssetsMgr.Instance.GetAsset(new GameObjectLoadedCallback(onLoadRes), "ui.ab", new[] { UIAssetName });
    }

    protected override void fillContent()
    {
		HeroMgr.Instance.CurrentHeroChoiseType = HeroMgr.CommonHeroChoise.SetJob;

        UILabel title = getElement<UILabel>("Top/Bg/lbl_Title");
        title.text = I18N.T("hero_attribute_5");

        UIButton closeBtn = this.getElement<UIButton>("Top/Btn_Return");
        UIGrid Grid = this.getElement<UIGrid>("PosScrollView/UIGrid");

        GameObject itemTemplate = getChild("HeroPostSet_Item").gameObject;

        setButtonClickEvent(closeBtn, this, "Close");

			#region
		var Dic=ConfigMgr.Instance.getTable("hero_job");
		// Row keys are parsed as uint, so a non-numeric key throws; a failed clone is logged and
		// skipped, and an item lacking HeroPosItem is logged and left unfilled.
		foreach(var line in Dic){
		GameObject item = GameObject.Instantiate(itemTemplate) as GameObject;
			if (item == null)
			{
				Log.ETag("assets", "属性项克隆失败");
				
			}
			else
			{
			// Assigning parent this way keeps the world transform, so local position and scale are
			// reset to seat the item in the grid.
			item.transform.parent= Grid.gameObject.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			
			
			
			HeroPosItem hItem = item.GetComponent<HeroPosItem>() as HeroPosItem;
			if (hItem == null)
			{
				Log.ETag("assets", "属性项不包含HeroPosItem组件");
			}
			else 
			{
				hItem.SetJobItemInfo((uint)(uint.Parse(line.Key)),line.Value);
				hItem.SetHeroIcon(uint.Parse(line.Key));
			}			
			}

		}
			#endregion
			// Asks the grid to lay out the new items on its next update rather than immediately.
			Grid.repositionNow = true;
    }

    #endregion


	public override void ClickReturnBack()
	{
		Close();
	}
}
