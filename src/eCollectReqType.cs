/// <summary>
/// The op of c2s_Op_CollectType_Request; the response's op 1 means added, anything else removed.
/// </summary>
public enum eCollectReqType
{
    ADD = 1,
    DELETE = 2,
    EDIT = 3,
}
