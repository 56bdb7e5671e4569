using LitJson;
using UnityEngine;

/// <summary>
/// Picks the role's head picture among the heroes the player owns.
/// </summary>
public class HeadPicturePanel : BaseMonoBehaviour
{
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
        TransformUtils.removeAllChilds(grid.gameObject, false);
        if (Data.hero.heroList == null)
            return;
        foreach (HeroInfo info in Data.hero.heroList)
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, headItem);
            item.name = "head" + info.mod;
            item.SetActive(true);
            Res.showHeadIcon(item.GetComponent<UITexture>(), info.mod, false);
            IndexPanel.RegistUIButton(item, go => sendHead(go.name.Substring(4)));
        }
        grid.Reposition();
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Role_head, onHead);
    }

    void sendHead(string mod)
    {
        JsonData data = new JsonData();
        data["mod"] = mod;
        Socket.Send(CMD.Role_head, data);
    }

    void onHead(JsonData msg)
    {
        Data.role.update("mod", msg["data"]["mod"]);
        gameObject.SetActive(false);
        Tip.show("设置成功！", 20);
    }

    void onClose(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
}
