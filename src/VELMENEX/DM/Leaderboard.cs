/*
 * Declares an empty Leaderboard class with no members in VELMENEX.DM.
 */
namespace VELMENEX.DM
{
    public class Leaderboard
    {
    }
}
