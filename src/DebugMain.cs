/*
 * Drives the debug scene: the back button returns to the DownLoad stage, and the clear button
 * deletes the saved UserInfo.txt file if it exists, logging only in debug mode.
 */
using UnityEngine;

public class DebugMain : BaseMonoBehaviour
{
    public GameObject backBtn;
    public GameObject clearBtn;

    void Awake()
    {
        UIEventListener.Get(backBtn).onClick = go => BackToInit();
        UIEventListener.Get(clearBtn).onClick = go => ClearUserInfo();
    }

	void Start ()
	{

	}
	
	void Update () {

    }

    public void BackToInit()
    {
        GlobalTools.GotoStage("DownLoad");
    }

    public void ClearUserInfo()
    {
        if (ES2.Exists("UserInfo.txt"))
        {
            ES2.Delete("UserInfo.txt");
            if (GlobalTools.GameDebug)
                Debug.Log("User info deleted.");
        }
    }
}
