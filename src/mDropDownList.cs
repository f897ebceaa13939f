/*
 * Builds a collapsible member list. Each fill method writes one entry's values into template
 * labels, clones the template into the grid, and records the unfolded height as the count times a
 * fixed row space. The view starts collapsed at height 2. Btn_ScaleViewPanel tweens between that
 * start length and the stored end length, and flips isUnfold only when the tween finishes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class mDropDownList : MonoBehaviour
{
    private int MItemSpace = 50;
    private int PItemSpace = 104;
    public int BegLenght = 2;
    public int EndLenght;
    public UIWidget ViewPanel;
    public UIPanel ScrollView;
    public UILabel ListName;
    public UILabel PeoNum;
    public UIGrid ItemGrid;

    public GameObject MemberItem;
    public UILabel MItem_Name;
    public UILabel MItem_ID;
    public UILabel MItem_Str;

    public GameObject PublicItem;
    public UILabel PItem_Name;
    public UILabel PItem_ID;
    public UITextList PItem_TList;
    public UILabel PItem_StrNum;
    public UILabel PItem_KilNum;
    public UISprite PItem_Head;
    public int DropDownListID;
    private bool isUnfold = false;


    public void FillAlliMember(List<AlliMemberInfo> mList)
    {
        PeoNum.text = mList.Count.ToString();
        // For example, 4 members at 50 units each give an unfolded height of 200, and public
        // members use 104 per row instead.
        EndLenght = mList.Count*MItemSpace;
        foreach (var aii in mList)
        {
            // The template labels are filled before cloning, so each clone carries this member's
            // values while the template keeps the last ones written.
            MItem_ID.text = aii.ID.ToString();
            MItem_Name.text = aii.Name.ToString();
            MItem_Str.text = aii.Strong.ToString();
            GameObject newItem = Instantiate(MemberItem) as GameObject;
            newItem.SetGridChild(ItemGrid.transform);
        }
        ItemGrid.repositionNow = true;
        ViewPanel.height = 2;
        isUnfold = false;
    }

    public void FillPubMember(List<PubMemberInfo> pList)
    {
        PeoNum.text = pList.Count.ToString();
        EndLenght = pList.Count*PItemSpace;
        foreach (var p in pList)
        {
            PItem_Head.spriteName = p.Pic;
            PItem_ID.text = p.ID.ToString();
            PItem_Name.text = p.Name;
            PItem_StrNum.text = p.StrNum.ToString();
            PItem_KilNum.text = p.KillNum.ToString();
            GameObject newItem = Instantiate(PublicItem) as GameObject;
            // The note lines go to the clone's own mItemText, not to the template.
            newItem.GetComponent<mItemText>().AddText(p.Note);
            newItem.SetGridChild(ItemGrid.transform);
        }
        ItemGrid.repositionNow = true;
        ViewPanel.height = 2;
        isUnfold = false;
    }

    public void Btn_ScaleViewPanel()
    {
        // isUnfold changes only in the completion callbacks, so a second press during a running
        // tween starts another tween toward the same target.
        if (!isUnfold)
        {
            DOTween.To(() => ViewPanel.height, x => ViewPanel.height = x, EndLenght, 0.2f)
                .OnComplete(SetUnfoldSignTrue);
        }
        else
        {
            DOTween.To(() => ViewPanel.height, x => ViewPanel.height = x, BegLenght, 0.2f)
                .OnComplete(SetUnfoldSignFalse);
        }
    }

    private void SetUnfoldSignTrue()
    {
        isUnfold = true;
    }

    private void SetUnfoldSignFalse()
    {
        isUnfold = false;
        transform.parent.GetComponent<UIPanel>().alpha = 0f;
        transform.parent.GetComponent<UIPanel>().alpha = 1f;
    }

    public void CloseView()
    {
        ViewPanel.height = 2;
    }

    public void RefreshScrollView()
    {
        // The refresh only runs once the list has finished unfolding.
        if (isUnfold)
        {
            ScrollView.Refresh();
        }
    }
}
