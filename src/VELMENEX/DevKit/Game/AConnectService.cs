/*
 * Abstract hooks to connect a game service and report whether it is connected; Param carries only
 * a CallbackInfo.
 */
using VELMENEX.DevKit;

namespace VELMENEX.DevKit.Game
{
    public abstract class AConnectService : KBI<AConnectService>
    {
        public abstract void ConnectService(Param param);
    }

    public abstract class AServiceConnected : KBI<AServiceConnected>
    {
        public abstract bool ServiceConnected { get; }
    }

    public class Param
    {
        public CallbackInfo cbi = new CallbackInfo();
    }
}
