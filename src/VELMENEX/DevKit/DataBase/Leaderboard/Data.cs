/*
 * Holds a leaderboard entry's name as a single public field.
 */
namespace VELMENEX.DevKit.DataBase.Leaderboard
{
    public class Data
    {
        public string name;
    }
}
