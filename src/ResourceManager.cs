using System;
using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// The resource check at start-up, the config tables downloaded from the cache address and kept
/// on the device, and the login art.
/// </summary>
public class ResourceManager : UnitySingleton<ResourceManager>
{
    private CacheData _cache;

    private static string CachePath
    {
        get { return Path.Combine(Application.persistentDataPath, "cache.json"); }
    }

    public CacheData cache
    {
        get
        {
            if (_cache == null && File.Exists(CachePath))
                _cache = buildCache(File.ReadAllText(CachePath));
            return _cache;
        }
        set { _cache = value; }
    }

    public bool hasCache
    {
        get { return cache != null; }
    }

    /// <summary>
    /// The game ships its resources, so the check only counts the bar up.
    /// </summary>
    public void syncResource(UILabel infoTxt, Action<int> progress)
    {
        StartCoroutine(countResource(infoTxt, progress));
    }

    private IEnumerator countResource(UILabel infoTxt, Action<int> progress)
    {
        infoTxt.text = "检查资源更新...";
        for (int i = 10; i <= 100; i += 10)
        {
            yield return null;
            progress(i);
        }
        infoTxt.text = "资源已是最新";
    }

    /// <summary>
    /// Downloads the config tables from GlobalTools.CacheUrl, keeps them, and counts to 100 once
    /// they are read.
    /// </summary>
    public void syncCache(UILabel tipTxt, Action<int> progress)
    {
        StartCoroutine(downloadCache(tipTxt, progress));
    }

    private IEnumerator downloadCache(UILabel tipTxt, Action<int> progress)
    {
        tipTxt.text = "正在下载配置...";
        progress(0);
        WWW www = new WWW(GlobalTools.CacheUrl);
        yield return www;
        if (www.error != null)
        {
            tipTxt.text = "配置下载失败" + www.error;
            yield return new WaitForSeconds(2);
            syncCache(tipTxt, progress);
            yield break;
        }
        progress(50);
        _cache = buildCache(www.text);
        File.WriteAllText(CachePath, www.text);
        tipTxt.text = "配置下载完成";
        progress(100);
    }

    private static CacheData buildCache(string text)
    {
        JsonData tables = JsonMapper.ToObject(text);
        CacheData data = new CacheData();
        foreach (string name in tables.Keys)
        {
            data.setSegment(name, tables[name].ToJson());
        }
        data.InitCache();
        return data;
    }

    public Texture getLogin(string name)
    {
        return Resources.Load<Texture>("Login/" + name);
    }

    public void showHeadIcon(UITexture icon, string mod, bool full)
    {
        icon.mainTexture = Resources.Load<Texture>((full ? "HeadFull/" : "Head/") + mod);
    }

    /// <summary>
    /// A head from the heads atlas: the sprite is named after the model.
    /// </summary>
    public void showHeadIcon(UISprite icon, string mod, bool full)
    {
        icon.spriteName = mod;
    }

    /// <summary>
    /// An item's icon from the items atlas: the sprite is named after the item.
    /// </summary>
    public void showItemIcon(UISprite icon, ItemInfo info, bool full = false)
    {
        icon.spriteName = info.sysid;
    }

    public void showGemIcon(UITexture icon, string id)
    {
        icon.mainTexture = Resources.Load<Texture>("Gem/" + id);
    }

    public void showUIbgTexture(UITexture tex, string name)
    {
        tex.mainTexture = Resources.Load<Texture>("UIbg/" + name);
    }

    public Texture getLeagueBg(string name)
    {
        return Resources.Load<Texture>("LeagueBg/" + name);
    }

    /// <summary>
    /// A skill's icon from the skills atlas: the sprite is named after the icon.
    /// </summary>
    public void showSkillIcon(UISprite icon, string id, bool full)
    {
        icon.spriteName = id;
    }
}
