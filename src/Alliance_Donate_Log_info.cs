/// <summary>
/// One row of the donation log.
/// </summary>
public class Alliance_Donate_Log_info
{
    public string role_name;
    public int config_num;
    public int log_time;

    public Alliance_Donate_Log_info(string roleName, int configNum, int logTime)
    {
        role_name = roleName;
        config_num = configNum;
        log_time = logTime;
    }
}
