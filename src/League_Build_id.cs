/// <summary>
/// Values 1 to 10 are contiguous and match the numbers in the comments.
/// </summary>
public enum League_Build_id
{
    ZhuJianZhu = 1,//1 盟主府
    LianMengJunXuChu = 2,//2 联盟军needu处
    MaoXianZheGongHui = 3,//3 冒险者工会
    LianMengJunYing = 4,//4 联盟军营
    LianMengShangDian = 5,//5 联盟商店
    YanJiuSuo = 6,//6 研究所
    ZhanZhengDaTing = 7,//7 战争大厅
    LianMengDuanZaoFang = 8,//8 联盟锻造坊
    LianMengCangKu = 9,//9 联盟仓库
    LiuYanBan = 10,//10 留言板
}
