/*
 * Builds the recon report from groups keyed by an int. It creates one ReconInfoEleme per group,
 * picks that section's row layout from the key, sets its title and resizes it. It then stacks
 * every section from top to bottom.
 */
#region

using System.Collections.Generic;
using proto.new_message;
using UnityEngine;

#endregion

public class ReconInfoWidget : MonoBehaviour
{
    /// <summary>
    /// Y of the first section; each later section goes downward from it.
    /// </summary>
    public float FristTab_Y;
    public ReconInfoEleme m_Eleme;
    public GameObject Item_Parent;
    private float CurrentPosY;

    /// <summary>
    /// Every section built by this widget. It grows with each StartCreatItem call, and all sections
    /// are repositioned each time.
    /// </summary>
    private List<ReconInfoEleme> Elemegroup = new List<ReconInfoEleme>();
  
    /// <summary>
    /// 创建资源类型
    /// </summary>
    /// <param name="ElemeInfoGroup"></param>
    public void StartCreatItem(Dictionary<int, Dictionary<string, string>> ElemeInfoGroup)
    {
        //初始化一组实例
        foreach (KeyValuePair<int, Dictionary<string, string>> data in ElemeInfoGroup)
        {
            GameObject ins = Instantiate(m_Eleme.gameObject) as GameObject; //创建一个实例
            ins.transform.parent = Item_Parent.transform;
            ins.transform.localScale = Vector3.one;
            ins.transform.localPosition = Vector3.zero;
            ReconInfoEleme Temp_Eleme = ins.GetComponent<ReconInfoEleme>();
            // Key 1 gets icon rows, key 5 gets percentage rows, and every other key gets plain
            // rows.
            if (data.Key == 1)//带图标
            {
                Temp_Eleme.StartCreatItem(data.Value, 1);
            }
            else if (data.Key == 5)//需求
            {
                Temp_Eleme.StartCreatItem(data.Value,3);
            }
            else
            {
                Temp_Eleme.StartCreatItem(data.Value,2);
            }
            SetTitleShow(data.Key, Temp_Eleme);
            // Resizing comes after the rows exist because it reads their count. Its NextElemePosY
            // feeds Updata_ElemePos.
            Temp_Eleme.SetElemeBGWidth();
            Elemegroup.Add(Temp_Eleme);
        }
        Updata_ElemePos();
    }

    private void Updata_ElemePos()
    {
        for (int i = 0; i < Elemegroup.Count; i++)
        {
            if (i == 0)
            {
                //第一个
                CurrentPosY = FristTab_Y;
            }
            else
            {
                // Each section sits below the previous one by that section's height plus its top
                // gap. For example, FristTab_Y 0 and a first NextElemePosY of 210 put the second
                // section at -210.
                CurrentPosY -= Elemegroup[i - 1].NextElemePosY;
            }
            Elemegroup[i].transform.localPosition = new Vector3(0, CurrentPosY, 0);
        }
    }

    /// <summary>
    /// Keys 1, 2, 4 and 5 get a localized title. Any other key, 3 included, keeps the prefab text
    /// and logs an error.
    /// </summary>
    private void SetTitleShow(int type, ReconInfoEleme Temp_Eleme)
    {
        if (type == 1)
        {
            Temp_Eleme.Title.text = I18N.T("player_info_15");
        }
        else if (type == 2)
        {
            Temp_Eleme.Title.text = I18N.T("ui_report_9");
        }
        else if (type == 4)
        {
            Temp_Eleme.Title.text = I18N.T("mail_13");
        }
        else if(type == 5)
        {
            Temp_Eleme.Title.text = I18N.T("mail_14");
        }else
        {
            Debug.LogError("未知类型");
        }
    }


   
}
