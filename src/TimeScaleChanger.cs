/*
 * Briefly slows time when a Player-tagged collider enters this trigger during play. Time.timeScale
 * eases to TimeScaleSlowDown over Duration, then after Duration of unscaled time eases back to 1.
 * Each of these tweens uses this object as its id, so game pause, unpause and continue hold and
 * replay them together.
 */
using DG.Tweening;
using UnityEngine;
using LorvaTor;

public class TimeScaleChanger : LifeCycleAttacher, IGameLoopEvents
{
    public float TimeScaleSlowDown = 0.75f;
    public float Duration = 0.5f;
    public Ease EaseIn = Ease.InQuad;
    public Ease EaseOut = Ease.OutQuad;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && Managers.Instance.Global.Game.GameState == eGameState.Playing)
        {
            slowDown(true);
            // The delayed call ignores time scale, so the return begins after Duration real
            // seconds even while time is slowed.
            DOVirtual.DelayedCall(Duration, () => { slowDown(false); }, true).SetId(this);
        }
    }

    private void slowDown(bool i_IsSlowDown)
    {
        if (i_IsSlowDown)
        {
            // These tweens run on scaled time, so the slowdown they cause makes them take longer
            // than Duration in real seconds.
            DOTween.To(() => Time.timeScale,
                    x => Time.timeScale = x, TimeScaleSlowDown, Duration)
                .SetEase(EaseIn).SetId(this);
        }
        else
        {
            DOTween.To(() => Time.timeScale,
                    x => Time.timeScale = x, 1, Duration)
                .SetEase(EaseOut).SetId(this);
        }
    }
    
     public virtual void OnGame_ModeSelection(eGameMode i_GameMode)
     {
     }

     public virtual void OnGame_Start()
     {
     }

     public virtual void OnGame_Reset()
     {
     }

     public virtual void OnGame_Pause()
     {
         DOTween.Pause(this);
     }

     public void OnGame_UnPause()
     {
         DOTween.Play(this);
     }

     public virtual void OnGame_Continue()
     {
         DOTween.Play(this);
     }

     public virtual void OnGame_OnGamePreOver()
     {
     }

     public virtual void OnGame_OnGameOver()
     {
     }
}
