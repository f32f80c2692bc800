/*
 * Abstract share hook; Param holds the URL to share and a callback.
 */
using VELMENEX.DevKit;

namespace VELMENEX.DevKit.Game.Social
{
    public abstract class AShare : KBI<AShare>
    {
        public abstract void Share(Param param);
    }

    public class Param
    {
        public string url;
        public CallbackInfo cbi = new CallbackInfo();
    }
}
