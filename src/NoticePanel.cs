/*
 * Lists notices with one toggle button per entry. The first entry is preselected and shown in
 * noticeItem. Each button is named "btn" plus its index, so onBtnClick can recover the entry from
 * the name. The panel destroys itself when closed or when the list is empty.
 */
using UnityEngine;
using LitJson;
using System;

public class NoticePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIGrid btnGrid;
    public GameObject btnItem;
    public NoticeScrollItem noticeItem;
    public NoticeScrollView list;


    NoticeInfo _noticeInfo;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;

        btnItem.SetActive(false);
    }

    public void Start()
    {

    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (closeBtn == go)
        {
            Destroy(gameObject);
        }

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void show(NoticeInfo noticeInfo)
    {
        // An empty list destroys the panel at once instead of showing a blank window.
        if (noticeInfo.list.Count == 0)
        {
            Destroy(gameObject);
            return;
        }
        gameObject.SetActive(true);

        _noticeInfo = noticeInfo;

        for (int i = 0; i < noticeInfo.list.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(btnGrid.gameObject, btnItem);
            obj.SetActive(true);
            UILabel label = obj.transform.FindChild("Animation/txt").GetComponent<UILabel>();
            label.text = noticeInfo.list[i].title;

            UISprite sprite = obj.transform.FindChild("descSp").GetComponent<UISprite>();
            sprite.spriteName = getSpStr(noticeInfo.list[i].tag);
            if (i == 0)
            {
                UIToggle toggle = obj.GetComponent<UIToggle>();
                toggle.value = true;

                noticeItem.show(noticeInfo.list[i]);
            }
            // The name carries the index: onBtnClick strips the three-letter prefix, so "btn12"
            // gives entry 12.
            obj.name = "btn" + i;
            UIEventListener.Get(obj).onClick = onBtnClick;
        }

        // Reposition lays out the buttons after all have been added.
        btnGrid.Reposition();
    }

    /// <summary>
    /// Maps tag "1" and "2" to their sprites and any other tag, including null, to tongzhi.
    /// </summary>
    string getSpStr(string type)
    {
        if (type == "1")
        {
            return "gengxin";
        }
        else if (type == "2")
        {
            return "huod";
        }
        return "tongzhi";
        //3展示:tongzhi 2活动:huod 1更新:gengxin
    }
    void onBtnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        int index = Convert.ToInt32(go.name.Substring(3));
        
        noticeItem.show(_noticeInfo.list[index]);
    } 

}
