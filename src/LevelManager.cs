/*
 * Runs a level. Each ball pass-through adds a point, switches cameras and strengthens global
 * gravity, and reaching the target score completes the level and advances the stored level.
 * SpeedUp and SlowDown tween Time.timeScale, and Update eases it back to 1 once it hits either
 * limit; during these changes the pendulum tween runs on unscaled time. Pause zeroes the time
 * scale and holds the pendulum tweens and this object's tweens, while unpause and continue both
 * restore them.
 */
using DG.Tweening;
using LorvaTor;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Advertisements;

public class LevelManager : LevelManagerBase
{
    /// <summary>
    /// Resolved through the Managers singleton on every access, not cached.
    /// </summary>
    public PendulumBehaviour PendulumBehaviour => Managers.Instance.Global.Game.GameManagerRefs.PendulumBehaviour;

    /// <summary> Var used to set the score multiplier necessary to clear the level. This value is multiplied by the currLevel to get the final value.</summary>
    [Tooltip(
        "Var used to set the score multiplier necessary to clear the level. This value is multiplied by the currLevel to get the final value.")]
    public int ScoreMultiplicationToFinishLevel = 2;

    public int LevelToMinSize = 10;
    [Title("Gravity")]
    public float DefaultGravity = 20;
    public float AddGravityPerPassThrough = 5;
    /// <summary>
    /// Wraps the global Physics.gravity, so any change affects all physics in the scene.
    /// </summary>
    [ShowInInspector, ReadOnly]
    public Vector3 Gravity
    {
        get => Physics.gravity;
        set => Physics.gravity = value;
    }

    [ShowInInspector, ReadOnly]
    private float m_AddedGravityPerPassThrough;

    [Title("Speed")]
    public float TimeToFullSpeed = 1.5f;
    public float TimeToReturnToNormal = 0.25f;
    public float TimeScaleSlowDown = 0.2f;
    public float TimeScaleSpeedUp = 2f;
    public Ease EaseIn = Ease.OutQuad;
    public Ease EaseOut = Ease.OutQuad;

    /// <summary>
    /// Pass-throughs needed, e.g. SelectedLevel 2 with multiplier 2 needs 6.
    /// </summary>
    public int ScoreToFinish => (SelectedLevel + 1) * ScoreMultiplicationToFinishLevel;

    public override void GameReset()
    {
        base.GameReset();
        m_AddedGravityPerPassThrough = 0;
        // With the default of 20, gravity becomes (0, -20, 0), which drops any gravity added by
        // pass-throughs.
        Gravity = Vector3.down * DefaultGravity;
    }

    public override void OnGame_Pause()
    {
        Debug.Log($"level Manager Pause");
        DOTween.TweensByTarget(PendulumBehaviour.transform)
            .ForEach(tween => { tween.Pause(); });
        DOTween.Pause(this);
        // Zero time scale stops scaled updates, and DOTween.Pause also holds tweens whose id is
        // this object.
        Time.timeScale = 0;
    }

    public override void OnGame_UnPause()
    {
        Debug.Log($"level Manager UnPause");
        ContinueGame();
    }

    public override void OnGame_Continue()
    {
        ContinueGame();
    }

    private void ContinueGame()
    {
        // The time scale is restored before tweens are resumed.
        Time.timeScale = 1;
        DOTween.TweensByTarget(PendulumBehaviour.transform)
            .ForEach(tween => { tween.Play(); });
        DOTween.Play(this);
    }

    public override void OnCoreLoop_Awake()
    {
        base.OnCoreLoop_Awake();
        SelectLevel(StorageManager.StorageData.CurrentLevel);
    }

    public override void OnCoreLoop_Update()
    {
        base.OnCoreLoop_Update();
        // Once a speed-up or slow-down reaches its limit, time eases back to normal.
        if (Time.timeScale <= TimeScaleSlowDown || Time.timeScale >= TimeScaleSpeedUp)
        {
            ReturnNormal();
        }
    }

    public override void OnCoreLoop_End()
    {
        base.OnCoreLoop_End();
    }

    private LevelData m_CurrentLevelData;

