/*
 * Plays the level-complete animation and then lets a tap restart the game.
 */
using DG.Tweening;
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class Screen_LevelComplete : MenuScreenBase, IInitializationEvents
{
    [NotNull]
    public ExtendedButton TapToContinueButton;

    [Header("Level Complete")]
    [NotNull]
    public Text LevelCleared;

    [Header("Tap to Continue")]
    [NotNull]
    public Text TapToContinue;

    public float LevelClearedFadeDuration = 0.5f;
    public float LevelClearedScale = 1.2f;
    public float DelayToTapToContinue = 1.5f;
    public float TapToContinueBlinkDuration= 0.5f;

    public virtual void OnInit_Init()
    {
        // The button stays hidden until the tap-to-continue delay in Open ends.
        TapToContinueButton.gameObject.SetActive(false);
    }

    public virtual void OnInit_AppLaunch()
    {
    }

    public override void Open()
    {
        gameObject.SetActive(true);
        MenuManager.OnMenu_ScreenOpenStart(this);

        AnimateCanvasGroupAlpha(1, GroupAnimationInDuration, GroupEaseIn);

        // Interaction is enabled after a one-second delay.
        DOVirtual.DelayedCall(1, () =>
            {
                CanvasGroup.interactable = true;
            });

        // The label's current text serves as the format string, and it receives the 1-based level,
        // e.g. SelectedLevel 2 shows 3.
        LevelCleared.text = string.Format(LevelCleared.text, LevelManager.SelectedLevel + 1);

        // The label starts enlarged and transparent, then scales down to 1 with InBack while
        // fading in over LevelClearedFadeDuration.
        LevelCleared.transform.localScale = Vector3.one * LevelClearedScale;
        LevelCleared.SetAlpha(0);
        TapToContinue.SetAlpha(0);

        LevelCleared.DOFade(1, LevelClearedFadeDuration);
        LevelCleared.transform.DOScale(Vector3.one, LevelClearedFadeDuration).SetEase(Ease.InBack);

        // After DelayToTapToContinue seconds, independent of time scale, the prompt starts an
        // endless yoyo fade and the button is shown.
        DOVirtual.DelayedCall(DelayToTapToContinue, () => 
            TapToContinue.DOFade(1, TapToContinueBlinkDuration).SetLoops(-1, LoopType.Yoyo)
            , true)
            .OnComplete(() => 
            { 
                TapToContinueButton.gameObject.SetActive(true);
                // Listeners are cleared first so that each open leaves a single RestartGame
                // handler.
                TapToContinueButton.onClick.RemoveAllListeners();
                TapToContinueButton.onClick.AddListener(GameManager.RestartGame); 
            });
    }
}
