/*
 * Abstract analytics hooks for a custom event and for page begin and end; each gets a Param with
 * an id and a string-to-string dictionary of extra values.
 */
using System.Collections.Generic;

namespace VELMENEX.DevKit.Game.Analytics
{
    public abstract class AEvent : KBI<AEvent>
    {
        public abstract void Event(Param param);
    }
    public abstract class APageBegin : KBI<APageBegin>
    {
        public abstract void PageBegin(Param param);
    }
    public abstract class APageEnd : KBI<APageEnd>
    {
        public abstract void PageEnd(Param param);
    }

    public class Param
    {
        public string id;
        public Dictionary<string, string> dic = new Dictionary<string, string>();
    }
}
