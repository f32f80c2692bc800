/*
 * Declares an empty Achievement class with no members in VELMENEX.DM.
 */
namespace VELMENEX.DM
{
    public class Achievement
    {
    }
}
