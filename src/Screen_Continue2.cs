/*
 * Offers a timed chance to continue. Once the screen has opened, a progress bar drains, and the
 * way the screen closes decides between continuing the game and game over.
 */
using DG.Tweening;
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class Screen_Continue2 : MenuScreenBase
{
    [NotNull]
    public Button AdsVideoButton;
    [NotNull]
    public Image ProgressBar;
    /// <summary>
    /// Decides the close result: false continues the game and true ends it. It is set by the close
    /// button and by the bar running out.
    /// </summary>
    private bool PressedClose = false;

    public float ProgressBarDuration = 5;
    
    protected override void GamePlayReset()
    {
        base.GamePlayReset();
        
        AdsVideoButton.onClick.RemoveAllListeners();
        AdsVideoButton.onClick.AddListener(ContinueWithVideo);

        CloseButton.onClick.AddListener((() =>
        {
            PressedClose = true;

        }));
    }

    protected override void OnScreenOpenEnd()
    {
        base.OnScreenOpenEnd();
        // Width shrinks to 0 over ProgressBarDuration on unscaled time, so the bar moves even
        // while Time.timeScale is 0.
        ProgressBar.rectTransform.DOSizeDelta(new Vector2(0, ProgressBar.rectTransform.sizeDelta.y), ProgressBarDuration).
            SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => 
            {
                PressedClose = true;
                Close();
            });
    }

    protected override void OnScreenCloseEnd()
    {
        base.OnScreenCloseEnd();
        
        if(!PressedClose)
        {
            GameManager.OnGame_Continue();
        }
        else
        {
            GameManager.OnGame_OnGameOver();
        }
    }
    
    public void NoContinue()
    {
        GameManager.OnGame_OnGameOver();
    }

    public void ContinueWithVideo()
    {
        Debug.LogError("Continue With RewardVideo");
        PauseProgressBar();
        // The reward-video callback closes the screen without setting PressedClose, so the game
        // continues.
        Managers.Instance.Global.Ads.ShowRewardVideo((i_Network) => Close());
    }
    
    private void PauseProgressBar()
    {
        ProgressBar.DOPause();
        ProgressBar.rectTransform.DOPause();
    }

}
