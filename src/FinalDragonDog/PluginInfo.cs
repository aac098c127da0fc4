/*
 * Constants for the plugin's ID, display name and version.
 */
namespace FinalDragonDog
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "FinalDragonDog";
        public const string PLUGIN_NAME = "FinalDragonDog";
        public const string PLUGIN_VERSION = "1.0.0.0";
    }
}
