/*
 * Shows one notice: its content, plus a title with the version and the update time converted from
 * its timestamp.
 */
using UnityEngine;

public class NoticeScrollItem : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel showTxt;

    public void Awake()
    {
    }
    public void show(NoticeList info)
    {
        gameObject.SetActive(true);
        showTxt.text = info.content;
        titleTxt.text = "[ffff00]版本" + info.version + "[-] 更新时间:" + StringUtil.ConvertIntDateTime(info.time).ToString("yyyy-MM-dd HH:mm:ss");
    }
}
