/*
 * Holds the leaderboard identifier as a constant on the static Score class.
 */
using UnityEngine;


public static class Score
{
	public const string leaderboard_score = "YOUR_LEADERBOARD_ID";
}
