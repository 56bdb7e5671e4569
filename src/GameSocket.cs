/*
 * Runs a singleton TCP client that exchanges length-prefixed JSON with the game server. SocketInit
 * connects with up to a 3 s wait, and connectCallback starts a receive loop; on the socket thread,
 * received bytes are split into frames, optionally gunzipped, parsed and queued as CallbackContext
 * entries under lock(this). Update then runs that queue on the main thread and pauses while
 * main.inBattle. Handlers live in a Hashtable keyed by "c.m", and InitHandler must run first,
 * because addCallBack ignores calls while the table is null. Send builds and signs the JSON and
 * drops repeats of the same command until its reply arrives or 10 s pass; when the connection is
 * down it keeps the message and offers a reconnect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.Sockets;
using LitJson;
using ICSharpCode.SharpZipLib.GZip;
using System.Security.Cryptography;

public class GameSocket : UnitySingleton<GameSocket>
{
    public static string IP = "";
    /// <summary>
    /// Only incoming bodies depend on this; SendMessage(string) writes plain UTF-8.
    /// </summary>
    public static bool isCompress = true;
    #region socket param
    private Socket clientSocket;
    private Hashtable handler;
    public static int PORT;
    /// <summary>
    /// Holds an incomplete frame between reads; SplitPackage puts it in front of the next chunk,
    /// and Closed clears it.
    /// </summary>
    public byte[] cacheBytes;
    private string nowIP;
    private int nowPort;
    private byte[] GameReadPacket = new byte[10240];
    /// <summary>
    /// When set and in battle, dispatch pauses; it also supplies the dialog used by showConnect.
    /// </summary>
    public static IndexMain main = null;
    #endregion
    /// <summary>
    /// The "c.m" of the last send; the same command is dropped until a reply with that name clears
    /// it or delaySend runs.
    /// </summary>
    private string lastSendStr;
    /// <summary>
    /// Raw JSON of the last message that could not be sent, resent by sendLostMsg.
    /// </summary>
    private string lostSendStr;
    #region 服务器推送消息
    /// <summary>
    /// Filled on the socket thread and drained in Update; both sides hold lock(this).
    /// </summary>
    private ArrayList callbackList = null;
    #endregion

    /// <summary>
    /// Kept so checkConnect can report a failed connection.
    /// </summary>
    private System.Action<bool> _successBack = null;

    /// <summary>
    /// Pairs a receive buffer with the socket that issued the read, so receiveCallback can spot
    /// reads from a replaced socket.
    /// </summary>
    private class StateObject
    {
        internal byte[] buffer;
        internal Socket socket;

        internal StateObject(int size)
        {
            buffer = new byte[size];
        }
    }

    public delegate void SocketCallback(JsonData msg);

    //调用回调队列上下文，包含回调函数指针，消息内容
    private class CallbackContext
    {
        public SocketCallback func;
        public JsonData data;
        /// <summary>
        /// Contexts of Change handlers, run just before func for the same message.
        /// </summary>
        public ArrayList change ;

        internal CallbackContext(SocketCallback _func, JsonData _data, ArrayList _change = null)
        {
            func = _func;
            data = _data;
            change = _change;
        }
    }

    /// <summary>
    /// The old socket is closed first. IPv6SupportMidleware may supply another host and the address
    /// family, and BeginConnect then blocks the calling thread for up to 3000 ms. On a connection
    /// within that time, successBack(true) runs right away.
    /// </summary>
    public void SocketInit(System.Action<bool> successBack = null)
    {
        IP = GlobalTools.GameIP;
        PORT = GlobalTools.GamePort;
        Closed();
        UnityEngine.Debug.Log("Before Ip:" + IP + " Port:" + PORT);
        string host;
        AddressFamily t=AddressFamily.InterNetwork;
        IPv6SupportMidleware.getIPType(IP, PORT + "",out host,out t);
        if (!String.IsNullOrEmpty(host))
        {
            IP = host;
        }
        clientSocket = new Socket(t, SocketType.Stream, ProtocolType.Tcp);
        UnityEngine.Debug.Log("Socket AddressFamily :" + t + "ServerIp:" + IP + " Port:" + PORT);
        _successBack = successBack;

        // Polls every 0.2 s; the first tick that finds canConnected false reports false once and
        // stops polling.
        Invoke("checkConnect", 0.2f);

        // IPAddress.Parse throws FormatException unless IP is a literal address by this point.
        IPAddress address = IPAddress.Parse(IP);
        IPEndPoint endpoint = new IPEndPoint(address, PORT);
        IAsyncResult result = clientSocket.BeginConnect(endpoint, new AsyncCallback(connectCallback), clientSocket);
        bool success = false;
        success = result.AsyncWaitHandle.WaitOne(3000, true);
        if (!success)
        {
            //这里设置超时的处理
            Closed();
            UnitySingleton<TipsManager>.Instance.show("连接服务器超时");
        }
        else
        {
            // A finished but refused connect does nothing here; checkConnect reports the failure.
            if (clientSocket.Connected)
            {
                if (successBack != null)
                    successBack(true);
                nowIP = IP;
                nowPort = PORT;
                
            }
           
        }
    }

    private bool canConnected = false;

    /// <summary>
    /// While canConnected stays true, it keeps re-arming itself.
    /// </summary>
    private void checkConnect()
    {
        if (!canConnected)
        {
            if (_successBack != null)
                _successBack(false);
            return;
        }
        
        Invoke("checkConnect", 0.2f);
    }

    public bool isConnected()
    {
      return  clientSocket.Connected;
    }

    /// <summary>
    /// Creates the table and queue once, then empties both, so queued but undelivered messages are
    /// dropped.
    /// </summary>
    public void InitHandler()
    {
        if (handler == null)
        {
            handler = new Hashtable();
            callbackList = new ArrayList(); 
        }
        handler.Clear();
        lock (this)
        {
            callbackList.Clear();
        }
    }

    public void Receive()
    {
        // Every read gets a fresh 8192-byte buffer.
        StateObject stateObject = new StateObject(8192);
        stateObject.socket = clientSocket;
        clientSocket.BeginReceive(stateObject.buffer, 0, stateObject.buffer.Length, SocketFlags.None, new AsyncCallback(receiveCallback), stateObject);
    }

    private void connectCallback(IAsyncResult asyncConnect)
    {
        // Taken before EndConnect, so a refused connect leaves it false for checkConnect.
        canConnected = clientSocket.Connected;
        try
        {
            ((Socket)asyncConnect.AsyncState).EndConnect(asyncConnect);
        }
        catch (Exception e)
        {
            // Refused, timed out or closed: there is nothing to read from.
            Debuger.Log("connect error." + e);
            return;
        }
        Receive();
        UnityEngine.Debug.Log("connect to Service!->" + clientSocket.Connected);
    }

    public void Update()
    {
        // Returning keeps the queue intact, so messages arrive in order after the battle.
        if (main != null && main.inBattle) return;
        // The socket thread fills this list and reads the handler lists under the same lock.
        lock (this)
        {
            checkUpdateFun(callbackList, true);
        }
    }

    /// <summary>
    /// Runs every change context, then clears the list so none runs twice.
    /// </summary>
    private void checkUpdateChangeFun(ArrayList _list)
    {
        if (_list != null && _list.Count > 0)
        {
            
            for (int i = 0; i < _list.Count; i++)
            {
                CallbackContext context = (CallbackContext)_list[i];
                context.func(context.data);
            }
            _list.Clear();
        }
        
    }

    private void checkUpdateFun(ArrayList _list,bool showLog=false)
    {

        if (_list != null && _list.Count > 0)
        {
          
            // Takes from the front to keep arrival order and removes each entry before calling it,
            // so an entry whose handler throws is not retried; a handler that starts a battle
            // stops the rest of the loop.
            while (_list.Count > 0)
            {
                if (main != null && main.inBattle)
                {
                    break;
                }
                CallbackContext context = (CallbackContext)_list[0];
                Debuger.Log("recv("+(context.change==null?"0":"1")+")->"+context.data.ToJson());
                _list.RemoveAt(0);
                if (context.change != null)
                {
                    checkUpdateChangeFun(context.change);
                }
                context.func(context.data);
            }
        }
    }

    private void receiveCallback(IAsyncResult ar)
    {
        if (!clientSocket.Connected)
            return;
        try
        {
            lock (this)
            {
                StateObject so = (StateObject)ar.AsyncState;
                // A read of a socket closed by a reconnect ends here, so it cannot close the new one.
                if (so.socket != clientSocket)
                    return;
                // A size of 0 means the peer closed the connection.
                int size = clientSocket.EndReceive(ar);
                if (size <= 0)
                {
                    clientSocket.Close();
                    return;
                }
                byte[] data = new byte[size];
                Array.Copy(so.buffer, 0, data, 0, size);
                SplitPackage(data);
                // The next read may complete at once on this thread, so it starts after this data
                // is split, keeping the bytes in order.
                Receive();
            }
        }
        catch (Exception e)
        {
            Debuger.Log("解析数据出错 error." + e);
            Closed();
        }
    }

    /// <summary>
    /// A frame is a 4-byte big-endian body length followed by the body; complete frames are queued,
    /// and a trailing partial frame goes to cacheBytes.
    /// </summary>
    private void SplitPackage(byte[] bytes, int index = 0)
    {
        while (true)
        {
            if (index == bytes.Length)
                break;
            // Joins the leftover bytes from the previous read with the new chunk.
            if (cacheBytes != null)
            {
                byte[] temp = new byte[bytes.Length + cacheBytes.Length];
                Array.Copy(cacheBytes, 0, temp, 0, cacheBytes.Length);
                Array.Copy(bytes, 0, temp, cacheBytes.Length, bytes.Length);
                bytes = temp;
                cacheBytes = null;
            }
            // Fewer than 4 bytes cannot hold the length, so everything is kept for later.
            if (bytes.Length < 4)
            {
                cacheBytes = bytes;
                break;
            }

            //读4位转长度 读取内容
            int total = index + 4;
            byte[] len = new byte[4];
            Array.Copy(bytes, index, len, 0, 4);
            int readLen = BitConverter.ToInt32(len, 0);
            // Header bytes 00 00 00 05 read little-endian as 0x05000000, and the swap gives 5.
            int bodyLen = System.Net.IPAddress.HostToNetworkOrder(readLen);
            int count = bytes.Length - 4; //body的长度
            // An incomplete frame is cached whole, header included, and parsed again when more
            // bytes arrive.
            if (bodyLen <= count) //包括整个消息体
            {
                byte[] body = new byte[bodyLen];
                Array.Copy(bytes, total, body, 0, bodyLen);
                body = isCompress ? decompression(body) : body;
                string jsondatastr = Encoding.UTF8.GetString(body);
        
                JsonData jd = JsonMapper.ToObject(jsondatastr);
                // Matches the command string given to Send, which splits it at the dot.
                string name = jd["c"] + "." + jd["m"];
                if (name == lastSendStr)
                {
                    lastSendStr = "";
                }
                
                IDictionary temp = jd;
                bool isError =temp.Contains("error");
                bool isChange = temp.Contains("change");
                ArrayList changeList= null;
                // Each Change handler gets a context for this message; the list rides on only one
                // queued entry, so it runs once.
                if (isChange && handler["Change"] != null)
                {
                    changeList = new ArrayList();
                    ArrayList changeHandlers = (ArrayList)handler["Change"];
                    foreach (SocketCallback item in changeHandlers)
                    {
                        changeList.Add(new CallbackContext(item, jd));
                    }
                }

                // Error replies go to OnErrorHandler alone, without the change list.
                if (!isError)
                {
                    if (handler[name] != null)
                    {
                        // first counts the handlers for this message, and only the first (++first
                        // == 1) carries changeList.
                        first = 0;
                        ArrayList al = (ArrayList)handler[name];
                        if (al == null || al.Count == 0)
                        {
                            // A key with an empty list still logs the message through OnChange and
                            // keeps its change list.
                            callbackList.Add(new CallbackContext(OnChange, jd, changeList));
                        }
                        else
                        {
                            foreach (SocketCallback item in al)
                            {
                                ArrayList change = (++first == 1) ? changeList : null;
                                callbackList.Add(new CallbackContext(item, jd,change));
                            }
                        }
                    }
                    else
                    {
                        callbackList.Add(new CallbackContext(OnChange, jd,changeList));
                        Debuger.Log("Get CMD " + name + " not handler");
                        Debuger.Log("recMsg:" + jd.ToJson());
                    }
                }
                else
                {
                    callbackList.Add(new CallbackContext(OnErrorHandler, jd));
                }

                // Bytes after this frame are handled by a call on a copy; with 20 bytes and a
                // 10-byte body, 6 bytes go on.
                int remain = count - bodyLen;
                if (remain <= 0)
                    break;
                byte[] next = new byte[remain];
                Array.Copy(bytes, total + bodyLen, next, 0, remain);


                SplitPackage(next);
                break;
            }
            else
            {
                cacheBytes = bytes;
                break;
            }
        }
    }

    private static void OnChange(JsonData msg)
    {
        Debuger.Log("OnChange->" + msg.ToJson());
    }

    /// <summary>
    /// Errors containing "Resource.Item.Failed." are split at dots and the fourth part is the item
    /// key, e.g. "Resource.Item.Failed.1001" gives "1001"; a shortage tip appears only if CacheData
    /// has that item. Other errors are looked up in Language and shown in red.
    /// </summary>
    private static void OnErrorHandler(JsonData msg)
    {
        Debuger.Log("error->" + msg.ToJson());
        string errmsg =(string)msg["error"];
        if (errmsg.IndexOf("Resource.Item.Failed.", StringComparison.Ordinal) != -1)
        {
            Hashtable itemInfo = CacheData.Instance.ItemList;
            string[] parts = StringUtil.Split(errmsg, ".");
            item_info curr_item = (item_info)itemInfo[parts[3]];
            if (curr_item != null)
            {
                UnitySingleton<TipsManager>.Instance.show("" + ItemConstants.getColorNameByQuality(curr_item) + " 数量不足");
            }
        }
        else
        {
            UnitySingleton<TipsManager>.Instance.show("[FF3333]"+UnitySingleton<GameManager>.Instance.Language.GetString((string)msg["error"])+"[-]");
        }
    }

    //发送字符串消息,JsonString\string
    public void Send(string c, object obj = null,System.Action errorBack=null)
    {
       
        // c must contain a dot, or cmdArr[1] throws. A JsonData obj is used as is, and anything
        // else is serialized and parsed back. The signature covers the JSON before "s" is added,
        // and a duplicate returns quietly without calling errorBack.
        JsonData data = new JsonData();
        string[] cmdArr = c.Split('.');
        data["c"] = cmdArr[0];
        data["m"] = cmdArr[1];
        if (obj != null)
        {
            string jsonstr = JsonMapper.ToJson(obj);
            JsonData jdata = obj as JsonData ?? JsonMapper.ToObject(jsonstr);
            data["data"] = jdata;
        }
        data["s"] = TakenTools.getSign(data.ToJson());
        string jd = data.ToJson();
        if (lastSendStr == c)
        {
            return;
        }
        CancelInvoke("delaySend");
        Invoke("delaySend", 10f);
        lastSendStr = c;
        SendMessage(jd, errorBack);
    }

    private void delaySend()
    {
        lastSendStr = "";
    }

    /// <summary>
    /// Used with no connection, it calls errorBack, keeps the message in lostSendStr and starts the
    /// reconnect flow.
    /// </summary>
    private void SendMessage(string str,System.Action errorBack=null)
    {
        if (clientSocket == null || !clientSocket.Connected)
        {
            if (errorBack != null)
                errorBack();
            lostSendStr = str;
            showConnect();
            return;
        }
        try
        {
            // Mirrors SplitPackage: a 12-byte body goes out with header 00 00 00 0C.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            int len = bytes.Length;
            int netLen = System.Net.IPAddress.HostToNetworkOrder(len);
            byte[] lenBytes = BitConverter.GetBytes(netLen);
            byte[] send = new byte[lenBytes.Length + bytes.Length];
            Array.Copy(lenBytes, 0, send, 0, lenBytes.Length);
            Array.Copy(bytes, 0, send, lenBytes.Length, bytes.Length);
            clientSocket.BeginSend(send, 0, send.Length, SocketFlags.None, new AsyncCallback(sendCallback), clientSocket);
            Debuger.Log("send -->" + str + " size:" + bytes.Length);
        }
        catch
        {
            Debuger.Log("send message error");
            if (errorBack != null)
                errorBack();
            lostSendStr = str;
        }
    }

    public void sendLostMsg()
    {
        // Messages containing "update" are not resent.
        if (!String.IsNullOrEmpty(lostSendStr) && lostSendStr.IndexOf("update",StringComparison.Ordinal)==-1)
        {
            SendMessage(lostSendStr);
        }
    }

    /// <summary>
    /// Gzips the UTF-8 bytes of msg; closing the gzip stream writes its trailer before ToArray.
    /// </summary>
    public static byte[] compress(string msg)
    {
        MemoryStream stream = new MemoryStream();
        GZipOutputStream outputstream = new GZipOutputStream(stream);
        byte[] data = Encoding.UTF8.GetBytes(msg);
        outputstream.Write(data, 0, data.Length);
        outputstream.Close();
        return stream.ToArray();
    }

    /// <summary>
    /// Reads in 4096-byte chunks until Read returns 0.
    /// </summary>
    public static byte[] decompression(byte[] msg)
    {
        GZipInputStream inputstream = new GZipInputStream(new MemoryStream(msg));
        MemoryStream stream = new MemoryStream();
        int count;
        byte[] data = new byte[4096];
        while ((count = inputstream.Read(data, 0, data.Length))!=0)
        {
            stream.Write(data, 0, count);
        }
        return stream.ToArray();
    }

    /// <summary>
    /// The header here is a 2-byte length in host byte order, unlike the 4-byte big-endian string
    /// frame; a send still pending after 5000 ms closes the socket.
    /// </summary>
    public void SendMessage(object obj)
    {

        if (!clientSocket.Connected)
        {            
            UnitySingleton<TipsManager>.Instance.show("[ff0000]连接已断开！[-]");
            return;
        }
        try
        {
            short len = (short)Marshal.SizeOf(obj);
            byte[] lenb = System.BitConverter.GetBytes(len);
            byte[] dataSend = StructToBytes(obj);
            byte[] sendData = new byte[lenb.Length + dataSend.Length];

            System.Array.Copy(lenb, 0, sendData, 0, lenb.Length);
            System.Array.Copy(dataSend, 0, sendData, lenb.Length, dataSend.Length);

            var total = Marshal.SizeOf(len) + Marshal.SizeOf(obj);
            var r = clientSocket.BeginSend(sendData, 0, total, SocketFlags.None, new AsyncCallback(sendCallback), clientSocket);
            if (r == null || !r.AsyncWaitHandle.WaitOne(5000, true))
            {
                clientSocket.Close();
                Debuger.Log("Time Out !");
            }
        }
        catch (Exception e)
        {
            Debuger.Log("send message error: " + e);
        }
    }

    /// <summary>
    /// The unmanaged buffer is freed in finally even if marshalling throws.
    /// </summary>
    public byte[] StructToBytes(object structObj)
    {
        //得到结构体的大小
        int size = Marshal.SizeOf(structObj);
        //分配结构体大小的内存空间
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        try
        {
            //将结构体拷到分配好的内存空间
            Marshal.StructureToPtr(structObj, structPtr, false);
            //创建byte数组
            byte[] bytes = new byte[size];
            //从内存空间拷到byte数组
            Marshal.Copy(structPtr, bytes, 0, size);
            //返回byte数组
            return bytes;
        }
        finally
        {
            //释放内存空间
            Marshal.FreeHGlobal(structPtr);
        }
    }

    /// <summary>
    /// bytes must hold at least Marshal.SizeOf(structType) bytes, or Marshal.Copy throws.
    /// </summary>
    public object BytesToStruct(byte[] bytes, Type structType)
    {
        //得到结构体的大小
        int size = Marshal.SizeOf(structType);
        //分配结构体大小的内存空间
        IntPtr structPtr = Marshal.AllocHGlobal(size);
        try
        {
            //将byte数组拷到分配好的内存空间
            Marshal.Copy(bytes, 0, structPtr, size);
            //将内存空间转换为目标结构体
            return Marshal.PtrToStructure(structPtr, structType);
        }
        finally
        {
            //释放内存空间
            Marshal.FreeHGlobal(structPtr);
        }
    }

    //回调委托
    #region Call Back

    private void sendCallback(IAsyncResult asyncSend)
    {
        
        // Logs only; EndSend is never called.
        Debuger.Log("Sent bytes to server.");
    }

    /// <summary>
    /// Shutdown is called only on a connected socket; clearing cacheBytes keeps a partial frame
    /// from the old connection out of the new stream.
    /// </summary>
    public void Closed()
    {
        if (clientSocket != null)
        {
            if (clientSocket.Connected)
                clientSocket.Shutdown(SocketShutdown.Both);
            clientSocket.Close();
        }
        cacheBytes = null;
        UnityEngine.Debug.Log("close!!!");
    }

    /// <summary>
    /// Unlike isConnected, returns false instead of throwing when no socket exists.
    /// </summary>
    public bool Connected
    {
        get
        {
            return clientSocket != null && clientSocket.Connected;
        }
    }

    /// <summary>
    /// Nothing happens before InitHandler; the same callback can be added twice and will then run
    /// twice.
    /// </summary>
    public void addCallBack(string c, SocketCallback callback)
    {
        if (handler == null)
        {
            return;
        }
        ArrayList al = (ArrayList)handler[c];
        if (al == null)
        {
            al = new ArrayList();
            handler[c] = al;
        }
        lock (this)
        {
            al.Add(callback);
        }
        
    }

    /// <summary>
    /// Removes one registration; throws NullReferenceException if InitHandler has not run.
    /// </summary>
    public void removeCallBack(string c, SocketCallback callback)
    {
        
        ArrayList al = (ArrayList)handler[c];
        if (al == null)
        {
            return;
        }
        lock (this)
        {
            al.Remove(callback);
        }
    }

    #endregion

    /// <summary>
    /// During a move to Login it reconnects at once; otherwise it asks the player with two options.
    /// </summary>
    public void showConnect()
    {
        if (clientSocket == null || !clientSocket.Connected)
        {
            if (GlobalTools.NextStage != "Login")
            {
                var options = new[]
                {
                    "抢救一下",
                    "退出游戏"
                };
                main.Dialog.show("掉线了", "我觉得我还可以再抢救一下。", DialogBack,0, options);
            }
            else
            {
                SocketInit();
            }
        }
        
    }

    /// <summary>
    /// Yes reconnects, and its callback logs in again with Manager.loginMsg and then resends
    /// lostSendStr.
    /// </summary>
    private void DialogBack(bool yes)
    {
        if (yes)
        {
            SocketInit((bool boo) =>
            {
                Send(CMD.Role_loginr, Data.Manager.loginMsg);
                sendLostMsg();
            });
        }
        else
        {
            Manager.exit();
        }
    }

    /// <summary>
    /// The DES provider's default mode is CBC, the same mode DESDecrypt sets explicitly.
    /// </summary>
    public static byte[] DESEncrypt(byte[] data, byte[] desrgbKey, byte[] desrgbIV)
    {
        DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, descsp.CreateEncryptor(desrgbKey, desrgbIV), CryptoStreamMode.Write);
        cStream.Write(data, 0, data.Length);
        cStream.FlushFinalBlock();
        return mStream.ToArray();
    }

    public static byte[] DESDecrypt(byte[] data, byte[] desrgbKey, byte[] desrgbIV)
    {
        DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        descsp.Mode = CipherMode.CBC;
        CryptoStream cStream = new CryptoStream(mStream, descsp.CreateDecryptor(desrgbKey, desrgbIV), CryptoStreamMode.Write);
        cStream.Write(data, 0, data.Length);
        cStream.FlushFinalBlock();
        return mStream.ToArray();
    }

    /// <summary>
    /// Uses the built-in key and IV and logs the elapsed milliseconds.
    /// </summary>
    public static byte[] Decrypt(byte[] data)
    {
        System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
        watch.Start();

        byte[] desrgbKey = Encoding.UTF8.GetBytes("KEY_8CHR");
        byte[] desrgbIV = Encoding.UTF8.GetBytes("IV_8CHRS");
        byte[] outStr = DESDecrypt(data, desrgbKey, desrgbIV);

        watch.Stop();
        Debuger.Log("Decrypt->" + watch.ElapsedMilliseconds);
        return outStr;
    }

    /// <summary>
    /// Reset for each message in SplitPackage to choose which queued entry carries the change list.
    /// </summary>
    private int first = 0;
}
