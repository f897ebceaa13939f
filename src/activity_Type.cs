/// <summary>
/// Why UIMsgActivity.First_Recharge_Info_request is sent: 0 only refreshes the first-purchase
/// button, AT_FIRST_RECHARGE also opens the first-purchase popup.
/// </summary>
public enum activity_Type
{
    AT_FIRST_RECHARGE = 1,
}
