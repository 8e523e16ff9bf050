/*
 * Welcome menu screen, opened and closed like the tutorial screen; TapToStart starts the game and
 * then hides it, OpenSettings asks the menu manager for the settings screen by name, and CloseGame
 * asks for quit confirmation.
 */
using LorvaTor;
using UnityEngine;

public class Screen_Welcome : MenuScreenBase
{
    protected override void Init()
    {
    }

    public override void Open()
    {
        gameObject.SetActive(true);
        CanvasGroup.gameObject.SetActive(true);
        CanvasGroup.interactable = true;
        CanvasGroup.alpha = 1;
        Screen.localScale = Vector3.one;
    }
    public override void Close()
    {
        gameObject.SetActive(false);
    }

    public void TapToStart()
    {
        Managers.Instance.Global.Game.OnGame_Start();
        Close();
    }

    public void OpenSettings()
    {
       Managers.Instance.Global.Menu.OpenMenuScreen("Screen_Settings");
    }

    public void CloseGame()
    {
        // No only closes the box; Yes calls Application.Quit, which does nothing when run inside
        // the Unity editor.
        Managers.Instance.Global.Menu.MenuScreensRefs.MessageBox.Open(
            "Do you want to quit?",
            MessageBox.Builder()
            .SetActiveButtons(eMessageBoxButtons.Yes | eMessageBoxButtons.No)
            .SetClosingButtons(eMessageBoxButtons.No)
            .SetYesButtonCallBack(() => { Application.Quit(); })
            );
    }
}
