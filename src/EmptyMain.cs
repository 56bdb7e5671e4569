/*
 * Starts the SDK through Manager.initSDK; on success it loads the DownLoad scene, and on failure
 * it updates the label and retries after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EmptyMain : BaseMonoBehaviour
{
    public UILabel showTxt;
	void Start () {
	    initSDK();
	}
    private void initBack(bool result)
    {
        if (result)
        {
            showTxt.text = "";
            SceneManager.LoadScene("DownLoad");
        }
        else
        {
            showTxt.text = "初始渠道...";
            Invoke("initSDK",1);
        }
    }
    private void initSDK()
    {
        Manager.initSDK(initBack);
        showTxt.text = "初始化渠道...";
    }

}
