/*
 * Holds the TJAds.Place to use for banner ads.
 */
namespace VELMENEX.DevKit.DataBase.Advertisement
{
    public class Config
    {
        public TJAds.Place bannerPlace;
    }
}
