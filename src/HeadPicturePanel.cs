/*
 * When enabled, lists a head for every hero in Cache.HeroList in uid order, each named head plus
 * its model. It also binds showNow to the role's mod field, so the current-head label follows that
 * field. Clicking a head sends Role_head with the model read back from the object's name; the
 * reply handler only shows a tip.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// Picks the role's head picture among the heroes' heads; the reply's change sets Data.role.mod.
/// </summary>
public class HeadPicturePanel : BaseMonoBehaviour
{
    public UILabel nowTxt;
    public UIGrid grid;
    public GameObject headItem;
    public GameObject closeBtn;

    void Awake()
    {
        headItem.SetActive(false);
        UIEventListener.Get(closeBtn).onClick = onClose;
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.Role_head, onHead);
        Data.role.bind("mod", showNow, true);
        TransformUtils.removeAllChilds(grid.gameObject, false);
        foreach (hero_info info in Cache.HeroList.Values.Cast<hero_info>().OrderBy(hero => hero.uid))
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, headItem);
            item.name = "head" + info.model;
            item.SetActive(true);
            Res.showHeadIcon(item.GetComponent<UITexture>(), info.model, false);
            item.transform.Find("nameTxt").GetComponent<UILabel>().text = info.name;
            // Substring(4) strips the four letters of head; for example, head1001 sends 1001.
            IndexPanel.RegistUIButton(item, go => sendHead(go.name.Substring(4)));
        }
        grid.Reposition();
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Role_head, onHead);
        Data.role.unbind("mod", showNow);
    }

    void showNow(object mod)
    {
        hero_info hero = Cache.HeroList.Values.Cast<hero_info>().FirstOrDefault(info => info.model == Data.role.mod);
        // When no hero has the current model, the label shows the raw mod instead.
        nowTxt.text = "当前头像：" + (hero != null ? hero.name : Data.role.mod);
    }

    void sendHead(string mod)
    {
        JsonData data = new JsonData();
        data["mod"] = mod;
        Socket.Send(CMD.Role_head, data);
    }

    void onHead(JsonData msg)
    {
        Tip.show("设置成功！", 20);
    }

    void onClose(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
}
