/// <summary>
/// Resource use and time speed of training or healing, sent with the army data.
/// </summary>
public class AddSpeedData
{
    public int ResExpendSpeed;
    public int TreatTimeSpeed;

    public AddSpeedData(int expendSpeed, int timeSpeed)
    {
        ResExpendSpeed = expendSpeed;
        TreatTimeSpeed = timeSpeed;
    }
}
