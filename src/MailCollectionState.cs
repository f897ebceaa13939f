/// <summary>
/// Values of UIMsgEmailNew.isCollect_Model: 2 while the favourites (collected mails) are shown.
/// </summary>
public enum MailCollectionState
{
    collectModle = 2,
}
