/*
 * Holds the name, version and GUID constants passed to the BepInPlugin attribute.
 */
namespace Winmin
{

    public static class PluginInfo
    {
        public const string NAME = "Winmin";
        public const string VERSION = "0.1.5";
        public const string GUID = "sod.drarolin.winmin";
        public const string AUTHOR = "AlneBex";
    }
}
