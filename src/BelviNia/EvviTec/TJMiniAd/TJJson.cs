/*
 * Turns any object into a JSON string through JsonConvert, with default settings.
 */
using Newtonsoft.Json;

namespace BelviNia.EvviTec.TJMiniAd
{
    public static class TJJson
    {
        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
