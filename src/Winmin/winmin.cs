/*
 * Lets the player close the info window under the mouse by pressing a key. Harmony postfixes on
 * the window's pointer-enter and pointer-exit handlers keep one shared static field pointing at
 * the hovered window. A postfix on the interface controller's per-frame Update reads that field
 * when the key goes down and closes the window.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Logging;
using HarmonyLib;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace winmin
{
    public static class winminCore
    {
        public const string NAME = "Winmin";
        public const string VERSION = "0.1.4";
        public const string GUID = "sod.drarolin.winmin";
        public const string AUTHOR = "AlneBex";
    }

    [BepInPlugin(GUID: winminCore.GUID, NAME: winminCore.NAME, VERSION: winminCore.VERSION)]
    [BepInProcess("Shadows of Doubt.exe")]
    public class winmin : BasePlugin
    {
        public static ManualLogSource log;
        /// <summary>
        /// Holds only the most recently entered window; any pointer exit clears it, even if a
        /// different window was entered since.
        /// </summary>
        public static InfoWindow hoveredWindow;

        public static KeyCode closeKey;

        public override void Load()
        {
            // Assigned once here; the Update postfix reads it every frame.
            closeKey = KeyCode.Z;

            log = BepInEx.Logging.Logger.CreateLogSource("Winmin"); // console spy.

            Harmony harmony = new Harmony("winmin");
            // PatchAll applies every HarmonyPatch class in this assembly, which is how the three
            // nested patch classes take effect.
            harmony.PatchAll();

            pl($"{winminCore.NAME} v{winminCore.VERSION}, by {winminCore.AUTHOR} ({winminCore.GUID}): Successfully Loaded");
        }

        


        [HarmonyPatch(declaringType:typeof(InterfaceController), methodName: nameof(InterfaceController.Update))]
        public class MyKeyDown
        {
            public static void Postfix(InterfaceController __instance)
            {
                // GetKeyDown is true only on the frame the key is first pressed, so holding it
                // closes at most one window per press.
                if (Input.GetKeyDown(closeKey))
                {
                    // Unity's bool conversion is false for null and for a destroyed object, so a
                    // window that is already gone is skipped.
                    if (hoveredWindow)
                    {
                        try {
                            hoveredWindow.CloseWindow(true);

                        } catch
                        {
                            // The exception is logged and swallowed so it does not escape into the
                            // game's Update.
                            pl("dew.CloseWindow() failed in MyKeyDown");
                        }
                    }
                }
                
            }
             
        }




        [HarmonyPatch(declaringType: typeof(InfoWindow), methodName: nameof(InfoWindow.OnPointerEnter))]
        [HarmonyPatch(new Type[] { typeof(PointerEventData) })]
        public class DetectInfoEnter
        {
            public static void Postfix(InfoWindow __instance, PointerEventData eventData)
            {

                hoveredWindow = __instance;



            }

        }

        [HarmonyPatch(declaringType: typeof(InfoWindow), methodName: nameof(InfoWindow.OnPointerExit))]
        [HarmonyPatch(new Type[] { typeof(PointerEventData) })]
        public class DetectInfoExit
        {
            public static void Postfix(InfoWindow __instance, PointerEventData eventData)
            {

                hoveredWindow = null;

            }

        }







        /// <summary>
        /// Both overloads log at info level through the source created in Load, so they must not be
        /// called before Load runs.
        /// </summary>
        public static void pl(string s) {
            log.LogInfo(s);
        }

        public static void pl(bool b)
        {
            log.LogInfo(b.ToString());
        }


    }
}
