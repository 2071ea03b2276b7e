// Stand-in for the game's classes that the plugin patches. The patched methods are kept from being
// inlined, else Harmony's postfix would never run.
using System;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

public class InterfaceController
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { }
}

public class InfoWindow : UnityEngine.Object
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPointerEnter(PointerEventData eventData) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPointerExit(PointerEventData eventData) { }

    public void CloseWindow(bool forced)
    {
        Console.WriteLine($"{name} closed");
        Destroy(this);
    }
}
