/*
 * Answers whether a map cell's land data in DataMgr has a given point type; the class holds no
 * state except the constant m_Fire_Time.
 */
using proto.new_message;
public class KingdomDataMgr
{
    //预警状态持续时间！！
    public const int m_Fire_Time = 3600;
    public KingdomDataMgr()
    {
    }
    /// <summary>
    /// 判断地块属性
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    /// <param name="_Type"></param>
    /// <returns></returns>
    public bool Judge_Point_Tyep(int _x, int _y, PointType _Type)
    {
        // True only when LandBuildingInfo has an entry for (_x, _y) whose Ptype equals _Type; an
        // absent cell gives false.
        Vctor2 p = new Vctor2(_x, _y);
        if (DataMgr.Instance.LandBuildingInfo.ContainsKey(p))
        {
            if (DataMgr.Instance.LandBuildingInfo[p].Ptype == _Type)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
