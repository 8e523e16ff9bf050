/*
 * Game flow on top of GameManagerBase. At core loop awake it picks the tutorial or welcome screen.
 * On a crash it plays the explosion and waits half a second, then either offers a continue screen
 * or ends the game with a restart. Completing a level marks the game Finished, which
 * PendulumTrigger checks before counting passes.
 */
using UnityEngine;
using LorvaTor;
using Sirenix.OdinInspector;
using DG.Tweening;
using Sirenix.Utilities;

public class GameManager : GameManagerBase
{
    public bool GodMode;

    [ReadOnly] public GameManagerRefs GameManagerRefs;

    public int MinimumScoreToContinue = 4;
    public int HighscoreToStopTutorial = 5;

    public override void OnCoreLoop_Awake()
    {
        base.OnCoreLoop_Awake();

        // The tutorial shows until it is finished and the high score beats
        // HighscoreToStopTutorial. With the default 5, a finished tutorial and high score 5 still
        // gives the tutorial; 6 gives the welcome screen.
        if(!Singleton<Managers>.Instance.Global.Storage.StorageData.IsTutorialFinished || Singleton<Managers>.Instance.Global.Storage.StorageData.HighScore <= HighscoreToStopTutorial)
        {
            Singleton<Managers>.Instance.Global.Menu.OpenMenuScreen("Screen_Tutorial");
            Singleton<Managers>.Instance.Global.HUD.Hide();
        }
        else
        {
            Singleton<Managers>.Instance.Global.Menu.OpenMenuScreen("Screen_Welcome");
            Singleton<Managers>.Instance.Global.HUD.Show();
        }
    }
    public override void OnGame_OnGameOver()
    {
        base.OnGame_OnGameOver();

        RestartGame();
    }

    public override void OnGame_OnGamePreOver()
    {
        base.OnGame_OnGamePreOver();
        Singleton<Managers>.Instance.Global.Sound.PlayExplosionSound();
        Invoke(nameof(gamePreOverLater), 0.5f);
        // Drops pass-through calls still waiting in PendulumTrigger, so no pass is scored after
        // the crash.
        DOTween.Kill(PendulumTrigger.PassThroughID);
    }

    void gamePreOverLater()
    {
        // Continue is offered only while continues used stay below the configured maximum and the
        // score is at least MinimumScoreToContinue. For example, score 3 with the default 4 goes
        // straight to game over.
        if (GameManager.CurrContinuesAmount < GlobalConfig<GameSettings>.Instance.AdsMediation.MaxContinueAmount &&
            Singleton<Managers>.Instance.Global.Storage.StorageData.CurrentScore >= MinimumScoreToContinue)
        {
            Singleton<Managers>.Instance.Global.Menu.OpenMenuScreen("Screen_Continue2");
        }
        else
        {
            OnGame_OnGameOver();
        }
    }

    public override void OnLevel_Complete(LevelData i_LevelData)
    {
        base.OnLevel_Complete(i_LevelData);

        GameState = eGameState.Finished;
    }

}
