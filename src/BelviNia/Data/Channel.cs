/*
 * Holds per-channel configuration as Unity-serialized data: a component keeps a list of channels,
 * and each channel pairs an id with three lists of string key/value entries.
 */
namespace BelviNia.Data
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ChannelConfig : MonoBehaviour
    {
        [SerializeField]
        public List<Channel> channels;
    }

    [System.Serializable]
    public class Channel
    {
        public string channelId;
        public List<Map> channelInfo;
        public List<Map> channelData;
        public List<Map> channelMeta;
    }

    [System.Serializable]
    public class Map
    {
        public string key;
        public string value;
    }
}
