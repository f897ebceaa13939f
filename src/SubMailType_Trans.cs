/// <summary>
/// Values 1 to 3.
/// </summary>
public enum SubMailType_Trans
{
    trans_suc = 1,   // 发送
    receive_suc = 2,   //接受
    trans_fail = 3, // 失败
}
