/// <summary>
/// The explicit values are contiguous from 0 to 15, so each name maps to a fixed number.
/// </summary>
public enum DCAccountType
{
    /// <summary>
    /// Anonymous is 0, so an unset value reads as anonymous.
    /// </summary>
    DC_Anonymous = 0, //匿名账户
    DC_Registered = 1, //注册账户
    DC_SianWeibo = 2, //新浪微博
    DC_QQ = 3, //QQ账户
    DC_TencentWeibo = 4, //腾讯微博
    DC_ND91 = 5, //91账户
    DC_Type1 = 6, //通行证
    DC_Type2 = 7, //Facebook
    DC_Type3 = 8, //Twitter
    DC_Type4 = 9, //Google+
    DC_Type5 = 10, //GameCenter
    DC_Type6 = 11, //Tapjoy
    DC_Type7 = 12, //appflood
    DC_Type8 = 13, //OpenFeint
    DC_Type9 = 14, //Kongregate
    DC_Type10 = 15, //掌趣
}
