// Stands in for the Umeng game-analytics SDK and its custom events: reports nothing.
public static class UmengGameAnalysis
{
	public enum PaySource
	{
		支付宝
	}

	public static void StartLevel(string level) { }
	public static void FinishLevel(string level) { }
	public static void SetUserLevel(int level) { }
	public static void Pay(double cash, PaySource source, double coin) { }
	public static void Buy(string item, int amount, double price) { }
	public static void Use(string item, int amount, double price) { }

	public static class CustomEvent
	{
		public static void SendStoryStep(int step) { }
		public static void SendNewBieGuideStep(int step) { }
		public static void SendOpenUi(string uiName) { }
		public static void SendCityBuildingUpgrade(long buildId, long tileId) { }
		public static void SendCityBuildingUpgradeImmediately(long opId, long param) { }
		public static void SendCityBuildingDestroy(long buildId, long tileId) { }
		public static void SendCityTileClear(long tileId) { }
		public static void SendTrainTroops(long configId) { }
		public static void SendAttackMonster(int count) { }
		public static void SendAttackBarbarian(int count) { }
		public static void SendOccupyRespoint(int count) { }
		public static void SendAttackPlayer(int count) { }
		public static void SendAttackUnionCity(int count) { }
		public static void SendOnLineGift(string item) { }
	}
}
