/*
 * Tutorial menu screen: Open makes it visible, interactive and full size, while TapToStart hides
 * it, shows the HUD, starts the game and records in stored data that the tutorial is finished.
 */
using LorvaTor;
using UnityEngine;

public class Screen_Tutorial : MenuScreenBase
{
    protected override void Init()
    {
    }

    public override void Open()
    {
        gameObject.SetActive(true);
        CanvasGroup.gameObject.SetActive(true);
        CanvasGroup.interactable = true;
        // Close only deactivates the object, so Open resets alpha and scale in case other code
        // changed them.
        CanvasGroup.alpha = 1;
        Screen.localScale = Vector3.one;
    }
    public override void Close()
    {
        gameObject.SetActive(false);
    }

    public void TapToStart()
    {
        Close();

        Managers.Instance.Global.HUD.Show();
        Managers.Instance.Global.Game.OnGame_Start();

        Managers.Instance.Global.Storage.StorageData.IsTutorialFinished = true;
    }
}
