using UnityEngine;

public class TransformUtils
{
    /// <summary>
    /// Destroys the children of an object, at once when immediate, else at the end of the frame.
    /// </summary>
    public static void removeAllChilds(GameObject go, bool immediate = false)
    {
        for (int i = go.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            child.transform.parent = null;
            if (immediate)
                Object.DestroyImmediate(child);
            else
                Object.Destroy(child);
        }
    }
}
