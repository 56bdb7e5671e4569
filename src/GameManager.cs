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

    /// <summary>
    /// Pays for a pay_info item through the channel SDK: the price in fen, the item's name and the
    /// order's extra "id|channel|server_id". The server pushes what was bought once it is paid.
    /// </summary>
    public void pay(int price, string name, string extra, string productId, pay_info info)
    {
        Debuger.Log("pay " + price + "," + name + "," + extra);
        BralezaSDK.instance.pay(productId, paid =>
        {
            if (!paid)
                Tip.show("支付未完成");
        });
    }
}
