/*
 * Defines the login message and signing helpers, plus the data shapes read from server JSON.
 * LoginMsg.token returns an explicit access token if one was set; otherwise it derives an MD5 from
 * the user name and the local date. TakenTools.getSign produces the four-character signatures
 * appended to the web tool URLs. ServerInfo's static helpers turn open and status codes into
 * sprite names and NGUI-coloured labels.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class LoginMsg
{
    private string accessToken;

    public string token
    {
        get
        {
            if (!String.IsNullOrEmpty(accessToken))
            {
                return accessToken;
            }

            // Only the month is zero-padded: month 3 becomes "03", while day 7 stays "7".
            string month = DateTime.Now.Month >= 10 ? DateTime.Now.Month.ToString() : "0" + DateTime.Now.Month;
            string value = userName + DateTime.Now.Year + month + DateTime.Now.Day + "SIGN_SALT_PLACEHOLDER";
            // The derived token changes whenever the local date changes and is computed anew on
            // every read.
            value = GetMD5(value);
            return value;
        }
        set
        {
            accessToken = value;
        }
    }

    /// <summary>
    /// Reflects ClientTime, which showVersion takes from the second part of Application.version.
    /// </summary>
    public long client
    {
        get
        {
            return GlobalTools.ClientTime;
        }
    }

    public string package
    {
        get
        {
            return Application.bundleIdentifier;
        }
    }

    /// <summary>
    /// Encodes the text as UTF-8 and hashes it with MD5. Each byte is written as uppercase hex
    /// padded to two characters and then lowercased, giving 32 lowercase hex characters; a byte
    /// 0x0A becomes "0a".
    /// </summary>
    public static string GetMD5(string str)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] bytes = Encoding.UTF8.GetBytes(str);
        bytes = md5.ComputeHash(bytes);
        md5.Clear();
        string ret = bytes.Aggregate(string.Empty, (current, t) => current + t.ToString("X").PadLeft(2, '0'));
        return ret.ToLower();
    }

    public string userName = string.Empty;
    public string channel = string.Empty;
    //说明哪个渠道的账号登陆
    public string channelEx = string.Empty;
    public string channelUid = string.Empty;
    public string productId = string.Empty;
}

public class TakenTools
{
    /// <summary>
    /// The input is lowercased before the salt is appended, so signatures ignore letter case. Only
    /// the first four hex characters of the hash are returned.
    /// </summary>
    public static string getSign(string value)
    {
        value = value.ToLower();
        value = value + "SIGN_SALT_PLACEHOLDER";
        value = LoginMsg.GetMD5(value);
        return value.Substring(0, 4);
    }
}

public class RegisterMsg
{
    public string userName = string.Empty;
    public string roleName = string.Empty;
    public int mode = 1;
}

public class ServerInfo
{
    public ServerInfo() { }

    public string id { get; set; }

    public string pf { get; set; }

    public string open { get; set; }

    public string status { get; set; }

    public string pay_status { get; set; }

    public string title { get; set; }

    public string @short { get; set; }

    public string server { get; set; }
    public string pay { get; set; }
    public string tips { get; set; }

    /// <summary>
    /// checkServerList compares this value to choose the most recent of the player's own servers.
    /// </summary>
    public int time { get; set; } //开服时间戳
                                  //对应服务器的修改时间
    public string date { get; set; }

    /// <summary>
    /// open "1" gives no icon. open "2" maps status "2" to newmark and "3" to hotmark, with no icon
    /// for other statuses. open "3" gives maintainmark, and any other open value gives an empty
    /// string.
    /// </summary>
    public static string getStatusIconStr(string status, string open)
    {
        string str = string.Empty;
        if (open == "1")
        {
            str = string.Empty;
        }
        else if (open == "2")
        {
            switch (status)
            {
                case "1":
                    str = string.Empty;
                    break;
                case "2":
                    str = "newmark";
                    break;
                case "3":
                    str = "hotmark";
                    break;
            }
        }
        else if (open == "3")
        {
            str = "maintainmark";
        }
        return str;
    }

    /// <summary>
    /// Builds NGUI coloured text. open "1" gives grey pending text. open "2" gives new-server text
    /// when date equals today's yyyy-MM-dd, and otherwise text chosen by status. open "3" and
    /// unknown codes give an empty string, and open "4" returns a heart marker directly.
    /// </summary>
    public static string getStatusStr(string status, string open, string date)
    {
        string str = string.Empty;
        if (open == "1")
        {
            str = "[cccccc](待开放)[-]";
        }
        else if (open == "2")
        {
            string nowDate = DateTime.Now.ToString("yyyy-MM-dd");

            if (date == nowDate)
            {
                str = "[00ff00](新服)[-]";
            }
            else
            {
                switch (status)
                {
                    case "1":
                        str = "[00ff00](正常)[-]";
                        break;
                    case "2":
                        str = "[00ff00](新开)[-]";
                        break;
                    case "3":
                        str = "[ff0000](火爆)[-]";
                        break;
                }
            }
        }
        else if (open == "3")
        {
            str = string.Empty;
        }
        else if (open == "4")
        {
            return "[FFFF00] ❤[-]";
        }
        return str;
    }

}

public class NoticeList
{
    public NoticeList() { }

    public string title { get; set; }

    public string tag { get; set; }

    public string content { get; set; }

    public string version { get; set; }

    public int time { get; set; }//对应服务器的修改时间                           
}

/// <summary>
/// NoticePanel.show reads list.Count, so list must be set before the panel is shown.
/// </summary>
public class NoticeInfo
{
    public NoticeInfo() { }

    public List<NoticeList> list { get; set; }

}

[Serializable]
public class ServerState
{
    /// <summary>
    /// checkServerState treats ok == 1 as ready, val &lt; 0 as invalid and val == 0 as free to
    /// proceed; a positive val is a queue position.
    /// </summary>
    public int ok;
    public int val;
}
