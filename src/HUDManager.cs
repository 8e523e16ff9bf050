/*
 * Keeps the in-game HUD in step with play: score text and level progress bar, level label, high
 * score, diamond count, and two fill sliders for slowing down and speeding up. The on-screen
 * buttons are wired at core loop awake to pause, camera switching and the InputManager touch
 * handlers. Slider tweens carry fixed ids, so game pause freezes them and unpause or continue
 * resumes them. The slider canvas is lifted while an ad banner is visible and drawn at a higher
 * sorting order until the game starts. All widgets come from HUDRefs, assigned in
 * HUDRefs.OnInit_Init.
 */
using UnityEngine;
using LorvaTor;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;
public class HUDManager : HUDManagerBase, IInputs, IStorageEvents, IGameLoopEvents
{
    /// <summary>
    /// Fixed tween ids shared by the slider update methods and the pause and resume calls; each
    /// slider keeps at most one live tween under its id.
    /// </summary>
    const int SlowDownFillAnimationID = ConstantsLocal.k_SlowDownSliderLerpTweenID;
    const int SpeedUpFillAnimationID = ConstantsLocal.k_SpeedUpSliderLerpTweenID;

    [TooltipAttribute("How much time it takes to finsh the progress bar animation.")]
    public float ProgressBarAnimationTime = 0.5f;
    /// <summary>
    /// Upward local offset applied to the slider canvas while a banner is shown.
    /// </summary>
    public float TimeSliderBannerYOffset = 230f;
    /// <summary>
    /// Sorting order before play; OnGame_Start swaps in SliderCanvasPlayOrder.
    /// </summary>
    public int SliderCanvasInitOrder = 25;
    public int SliderCanvasPlayOrder = 5;
    [ReadOnly, ShowInInspector]
    Vector2 m_SliderCanvasOrginalLocalPosition;

    public override void Show()
    {
        base.Show();

        UpdateDiamonds();
        UpdateHighScore();
    }

    public override void OnInit_AppLaunch()
    {
        base.OnInit_AppLaunch();

        // Saved once at launch so the banner offset is always added to this base position and
        // never accumulates.
        m_SliderCanvasOrginalLocalPosition = HUDRefs.SliderCanvas.transform.localPosition;
    }

    public override void OnCoreLoop_Awake()
    {
        base.OnCoreLoop_Awake();

        SetButtonCalls();

        // Registered under this object's name, then called once with the current banner state so
        // the canvas starts in the right place.
        Singleton<Managers>.Instance.Global.Ads.OnBannerStateChange.AddOrUpdate(name, onBannerStateChange);
        onBannerStateChange(Singleton<Managers>.Instance.Global.Ads.IsBannerVisible);
        // Starts with the slow-down slider full and, because that slider is inverted, the speed-up
        // slider empty.
        UpdateSlowDownSlider(1);
        UpdateSpeedUpSlider(1);

        HUDRefs.SliderCanvas.sortingOrder = SliderCanvasInitOrder;
    }

    public override void OnCoreLoop_End()
    {
        base.OnCoreLoop_End();
    }

    #region GameLoopEvents
    public void OnGame_ModeSelection(eGameMode i_GameMode)
    {
    }

    public void OnGame_Start()
    {
        HUDRefs.SliderCanvas.sortingOrder = SliderCanvasPlayOrder;
    }

    public void OnGame_Reset()
    {
    }

    public void OnGame_Pause()
    {
        DOTween.Pause(SlowDownFillAnimationID);
        DOTween.Pause(SpeedUpFillAnimationID);
    }

    public void OnGame_UnPause()
    {
        ContinueGame();
    }

    void ContinueGame()
    {
        DOTween.Play(SlowDownFillAnimationID);
        DOTween.Play(SpeedUpFillAnimationID);
    }

    public void OnGame_Continue()
    {
        ContinueGame();
    }

    public virtual void OnGame_OnGamePreOver()
    {
    }

    public void OnGame_OnGameOver()
    {
    }
    #endregion

    #region Logic
    void SetButtonCalls()
    {
        HUDRefs.PauseButton.onClick.AddListener(HUDManager.PauseGame);
        HUDRefs.CameraButton.onClick.AddListener(HUDManager.ChangeCamera);

        HUDRefs.LeftTouchButton.onDown.AddListener(HUDManager.LeftButtonDown);
        HUDRefs.LeftTouchButton.onUp.AddListener(HUDManager.LeftButtonUp);
        HUDRefs.RightTouchButton.onDown.AddListener(HUDManager.RightButtonDown);
        HUDRefs.RightTouchButton.onUp.AddListener(HUDManager.RightButtonUp);
    }

