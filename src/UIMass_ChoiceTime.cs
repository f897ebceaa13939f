/// <summary>
/// Rally waiting-time choice opened from the kingdom map after the march-queue check; it behaves
/// like UISelectBattleMassTimer with a prefab of its own.
/// </summary>
public class UIMass_ChoiceTime : UISelectBattleMassTimer
{
    public UIMass_ChoiceTime()
    {
        UIAssetName = "Mass_ChoiceTimePOP";
    }
}
