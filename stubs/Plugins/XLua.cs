// Stand-in for xLua's C# side (XLua.CSharpCallLuaAttribute): the marker that xLua's code generator
// reads to make a Lua bridge. Nothing here runs Lua; the attribute marks and does nothing more.
using System;

namespace XLua
{
    public class CSharpCallLuaAttribute : Attribute
    {
    }
}
