/*
 * Lets the player close the info window under the mouse pointer by pressing a key. Postfixes on
 * InfoWindow's pointer-enter and pointer-exit handlers keep one shared static reference to the
 * hovered window. A postfix on InterfaceController.Update checks for the close key and closes that
 * window. Load must run first, because it sets the key, creates the log and applies the patches.
 */
using BepInEx;
using HarmonyLib;
using System;
using UnityEngine;

using BepInEx.Logging;
using BepInEx.Unity.IL2CPP;
using UnityEngine.EventSystems;



namespace Winmin
{
    [BepInPlugin(PluginInfo.GUID, PluginInfo.NAME, PluginInfo.VERSION)]
    [BepInProcess("Shadows of Doubt.exe")]

    public class Winmin : BasePlugin
    {
        public static ManualLogSource log;

        /// <summary>
        /// Set on pointer enter and cleared on pointer exit; null while no window is hovered.
        /// </summary>
        public static InfoWindow hoveredWindow;
        public static KeyCode closeKey;

        public override void Load()
        {
            closeKey = KeyCode.Z;
            log = BepInEx.Logging.Logger.CreateLogSource("Winmin");
            var harmony = new Harmony("winmin");
            // PatchAll finds the nested HarmonyPatch classes below and applies their postfixes.
            harmony.PatchAll();
            pl($"{PluginInfo.GUID} v{PluginInfo.VERSION}: Successfully Loaded");
        }

        public static void pl(string s)
        {
            log.LogInfo(s);
        }

        public static void pl(bool b)
        {
            log.LogInfo(b.ToString());
        }

        [HarmonyPatch(typeof(InterfaceController), "Update")]
        public class MyKeyDown
        {
            public static void Postfix(InterfaceController __instance)
            {
                if (Input.GetKeyDown(closeKey))
                {
                    // The Unity object's bool conversion also skips a window that has been
                    // destroyed but not yet cleared here.
                    if (hoveredWindow)
                    {
                        // A failing close is logged and swallowed, so the exception never leaves
                        // the game's Update.
                        try
                        {
                            hoveredWindow.CloseWindow(true);
                        }
                        catch
                        {
                            pl("dew.CloseWindow() failed in MyKeyDown");
                        }
                    }
                }
            }
        }

        [HarmonyPatch(typeof(InfoWindow), "OnPointerEnter", new Type[] { typeof(PointerEventData) })]
        public class DetectInfoEnter
        {
            public static void Postfix(InfoWindow __instance, PointerEventData eventData)
            {
                hoveredWindow = __instance;
            }
        }


        [HarmonyPatch(typeof(InfoWindow), "OnPointerExit", new Type[] { typeof(PointerEventData) })]
        public class DetectInfoExit
        {
            public static void Postfix(InfoWindow __instance, PointerEventData eventData)
            {
                // Clears the reference whichever window is exited, without checking that it
                // matches __instance.
                hoveredWindow = null;
            }
        }
    }

    public static class MyPluginInfo
    {
        public const string PLUGIN_GUID = "Winmin";
        public const string PLUGIN_NAME = "Winmin";
        public const string PLUGIN_VERSION = "0.1.5";
    }
}
