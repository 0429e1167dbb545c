/*
 * Holds the leaderboard identifier for the high-score board as a static string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ELNOVO.Platform
{
public class LeaderboardNames
{
	public static string HIGH_SCORE = "YOUR_LEADERBOARD_ID";
}
}
