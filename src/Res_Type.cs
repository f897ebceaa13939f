/// <summary>
/// food is 1, so wood through magic take the implicit values 2 to 7.
/// </summary>
public enum Res_Type
{
    food  =1,//1：食物
    wood,//2：木头
    stone,//3：石头
    iron,//4：矿石
    sliver,//5：银币
    gold,//6：金币
    magic,//      7 魔力
    
    OutputGold = 8,   // 金币收入
    OutputPopulation = 9, // 人口增加
    Culture = 10,   // 文化
    
    
    /// <summary>
    /// Values in the 14000s sit far from the basic resources at 1 to 10.
    /// </summary>
    A_contract = 14001, // 契约
    A_draft = 14002, // 稿件
    A_spice = 14003, // 香料
}
