// Stand-in for the ranking host (ranking.example/leaderboard/FB_Globle) that RankingDataModule fetches:
// answers the global leaderboard as a JSON list of players (id, name, score, country), best first.
public static class RankingService
{
    public static string GlobalList()
    {
        return "[{\"id\":\"1001\",\"name\":\"Kenji\",\"score\":2400,\"country\":\"jp\"},"
            + "{\"id\":\"1002\",\"name\":\"Maria\",\"score\":1800,\"country\":\"es\"},"
            + "{\"id\":\"1003\",\"name\":\"Alex\",\"score\":900,\"country\":\"us\"}]";
    }
}
