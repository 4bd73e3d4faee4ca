// Stand-in for Unity Analytics: each level event goes to the player log.
namespace UnityEngine.Analytics
{
	public static class AnalyticsEvent
	{
		public static void LevelStart(int levelIndex)
		{
			Host.Log("analytics: LevelStart " + levelIndex);
		}

		public static void LevelComplete(int levelIndex)
		{
			Host.Log("analytics: LevelComplete " + levelIndex);
		}

		public static void LevelFail(int levelIndex)
		{
			Host.Log("analytics: LevelFail " + levelIndex);
		}

		public static void LevelQuit(int levelIndex)
		{
			Host.Log("analytics: LevelQuit " + levelIndex);
		}
	}
}
