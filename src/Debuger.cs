/*
 * When EnableLog is set, writes the message to the Unity log and also sends its text through
 * RemoteLog.
 */
using UnityEngine;

public class Debuger
{
    public static bool EnableLog = true;

    public static void Log(object message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
            RemoteLog.Instance.Send(message.ToString());
        }
    }
}
