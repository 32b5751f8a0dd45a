/*
 * The only leaderboard, which RankingCloudAdapter configures under the id Levels.
 */
namespace JalvoVio
{
    public enum RCLeaderboard
    {
        Levels
    }
}
