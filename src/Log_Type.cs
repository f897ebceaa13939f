/// <summary>
/// Donation log kinds numbered 1–9 by resource, with 0 meaning none; value 10 is skipped, so the
/// league-end marker is 11.
/// </summary>
public enum Log_Type
{
    none_Type = 0,
    log_type_donate_food = 1,
    log_type_donate_wood = 2,
    log_type_donate_stone = 3,
    log_type_donate_iron = 4,
    log_type_donate_silver = 5,
    log_type_donate_gold = 6,
    log_type_donate_indenture = 7,
    log_type_donate_manuscript = 8,
    log_type_donate_spice = 9,
    
    log_type_League_end = 11,
}
