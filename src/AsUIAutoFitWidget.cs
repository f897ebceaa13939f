/*
 * Stacks tab elements vertically. Each AsUIEleme works out its own height from cell height, item
 * count and header height, and AsUIWidget places the elements one under another from a starting Y.
 * Inst and then SetElemeBGWidth must run on each element before Updata_ElemePos.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自适应tab面板中每个tab的高度
/// </summary>
public class AsUIEleme : MonoBehaviour {
    public int UIGrid_CellHeight;//UIGrid_CellHeight
    public int ElemeTopHeight;//每个Tab的头部高度
    public int ItemCount;//Widget中item的个数，需要在创建出面板前计算出来
    public int NextElemePosY;//下一个Tab距离本Tab的高度

    public void SetElemeBGWidth() {
        // For example, a cell height of 40, 3 items and a header of 20 give a NextElemePosY of
        // 140.
        int itemHeight = UIGrid_CellHeight * ItemCount;
        NextElemePosY = itemHeight + ElemeTopHeight;
    }

    public void Inst(int CellHeight, int m_ElemeTopHeight,
        int m_ItemCount) {
        UIGrid_CellHeight = CellHeight;
        ElemeTopHeight = m_ElemeTopHeight;
        ItemCount = m_ItemCount;
    }
}




/// <summary>
/// 自动适配UIWidget的高度，基本原理是先计算出Widget下widget的高度，
/// 根据这个高度，把widget和panle全面分解成一个widget group的结构
/// 再起动时会把每个子widget放到指定的位置
/// </summary>
public class AsUIWidget : MonoBehaviour {
    public float FristTab_Y;//自然坐标中，首个tab相当于父对象Y轴的起始位置
    private float CurrentPosY;
    public List<AsUIEleme> Elemegroup = new List<AsUIEleme>();

    //1,首先设置子对象相当于父对象Y轴的位置
    public void Updata_ElemePos() {
        for (int i = 0; i < Elemegroup.Count; i++) {
            if (i == 0) {
                CurrentPosY = FristTab_Y;
            } else {
                // Each element sits below the previous one by that element's height, e.g. a start
                // of 0 and a previous height of 140 put this one at -140.
                CurrentPosY -= Elemegroup[i - 1].NextElemePosY;
            }
            Elemegroup[i].transform.localPosition = new Vector3(0, CurrentPosY, 0);
        }
    }
}
