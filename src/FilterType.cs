/// <summary>
/// Backed by uint; values run from 0 to 3.
/// </summary>
public enum FilterType : uint
{
    //聊天文本过滤、聊天图片过滤
	Chat            = 0,

    //创建角色-昵称
	CreateRole      = 1,

    //邮件过滤
	Email           = 2,
    
    //文本过滤-昵称
    CreateName      = 3,
}
