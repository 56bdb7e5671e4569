// Stands in for the channel SDKs (Braleza): signs in as the typed user and answers every payment as unpaid.
using System;
using UnityEngine;

public class BralezaSDK
{
    public static BralezaSDK instance = new BralezaSDK();
    public static bool isLogin;
    // Only a test may set this, to have payments answered as paid.
    public static bool payAnswer;
    string extData;

    public void init(Action<bool> callback) => EngineHost.Later(() => callback?.Invoke(true));

    public void login(string user, Action<string, string> callback) => EngineHost.Later(() =>
    {
        isLogin = true;
        callback?.Invoke(getChannel(), user);
    });

    public string getChannel() => "braleza";
    public void logout() => isLogin = false;
    public void exit() => Application.Quit();

    public void setExtData(string json)
    {
        extData = json;
        Debug.Log("BralezaSDK ext data: " + extData);
    }

    public void pay(string productId, Action<bool> callback) => EngineHost.Later(() => callback?.Invoke(payAnswer));
}