    [Button]
    public override void SelectLevel(int i_Level)
    {
        base.SelectLevel(i_Level);
        // Float division gives the size ratio, e.g. level 5 over 10 gives 0.5, where integer
        // division would give 0.
        GameManager.GameManagerRefs.PendulumBehaviour.UpdateSize(SelectedLevel / (float)LevelToMinSize);
        HUDManager.UpdateLevelText(SelectedLevel);
    }

    public void SpeedUp()
    {
        if (GameManager.GameState != eGameState.Playing)
        {
            return;
        }
        
        // Kills running time-scale tweens so that only the new tween drives Time.timeScale.
        DOTween.Kill(this);
        DOTween.Kill(ConstantsLocal.k_TimeScaleChangerTweenID);
        // Moves the first pendulum tween to unscaled time during the change, so at least one such
        // tween must exist.
        DOTween.TweensByTarget(PendulumBehaviour.transform)[0].SetUpdate(true);
        HUDManager.UpdateSpeedUpSlider(0, TimeToFullSpeed, EaseIn);
        // SetUpdate(true) makes TimeToFullSpeed real seconds even though this tween changes the
        // time scale.
        DOTween.To(() => Time.timeScale,
                x => Time.timeScale = x, TimeScaleSpeedUp, TimeToFullSpeed)
            .SetEase(EaseIn).SetId(this).SetUpdate(true);
    }

    public void SlowDown()
    {
        if (GameManager.GameState != eGameState.Playing)
        {
            return;
        }
        
        DOTween.Kill(this);
        DOTween.Kill(ConstantsLocal.k_TimeScaleChangerTweenID);
        DOTween.TweensByTarget(PendulumBehaviour.transform)[0].SetUpdate(true);
        HUDManager.UpdateSlowDownSlider(0, TimeToFullSpeed, EaseIn);
        DOTween.To(() => Time.timeScale,
                x => Time.timeScale = x, TimeScaleSlowDown, TimeToFullSpeed)
            .SetEase(EaseIn).SetId(this).SetUpdate(true);
    }

    public void ReturnNormal()
    {
        if (GameManager.GameState != eGameState.Playing)
        {
            return;
        }

        HUDManager.UpdateSpeedUpSlider(1, TimeToReturnToNormal, EaseOut);
        HUDManager.UpdateSlowDownSlider(1, TimeToReturnToNormal, EaseOut);
        DOTween.Kill(this);
        DOTween.To(() => Time.timeScale,
                x => Time.timeScale = x, 1, TimeToReturnToNormal)
            .SetEase(EaseOut).SetId(this)
            .SetUpdate(true).OnComplete(() =>
            {
                // Pendulum tweens go back to scaled time only once the time scale has reached 1.
                DOTween.TweensByTarget(PendulumBehaviour.transform).ForEach(tween => tween.SetUpdate(false));
            });
    }

    public void BallPassThrough()
    {
        Score++;
        HUDManager.UpdateScore(Score);
        Managers.Instance.Local.Camera.SwitchCameras();
        // E.g. three passes adding 5 each move gravity from -20 to -35.
        m_AddedGravityPerPassThrough += AddGravityPerPassThrough;
        Gravity += Vector3.down * AddGravityPerPassThrough;
        PendulumBehaviour.OnPassThrough();
        if (Score >= ScoreToFinish)
        {
            OnLevel_Complete(m_CurrentLevelData);
        }
    }

    public override void OnGame_Start()
    {
        base.OnGame_Start();
        // LevelData receives the 1-based level number.
        m_CurrentLevelData = new LevelData(SelectedLevel + 1);
        OnLevel_Start(m_CurrentLevelData);
    }

    public override void OnLevel_Complete(LevelData i_LevelData)
    {
        base.OnLevel_Complete(i_LevelData);
        // Advances the stored level, which the next Awake selects.
        StorageManager.StorageData.CurrentLevel++;
        MenuManager.OpenMenuScreen("Screen_LevelComplete");
    }

    public override void OnGame_OnGameOver()
    {
        // The failure is reported before the base game-over handling runs.
        OnLevel_Fail(m_CurrentLevelData);
        base.OnGame_OnGameOver();
    }
}
