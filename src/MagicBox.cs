/*
 * Plain data holders for box information. None has behaviour beyond storing constructor arguments.
 */
using System.Collections.Generic;

#region --- Data ---
public class Magic_All_Box_Info
{
    public FreeMagicBox_Info free_box;
    public LegenMagicBox_Info legen_box;
    public List<MagicBoxData> magic_box;
    public int _Type;
}

public class FreeMagicBox_Info
{
    public uint itemid;
    public int _count;
    public int total_time;
    public int left_time;

    public FreeMagicBox_Info(uint _id, int _num,int _total,int _left)
    {
        itemid = _id;
        _count = _num;
        total_time = _total;
        left_time = _left;
    }
}

public class LegenMagicBox_Info
{
    public uint itemid;
    public int state;
    public int total_Num;
    public int cur_Num;

    /// <summary>
    /// The constructor parameter _left is stored in cur_Num.
    /// </summary>
    public LegenMagicBox_Info(uint _id, int _state, int _total, int _left)
    {
        itemid = _id;
        state = _state;
        total_Num = _total;
        cur_Num = _left;
    }
}

public class MagicBoxData
{
    /// <summary>
    /// Starts with three slots, all 0.
    /// </summary>
    public uint[] _id = new uint[3];
}

public class MagicBox_Info
{
    public uint Item_Id;
    public uint Item_count;

    public MagicBox_Info(uint _id, uint _num)
    {
        Item_Id = _id;
        Item_count = _num;
    }
}

#endregion