    void onBannerStateChange(bool i_Shown)
    {
        if(i_Shown)
        {
            HUDRefs.SliderCanvas.transform.localPosition = m_SliderCanvasOrginalLocalPosition + Vector2.up * TimeSliderBannerYOffset;
        }
        else
        {
            HUDRefs.SliderCanvas.transform.localPosition = m_SliderCanvasOrginalLocalPosition;
        }
    }

    public void UpdateScore(float i_Score)
    {
        HUDRefs.Score.text = i_Score.ToString();
        // Progress is score over LevelManager.ScoreToFinish, animated. For example, score 3 of 10
        // tweens the bar to 0.3 over ProgressBarAnimationTime.
        UpdateProgressBar(i_Score / LevelManager.ScoreToFinish, true);
    }

    public void UpdateLevelText(int i_Level)
    {
        // The level index is zero-based, so 0 displays "Level 1"; the bar snaps back to empty for
        // the new level.
        HUDRefs.LevelText.text = "Level " + (i_Level + 1);
        UpdateProgressBar(0, false);
    }

    public void UpdateProgressBar(float i_Percentage, bool i_Animate = false)
    {
        if (!i_Animate)
        {
            HUDRefs.ProgressBarFill.fillAmount = i_Percentage;

        }
        else
        {
            // This tween has no id, so the pause and resume calls leave it alone.
            DOTween.To(() => HUDRefs.ProgressBarFill.fillAmount,
                x => HUDRefs.ProgressBarFill.fillAmount = x,
                i_Percentage,
                ProgressBarAnimationTime);
        }
    }

    public void UpdateHighScore()
    {
        HUDRefs.HighScore.text = Singleton<Managers>.Instance.Global.Storage.StorageData.HighScore.ToString();
    }

    public void UpdateSlowDownSlider(float i_Value, float i_AnimationSpeed = 0, Ease i_Ease = Ease.Linear)
    {
        // Kills the previous tween first so two tweens never drive the same fill.
        DOTween.Kill(SlowDownFillAnimationID);

        // i_AnimationSpeed is used as the tween duration in seconds; zero or less sets the fill at
        // once. SetUpdate(true) keeps the tween running regardless of Time.timeScale.
        if (i_AnimationSpeed > 0)
        {
            DOTween.To(() => HUDRefs.SlowDownFill.fillAmount,
            x => HUDRefs.SlowDownFill.fillAmount = x,
            i_Value,
            i_AnimationSpeed).SetId(SlowDownFillAnimationID).SetUpdate(true).SetEase(i_Ease);
        }
        else
        {
            HUDRefs.SlowDownFill.fillAmount = i_Value;
        }
    }

    public void UpdateSpeedUpSlider(float i_Value, float i_AnimationSpeed = 0, Ease i_Ease = Ease.Linear)
    {
        DOTween.Kill(SpeedUpFillAnimationID);

        if (i_AnimationSpeed > 0)
        {
            // Inverted slider: a value of 0.25 fills it to 0.75, and 1 empties it.
            DOTween.To(() => HUDRefs.SpeedUpFill.fillAmount,
            x => HUDRefs.SpeedUpFill.fillAmount = x,
            1 - i_Value,
            i_AnimationSpeed).SetId(SpeedUpFillAnimationID).SetUpdate(true).SetEase(i_Ease);
        }
        else
        {
            HUDRefs.SpeedUpFill.fillAmount = 1 - i_Value;
        }
    }

    public void UpdateDiamonds()
    {
        HUDRefs.Diamonds.text = Singleton<Managers>.Instance.Global.Storage.StorageData.Diamonds.ToString();
    }

    public void PauseGame()
    {
        // Pauses play through the global game manager, then opens the pause screen.
        Singleton<Managers>.Instance.Global.Game.OnGame_Pause();
        Singleton<Managers>.Instance.Global.Menu.OpenMenuScreen("Screen_Pause");
    }

    public void ChangeCamera()
    {
        Singleton<Managers>.Instance.Local.Camera.SwitchCameras();
    }

    public void LeftButtonDown()
    {
        // The touch handlers only forward to the InputManager, which ignores them while inactive.
        Singleton<Managers>.Instance.Global.Input.LeftButtonDown();
    }

    public void LeftButtonUp()
    {
        Singleton<Managers>.Instance.Global.Input.LeftButtonUp();
    }

    public void RightButtonDown()
    {
        Singleton<Managers>.Instance.Global.Input.RightButtonDown();
    }

    public void RightButtonUp()
    {
        Singleton<Managers>.Instance.Global.Input.RightButtonUp();
    }

    #endregion

    #region StorageEvents

    public virtual void OnStorage_DataSaved() { }
    public virtual void OnStorage_DataLoaded(StorageData i_StorageData) { }
    public virtual void OnStorage_DataValueChanged(StorageData i_StorageData)
    {
        // Only the diamond count is refreshed on data changes; the high score is redrawn in Show.
        UpdateDiamonds();
    }



    #endregion
}
