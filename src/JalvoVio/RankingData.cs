namespace JalvoVio
{
    /// <summary>
    /// The local player's score and rank on one leaderboard.
    /// </summary>
    public struct RankingData
    {
        public long score;
        public int rank;

        public RankingData(long score, int rank)
        {
            this.score = score;
            this.rank = rank;
        }
    }
}
