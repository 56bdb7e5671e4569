using System;
using UnityEngine;

/// <summary>
/// Base of the game's scripts: reaches the main scene, the data, the config tables, the socket and
/// the managers that live for the whole run.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
    public static IndexMain main
    {
        get { return GameSocket.main; }
    }

    public DataManager Data
    {
        get { return UnitySingleton<DataManager>.Instance; }
    }

    public CacheData Cache
    {
        get { return Res.cache; }
        set { Res.cache = value; }
    }

    public GameSocket Socket
    {
        get { return UnitySingleton<GameSocket>.Instance; }
    }

    public ResourceManager Res
    {
        get { return UnitySingleton<ResourceManager>.Instance; }
    }

    public TipsManager Tip
    {
        get { return UnitySingleton<TipsManager>.Instance; }
    }

    public GameManager Manager
    {
        get { return UnitySingleton<GameManager>.Instance; }
    }

    public Dialog Dialog
    {
        get { return UnitySingleton<Dialog>.Instance; }
    }

    public void ConnectSocket(Action<bool> callback)
    {
        Socket.SocketInit(callback);
    }
}
