/*
 * Drives the swinging ring through a looping yoyo rotation tagged with this object. UpdateSize
 * shrinks the ring and string, and passes through the ring raise a fire state. The swing is built
 * at core loop awake but held paused until OnGame_Start plays it. A first pass lights the
 * pendulum; a pass while already lit also sets the ball on fire. Every pass restarts a timer that
 * puts both out after TimeToExtinguishFire. The mesh collider is switched off at pre-over, on
 * level completion and in god mode, and comes back after a continue.
 */
using UnityEngine;
using DG.Tweening;
using LorvaTor;

public class PendulumBehaviour : LifeCycleAttacher, ICoreLoopEvents, IInitializationEvents, IGameLoopEvents, ILevelEvents
{
    const int FireTimerID = ConstantsLocal.k_FireTimerTweenID;

    public Ease m_pendulumEaseAnimation;
    public float m_pendulumSwingTime = 1;
    bool m_isOnFire = false;

    [Header("Size")]
    public float MinRingSize;
    /// <summary>
    /// Full sizes, read from the scene's scales at init; UpdateSize lerps from these toward the
    /// public minimums.
    /// </summary>
    Vector3 MaxRingSize;
    public float MinStringSize;
    float MaxStringSize;

    [Header("References")]
    [NotNull] public MeshCollider MeshCollider;
    [NotNull] public Transform RingTransform;
    [NotNull] public Transform StringTransform;
    [NotNull] public ParticleSystem FireParticles;

    float m_DummyFloat; //Only used in UpdateSize to avoid calculating the lerb more then once per frame
    public float TimeToExtinguishFire = 10f;


    #region Initialization
    public virtual void OnInit_Init()
    {
        MaxRingSize = RingTransform.localScale;
        MaxStringSize = StringTransform.localScale.z;
    }
    public virtual void OnInit_AppLaunch() { }
    #endregion

    #region CoreLoop
    public virtual void OnCoreLoop_Awake()
    {
        if(Singleton<Managers>.Instance.Global.Game.GodMode)
        {
            MeshCollider.enabled = false;
        }
        FireParticles.gameObject.SetActive(false);

        // DeltaAngle gives the start tilt as a signed angle, and adding -2 times it on the local x
        // axis swings to the mirror side. A 30 degree start swings to -30 and yoyos back forever.
        transform.DORotate(Vector3.right * Mathf.DeltaAngle(0, transform.localRotation.eulerAngles.x) * -2, m_pendulumSwingTime, RotateMode.LocalAxisAdd)
            .SetLoops(-1, LoopType.Yoyo)
            .SetEase(m_pendulumEaseAnimation)
            .SetUpdate(false)
            .SetId(this);

        // Toggles this object's tweens, pausing the swing just created if it is playing, so it
        // waits for OnGame_Start.
        DOTween.TogglePause(this);
    }
    public virtual void OnCoreLoop_Start() { }
    public virtual void OnCoreLoop_End() { }
    public virtual void OnCoreLoop_Update() { }
    public virtual void OnCoreLoop_FixedUpdate() { }
    #endregion

    #region GameLoopEvents
    public void OnGame_ModeSelection(eGameMode i_GameMode)
    {
    }

    public void OnGame_Start()
    {
        DOTween.Play(this);
    }

    public void OnGame_Reset()
    {
    }

    public void OnGame_Pause()
    {

    }

    public void OnGame_UnPause()
    {
        ContinueGame();
    }

    void ContinueGame()
    {
        DOTween.Play(this);
        DOTween.Play(FireTimerID);
        // Collider comes back half a second after resuming, so the ball is not hit again at once;
        // in god mode it stays off.
        Invoke(nameof(ResetCollider), 0.5f);
    }

    public void OnGame_Continue()
    {
        ContinueGame();
    }

    public void OnGame_OnGamePreOver()
    {
        // Collider off so the ball is not hit again during the crash; ContinueGame restores it.
        MeshCollider.enabled = false;
    }

    public void OnGame_OnGameOver()
    {
    }
    #endregion

    #region LevelEvents

    public void OnLevel_Start(LevelData i_LevelData) { }
    public void OnLevel_Complete(LevelData i_LevelData)
    {
        DOTween.Pause(this);
        MeshCollider.enabled = false;
    }
    public void OnLevel_Fail(LevelData i_LevelData) { }

    #endregion

    public void UpdateSize(float i_LerpValue)
    {
        // 0 gives full size and 1 the minimum; e.g. ring width 2 and MinRingSize 1 give 1.5 at
        // 0.5.
        i_LerpValue = Mathf.Clamp01(i_LerpValue);

        m_DummyFloat = Mathf.Lerp(MaxRingSize.x, MinRingSize, i_LerpValue);
        // Only x and y of the ring shrink; depth keeps the full size.
        RingTransform.localScale = Vector3.right * m_DummyFloat + Vector3.up * m_DummyFloat + Vector3.forward * MaxRingSize.z;

        StringTransform.SetLocalScaleZ(Mathf.Lerp(MaxStringSize, MinStringSize, i_LerpValue));
    }

    public void OnPassThrough()
    {
        if (m_isOnFire == false)
        {
            // A first pass only lights the pendulum; the ball catches fire on a later pass while
            // the timer still runs.
            m_isOnFire = true;
            FireParticles.gameObject.SetActive(true);
        }
        else
        {
            // Kills every tween with FireTimerID, including the extinguish call, so only the newest
            // timer runs.
            DOTween.Kill(FireTimerID);
            GameManager.GameManagerRefs.BallBehaviour.StartFire();
        }

        // Every pass, first or later, starts a fresh extinguish timer of TimeToExtinguishFire
        // seconds.
        StartFireTimer();
    }

    void StartFireTimer()
    {
        DOVirtual.DelayedCall(TimeToExtinguishFire, delegate ()
        {
            m_isOnFire = false;
            FireParticles.gameObject.SetActive(false);
            GameManager.GameManagerRefs.BallBehaviour.ExtinguishFire();

        }).SetId(FireTimerID);
    }

    void ResetCollider()
    {
        MeshCollider.enabled = !Singleton<Managers>.Instance.Global.Game.GodMode;
    }
}
