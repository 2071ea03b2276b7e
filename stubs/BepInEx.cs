// Stand-in for BepInEx 6 (IL2CPP): only the members that the plugin and its host call.
using System;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string NAME, string VERSION)
        {
            this.GUID = GUID;
            Version = Version.Parse(VERSION);
        }

        public string GUID { get; }
        public Version Version { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInProcess : Attribute
    {
        public BepInProcess(string processName) { }
    }
}

namespace BepInEx.Unity.IL2CPP
{
    public abstract class BasePlugin
    {
        public abstract void Load();
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }

    public class ManualLogSource
    {
        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public string SourceName { get; }

        /// <summary>
        /// This stub writes straight to the console; BepInEx instead raises a log event that its
        /// listeners write out.
        /// </summary>
        public void LogInfo(object data) => Console.WriteLine($"[Info: {SourceName}] {data}");
    }
}
