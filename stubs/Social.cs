// Stand-in for the engine's Social API over Game Center: showing the leaderboard only logs it and
// counts it for the host.
namespace UnityEngine
{
	public static class Social
	{
		public static int LeaderboardsShown;

		public static void ShowLeaderboardUI()
		{
			LeaderboardsShown++;
			Debug.Log("Game Center: leaderboard shown");
		}
	}
}
