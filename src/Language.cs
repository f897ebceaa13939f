/// <summary>
/// No explicit values, so auto is 0 and every later entry takes its position number; inserting an
/// entry shifts all the values after it.
/// </summary>
public enum Language
{
    /// <summary>
    /// auto is 0, so an unset value means following the system language.
    /// </summary>
    auto,     //根据系统语言
    zh,                 //中文简体    chi
    en,                 //英语    eng
    cht,                    //中文繁体    cht
    yue,        //粤语
    wyw,                //文言文    wyw
    jp,                 //日语    jp
    kor,                    //韩语    kor
    fra,                    //法语    fra
    spa,                //西班牙语    spa
    th,                 //泰语    th
    ara,                    //阿拉伯语    ara
    ru,                 //俄语    ru
    pt,                 //葡萄牙语    pt
    de,                 //德语    de
    it,                 //意大利语    it
    el,                 //希腊语    el
    nl,                 //荷兰语    nl
    pl,                 //波兰语    pl
    bul,                    //保加利亚语    bul
    est,                    //爱沙尼亚语    est
    dan,                    //丹麦语    dan
    fin,        //芬兰语
    cs,                 //捷克语    cs
    rom,                    //罗马尼亚语    rom
    slo,                    //斯洛文尼亚语    slo
    swe,        //瑞典语
    hu,                 //匈牙利语    hu
    vie,                    //越南语    vie
}
