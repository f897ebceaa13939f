/// <summary>
/// What UIBuildingPop opens with: the queue kind (building or research), the building or
/// technology id, whether it is a new build rather than an upgrade, and the technology item shown
/// in the detail list.
/// </summary>
public class BuildPopData
{
    public TimeQueueType OpenType;
    public int ObjID;
    public bool IsCreat;
    public tItemInfo TechData;

    public BuildPopData(TimeQueueType openType, int objID, bool isCreat)
    {
        OpenType = openType;
        ObjID = objID;
        IsCreat = isCreat;
    }
}
