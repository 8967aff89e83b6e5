// Stand-in for the game's tournament server, a plain in-process stand-in: it keeps each player's
// best score and answers a submission with the global ranking, best first.
using System.Collections.Generic;
using System.Linq;

public static class TournamentServer
{
    static readonly Dictionary<string, int> best = new Dictionary<string, int>();

    /// <summary>The ranking as "rank. player score" lines, or null when the submission is refused.</summary>
    public static List<string> Submit(string playerId, int score)
    {
        if (string.IsNullOrEmpty(playerId)) return null;
        best[playerId] = best.TryGetValue(playerId, out int old) && old > score ? old : score;
        return best.OrderByDescending(p => p.Value).Select((p, i) => $"{i + 1}. {p.Key} {p.Value}").ToList();
    }

    /// <summary>Host-facing: no players.</summary>
    public static void Reset() => best.Clear();
}
