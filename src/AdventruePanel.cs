using UnityEngine;

/// <summary>
/// The adventure screen, as far as the settings reach it: its scrolling screen messages.
/// </summary>
public class AdventruePanel : BaseMonoBehaviour
{
    public GameObject screenMsg;

    public void closeScreen()
    {
        screenMsg.SetActive(false);
    }

    public void openScreen()
    {
        screenMsg.SetActive(true);
    }
}
