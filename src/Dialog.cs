using System;
using UnityEngine;

/// <summary>
/// A question with a yes and, unless type is 1, a no button; the answer goes to the callback.
/// </summary>
public class Dialog : UnitySingleton<Dialog>
{
    public UILabel titleTxt;
    public UILabel msgTxt;
    public GameObject okBtn;
    public GameObject cancelBtn;
    private Action<bool> _callback;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        gameObject.SetActive(false);
    }

    public void show(string title, string msg, Action<bool> callback = null, int type = 0, string[] options = null)
    {
        gameObject.SetActive(true);
        _callback = callback;
        titleTxt.text = title;
        msgTxt.text = msg;
        cancelBtn.SetActive(type != 1);
        okBtn.transform.Find("txt").GetComponent<UILabel>().text = options != null ? options[0] : "确定";
        cancelBtn.transform.Find("txt").GetComponent<UILabel>().text = options != null && options.Length > 1 ? options[1] : "取消";
    }

    /// <summary>
    /// The same, for a callback that answers a value (not used).
    /// </summary>
    public void show<T>(string title, string msg, Func<bool, T> callback, int type = 0, string[] options = null)
    {
        show(title, msg, (Action<bool>)(yes => callback(yes)), type, options);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        Action<bool> callback = _callback;
        _callback = null;
        if (callback != null)
            callback(go == okBtn);
    }
}
