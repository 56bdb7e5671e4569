using LitJson;
using UnityEngine;

/// <summary>
/// Role creation: the player names the new role and creates it; the server then answers the
/// login with the new role.
/// </summary>
public class CreatePanel : BaseMonoBehaviour
{
    public UIInput nameInput;
    public GameObject okBtn;
    private string _userName;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.Role_create, createBack);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Role_create, createBack);
    }

    public void show(string userName)
    {
        gameObject.SetActive(true);
        _userName = userName;
        nameInput.value = string.Empty;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (string.IsNullOrEmpty(nameInput.value))
        {
            Tip.show("[ff0000]请输入角色名[-]", 20);
            return;
        }
        RegisterMsg msg = new RegisterMsg();
        msg.userName = _userName;
        msg.roleName = nameInput.value;
        Socket.Send(CMD.Role_create, msg);
    }

    void createBack(JsonData msg)
    {
        Destroy(gameObject);
    }
}
