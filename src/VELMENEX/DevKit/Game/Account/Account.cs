/*
 * Resolves the player id. In visitor mode this is the device's unique identifier, otherwise the id
 * from an APlayerId component on the TJDK object, and failing that an empty string.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace VELMENEX.DevKit.Game.Account
{
    public class Manager : KBI<Manager>
    {
        public bool visitor;

        public static string PlayerId
        {
            get
            {
                if (instance.visitor) return SystemInfo.deviceUniqueIdentifier;

                var provider = TJDK.GetComponent<APlayerId>();
                if(provider != null) return provider.PlayerId;

                return string.Empty;
            }
        }
    }

    public abstract class APlayerId : KBI<APlayerId>
    {
        public abstract string PlayerId { get; }
    }
}
