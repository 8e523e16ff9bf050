/*
 * Runs the single diamond pickup. Shortly after the game starts it shows the diamond at a random
 * spawn point. Each pickup hides it, plays particles and sound, adds DiamondsToAdd to the stored
 * count and schedules the next appearance after LoopDelay. Both delayed calls use this object as
 * their DOTween id, so game pause, unpause and continue freeze and resume them, and a pickup kills
 * any pending one. DiamondRef is set by DiamondsRef.OnInit_Init; while it is null, showing, hiding
 * and pickups do nothing.
 */
using DG.Tweening;
using UnityEngine;
using LorvaTor;

public class DiamondsManager : LifeCycleAttacher, ICoreLoopEvents, IGameLoopEvents
{
    [Tooltip("How manu Diamonds do we get per pickUp")]
    public int DiamondsToAdd = 1;
    public float InitialDelay = 2f;
    public float LoopDelay = 5f;
    public DiamondsRef DiamondRef;

    void ShowDiamond()
    {
        if (DiamondRef != null)
        {
            if (DiamondRef.DiamondsPos.Length > 0)
            {
                // Random.Range with int bounds excludes the upper one, so every position can be
                // picked, e.g. 0, 1 or 2 for three.
                DiamondRef.DiamondParent.transform.position = 
                    DiamondRef.DiamondsPos[Random.Range(0, DiamondRef.DiamondsPos.Length)].position;
            }
            else
            {
                // With no positions the diamond still appears, wherever its parent already is.
                Debug.LogError("Diamonds Position List Count == 0");
            }
            DiamondRef.DiamondModel.SetActive(true);
        }
    }
    void HideDiamond()
    {
        if (DiamondRef != null)
        {
            DiamondRef.DiamondModel.SetActive(false);
        }
    }

    public void OnDiamondPickUp()
    {
        // Cancels a pending show call so two delayed calls cannot overlap.
        DOTween.Kill(this);

        if (DiamondRef != null)
        {
            HideDiamond();

            DiamondRef.DiamondParticles.Play();
            Singleton<Managers>.Instance.Global.Sound.PlayDiamond();
            Singleton<Managers>.Instance.Global.Storage.StorageData.Diamonds += DiamondsToAdd;

            DOVirtual.DelayedCall(LoopDelay, delegate ()
            {
                ShowDiamond();
            }).SetId(this);
        }
    }

    #region CoreLoop
    public virtual void OnCoreLoop_Awake() 
    {
        HideDiamond();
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
        DOVirtual.DelayedCall(InitialDelay, delegate ()
        {
            ShowDiamond();
        }).SetId(this);
    }

    public void OnGame_Reset()
    {
    }

    public void OnGame_Pause()
    {
        DOTween.Pause(this);
    }

    public void OnGame_UnPause()
    {
        DOTween.Play(this);
    }

    public void OnGame_Continue()
    {
        DOTween.Play(this);
    }

    public void OnGame_OnGamePreOver()
    {
    }

    public void OnGame_OnGameOver()
    {
    }
    #endregion
}
