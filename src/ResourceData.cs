/// <summary>
/// One resource of a castle or of the player: amount, storage cap and hourly output and expense as
/// the server last sent them. ResCalcuate moves the amount on locally between server updates.
/// </summary>
public class ResourceData
{
    public long CurrentNum;
    public long StoreNum;
    /// <summary>
    /// Output per hour.
    /// </summary>
    public int OutputNum;
    /// <summary>
    /// Expense per hour (troop upkeep for food).
    /// </summary>
    public int ExpendNum;
    public int ProtectNum;
    /// <summary>
    /// Food's output handed on to this resource while the one before it in the chain is protected
    /// (see TimeMgr.CalculationOutputNum).
    /// </summary>
    public int OutBaseNum;
    /// <summary>
    /// Server time of the last magic update.
    /// </summary>
    public long last_update_time;

    public void UpdateResNum(long cur, int output, long store, int protect, int expend)
    {
        CurrentNum = cur;
        OutputNum = output;
        StoreNum = store;
        ProtectNum = protect;
        ExpendNum = expend;
    }

    /// <summary>
    /// Called once a second. sedCount counts the seconds since the amount last changed by a whole
    /// unit: the amount grows (or shrinks) by (output - expense) * sedCount / 3600, never past the
    /// cap nor below 0. Returns true when the amount changed.
    /// </summary>
    public bool ResCalcuate(ref int sedCount)
    {
        return Advance(OutputNum - ExpendNum, ref sedCount);
    }

    /// <summary>
    /// Magic only recovers, at OutputNum per hour, up to its cap.
    /// </summary>
    public bool ResCalcuate_Magic(ref int sedCount)
    {
        return Advance(OutputNum, ref sedCount);
    }

    /// <summary>
    /// Seconds until magic is full at OutputNum per hour; 0 when full or not recovering.
    /// </summary>
    public int ToFullNeedSeconds_Magic()
    {
        if (CurrentNum >= StoreNum || OutputNum <= 0)
        {
            return 0;
        }
        return (int)((StoreNum - CurrentNum) * 3600 / OutputNum);
    }

    private bool Advance(long perHour, ref int sedCount)
    {
        if (perHour == 0 || (perHour > 0 && CurrentNum >= StoreNum) || (perHour < 0 && CurrentNum <= 0))
        {
            sedCount = 1;
            return false;
        }
        long change = perHour * sedCount / 3600;
        if (change == 0)
        {
            sedCount++;
            return false;
        }
        sedCount = 1;
        long next = CurrentNum + change;
        if (perHour > 0 && next > StoreNum)
        {
            next = StoreNum;
        }
        if (next < 0)
        {
            next = 0;
        }
        CurrentNum = next;
        return true;
    }
}
