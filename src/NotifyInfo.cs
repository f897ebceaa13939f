/// <summary>
/// One floating notice for UINotify: the picture, title and text, and the row it shows in.
/// PicPath is the sprite name of the picture, empty for NotifyPicture.Null.
/// </summary>
public class NotifyInfo
{
    public NotifyPicture Picture;
    public string Title;
    public string Content;
    public bool IsShow;
    public NotifyPos Pos;

    public NotifyInfo(NotifyPicture picture, string title, string content, bool isShow = true, NotifyPos pos = NotifyPos.Bottom)
    {
        Picture = picture;
        Title = title;
        Content = content;
        IsShow = isShow;
        Pos = pos;
    }

    public string PicPath
    {
        get { return Picture == NotifyPicture.Null ? string.Empty : Picture.ToString(); }
    }
}
