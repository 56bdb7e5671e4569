using System;
using UnityEngine;
using DG.Tweening;

public class ToolKit
{
    /// <summary>
    /// Puts a copy of a prefab under the parent, named name, and gives its script.
    /// </summary>
    public static T loadPrefab<T>(string path, Transform parent, string name) where T : Component
    {
        GameObject go = NGUITools.AddChild(parent.gameObject, (GameObject)Resources.Load(path));
        go.name = name;
        return go.GetComponent<T>();
    }

    /// <summary>
    /// Calls fn after the delay, on the game's clock.
    /// </summary>
    public static void delayCall(float delay, Action fn)
    {
        DOVirtual.DelayedCall(delay, () => fn());
    }
}
