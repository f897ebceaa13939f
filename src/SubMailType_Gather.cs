public enum SubMailType_Gather
{ 
    /// <summary>
    /// Values 1 to 6 follow the same resource order as Res_Type food through gold.
    /// </summary>
    gather_food = 1,//采集 - 采集 - 食物 - fdj_shuju_shiwu
    gather_wood = 2,//采集 - 采集 - 木头 - fdj_shuju_muzi
    gather_stone = 3,//采集- 采集 - 石头 - fdj_shuju_shitou
    gather_iron = 4,//采集 - 采集 - 矿石 - fdj_shuju_kuangshi
    gather_sliver = 5,//采集 - 采集 - 银币 - fdj_shuju_yinbi
    gather_gold = 6,//采集 - 采集 - 金币 - fdj_shuju_jinbi
}
