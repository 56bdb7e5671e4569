using UnityEngine;

/// <summary>
/// One of the land's three notices of an order that used cards on us; a tap opens the answer.
/// </summary>
public class LandWarNoticeItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel msgTxt;

    public LandWarPanel panel;
    private LandWarData.CardLog info;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        panel.showReplayPanel(info);
    }

    public void show(LandWarData.CardLog value)
    {
        info = value;
        gameObject.SetActive(value != null);
        if (value == null)
            return;
        nameTxt.text = value.name;
        msgTxt.text = value.type == 1 ? "[00ff00]正面卡x" + value.num + "[-]" : "[ff0000]负面卡x" + value.num + "[-]";
    }
}
