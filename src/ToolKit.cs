using UnityEngine;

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
}
