/// <summary>
/// No explicit values, so yellow is 0 and the rest follow in declaration order.
/// </summary>
public enum TextColor {
    yellow, //黄色
    gold,    //金色
    gray,
    red,     //红色
    white,   //白色
    black,
    green
};
