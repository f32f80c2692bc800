/*
 * Holds an achievement entry's name as a single public field.
 */
namespace VELMENEX.DevKit.DataBase.Achievement
{
    public class Data
    {
        public string name;
    }
}
