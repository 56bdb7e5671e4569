using UnityEngine;

/// <summary>
/// Short messages over the screen; each one goes after two seconds.
/// </summary>
public class TipsManager : UnitySingleton<TipsManager>
{
    public void show(string msg)
    {
        show(msg, 24);
    }

    public void show(string msg, int fontSize)
    {
        GameObject tip = NGUITools.AddChild(gameObject);
        tip.name = "tip";
        UILabel label = tip.AddComponent<UILabel>();
        label.fontSize = fontSize;
        label.text = msg;
        Destroy(tip, 2f);
    }

    public void removeAllTips()
    {
        TransformUtils.removeAllChilds(gameObject, false);
    }
}
