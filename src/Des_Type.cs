public enum Des_Type
{
    /// <summary>
    /// Values start at 1, so a default value matches no category.
    /// </summary>
    BindType = 1,   //民族
    Technology = 2, //科技
    System = 3,     //体制
    UnionBind = 4,   // 联盟建筑
}
