/// <summary>
/// Battle-report sub types past those of SubMailType_Fight (1 to 33).
/// </summary>
public enum Email_Extend_Type
{
    email_reconnoitre = 34, //侦查报告
}
