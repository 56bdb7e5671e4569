using System;
using UnityEngine;

/// <summary>
/// Asks before diamonds are spent, with a "don't ask again" box; once the player ticked it for a
/// kind of purchase, the purchase goes on without asking.
/// </summary>
public class DiamondsDialog : UnitySingleton<DiamondsDialog>
{
    public static UIButton okBtn
    {
        get { return Instance.okButton; }
    }
    public UILabel titleTxt;
    public UILabel msgTxt;
    public UIButton okButton;
    public GameObject cancelBtn;
    public UIToggle checkBtn;
    private Action<bool, bool> _callback;

    void Awake()
    {
        UIEventListener.Get(okButton.gameObject).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// noAsk: the player asked not to be asked again, so the answer is yes at once.
    /// </summary>
    public static void show(string title, string msg, bool noAsk, Action<bool, bool> callback, string[] options = null)
    {
        if (noAsk)
        {
            callback(true, true);
            return;
        }
        Instance.showDialog(title, msg, callback, options);
    }

    private void showDialog(string title, string msg, Action<bool, bool> callback, string[] options)
    {
        gameObject.SetActive(true);
        _callback = callback;
        titleTxt.text = title;
        msgTxt.text = msg;
        checkBtn.value = false;
        okButton.transform.Find("txt").GetComponent<UILabel>().text = options != null ? options[0] : "确定";
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        Action<bool, bool> callback = _callback;
        _callback = null;
        if (callback != null)
            callback(go == okButton.gameObject, checkBtn.value);
    }
}
