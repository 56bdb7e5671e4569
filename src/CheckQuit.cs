/*
 * Checks input every frame: Escape or Home calls Manager.exit and, when GlobalTools.isBanshu is
 * set, also opens a quit confirmation whose yes quits the application. Every left click triggers
 * main's tap light once main exists.
 */
using UnityEngine;

public class CheckQuit : UnitySingleton<CheckQuit>
{
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Manager.exit();
            if (GlobalTools.isBanshu)
            {
                Dialog.show("退出游戏", "您确定要退出游戏吗?!", DialogBack);
            }
        }
        if (Input.GetMouseButtonDown(0) && BaseMonoBehaviour.main!=null)
        {
            BaseMonoBehaviour.main.showTapLight();
        }
    }

    private void DialogBack(bool yes)
    {
        if (yes)
        {
            Application.Quit();
        }
        else
        {

        }
    }

    public void init()
    {
        

    }
}
