/*
 * Shows an adventure dungeon-type picker. Clicking the select button opens a two-entry grid over a
 * backdrop, and picking an entry or clicking the backdrop closes it again. Picking entry 0 sets
 * the selected sprite to "nomal" and entry 1 sets it to "emeng". Reopening the grid turns on entry
 * 0's toggle while that sprite is "nomal".
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 冒险面板副本类型
/// </summary>
public class AdventrueGroup : BaseMonoBehaviour
{
    /// <summary>
    /// 选择按钮
    /// </summary>
    public UIButton selectBtn;
    /// <summary>
    /// 当前选中的tips
    /// </summary>
    public UISprite selected;
    /// <summary>
    /// 背景 表示区域
    /// </summary>
    public GameObject black;
    /// <summary>
    /// 展开UIGrid背景
    /// </summary>
    public UIGrid grid;
    private ArrayList list; 

    
    void Awake()
    {
        UIEventListener.Get(selectBtn.gameObject).onClick = ButtonClick;
        UIEventListener.Get(black.gameObject).onClick = ButtonClick;

        list = new ArrayList();

        // Only grid children selectListBtn0 and selectListBtn1 are looked up, and list keeps them
        // in that order so hide can reach entry 0 by index.
        for (int i = 0; i < 2; i++)
        {
            GameObject go = grid.transform.FindChild("selectListBtn" + i).gameObject;
            list.Add(go);
            UIEventListener.Get(go).onClick = GroupClick;
            
        }
    }

    void GroupClick(GameObject go)
    {
        string name = go.name.Substring(13);//selectListBtn length
        if (name == "1")
        {
            selected.spriteName = "emeng";
        }
        else if(name == "0")
        {
            selected.spriteName = "nomal";
        }
        hide();
    }

    void ButtonClick(GameObject go)
    {
        if (go == black)
        {
            hide();
        }
        else if (selectBtn.gameObject == go)
        {
            hide(false);
        }
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
     
    }

    /// <summary>
    /// The flag reads inverted: hide() closes the grid and backdrop, while hide(false) opens both.
    /// </summary>
    void hide(bool show = true)
    {
        grid.gameObject.SetActive(!show);
        black.SetActive(!show);
        if (!show)
        {
            GameObject go = (GameObject)list[0];
            UIToggle tog = go.GetComponent<UIToggle>();
            if (selected.spriteName == "nomal")
            {
                tog.value = true;
            }
        }
    }


}
