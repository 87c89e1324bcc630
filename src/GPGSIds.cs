/*
 * Holds a leaderboard identifier as a compile-time string constant.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class GPGSIds
{
    public const string leaderboard_highest_score = "highestscore";
}
