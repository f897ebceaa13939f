// Stands in for the DataEye analytics agent: reports nothing.
public static class DCAgent
{
	public static void onKillProcessOrExit()
	{
	}
}
