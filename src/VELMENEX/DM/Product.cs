/*
 * Declares an empty Product class with no members in VELMENEX.DM.
 */
namespace VELMENEX.DM
{
    public class Product
    {
    }
}
