using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The run's settings and language, the login message, and the channel SDK's sign-in, exit and
/// statistics.
/// </summary>
public class GameManager : UnitySingleton<GameManager>
{
    public enum Gender
    {
        reyun_m,
        reyun_f,
        reyun_o
    }

    public IniFile GameSetting;
    public IniFile Language;
    public LoginMsg loginMsg = new LoginMsg();

    public void initSDK(Action<bool> callback)
    {
        BralezaSDK.instance.init(callback);
    }

    /// <summary>
    /// Signs in through the channel SDK, then hands on its channel and user name.
    /// </summary>
    public void login(string userName, Action<string, string> callback)
    {
        BralezaSDK.instance.login(userName, (channel, user) =>
        {
            loginMsg = new LoginMsg();
            loginMsg.userName = user;
            loginMsg.channel = channel;
            callback(channel, user);
        });
    }

    public void SendLogin()
    {
        Socket.Send(CMD.Role_logins, loginMsg);
    }

    /// <summary>
    /// Signs out of the channel SDK and goes back to the login scene.
    /// </summary>
    public void logout()
    {
        BralezaSDK.instance.logout();
        SceneManager.LoadScene("Login");
    }

    public void exit()
    {
        BralezaSDK.instance.exit();
    }

    public void setExtData(string json)
    {
        BralezaSDK.instance.setExtData(json);
    }

    public void Game_Login(string uid, Gender gender, string age, string serverId, int level, string roleName)
    {
        Debuger.Log("stat login " + uid + "," + gender + "," + age + "," + serverId + "," + level + "," + roleName);
    }

    public void Game_Register(string uid, Gender gender, string age, string serverId, string channel, string roleName)
    {
        Debuger.Log("stat register " + uid + "," + gender + "," + age + "," + serverId + "," + channel + "," + roleName);
    }

    // top-up: every payment goes to the channel SDK, which tells whether it was paid; the server
    // credits a paid order itself
    public void pay(int price, string name, string ext, string productId, pay_info info)
    {
        Debuger.Log("pay " + price + "," + name + "," + ext);
        BralezaSDK.instance.pay(productId, paid => UnitySingleton<TipsManager>.Instance.show(paid ? "充值成功" : "充值未完成"));
    }
}
