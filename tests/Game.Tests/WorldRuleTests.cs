using Xunit;

public class WorldRuleTests
{
    [Fact]
    public void MarchSecondsAreCeiledHoursAndOnlyTheForestPartIsSlowed()
    {
        March_Time_Compute.LBX = 10;
        March_Time_Compute.LBY = 10;
        March_Time_Compute.RUX = 20;
        March_Time_Compute.RUY = 20;
        March_Time_Compute.SnowValue = 0.5f;
        try
        {
            // 5 cells at 7 an hour: 2571.4 s, outside the forest.
            Assert.Equal(2572, March_Time_Compute.Get_March_Speed_Time(7f, 0, 0, 3, 4));
            // 40 cells along y = 15, 10 of them in the forest at half speed: 3 h + 2 h.
            Assert.Equal(18000, March_Time_Compute.Get_March_Speed_Time(10f, 0, 15, 40, 15));
            // The same line above the forest: 4 h.
            Assert.Equal(14400, March_Time_Compute.Get_March_Speed_Time(10f, 0, 25, 40, 25));
        }
        finally
        {
            March_Time_Compute.LBX = March_Time_Compute.LBY = March_Time_Compute.RUX = March_Time_Compute.RUY = 0;
            March_Time_Compute.SnowValue = 1f;
        }
    }
}
