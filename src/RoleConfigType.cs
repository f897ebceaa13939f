/// <summary>
/// Values 0 to 5 are contiguous.
/// </summary>
public enum RoleConfigType
{
    Music               = 0,        // 音乐
    Sound               = 1,        // 声音
    OpenCommend         = 2,        //开启推荐
    AutoTranslate       = 3,        // 自动翻译
    AutoFollow          = 4,        // 自动关注
    UploadLog           = 5,        // 上传日志
}
