/*
 * Detects the ball entering the ring and, after TimeBeforePathThrough seconds, reports the pass to
 * the level manager and plays its sound. Passes count only while the game state is Playing, but
 * the Space key triggers one with no state check. Pending calls share PassThroughID, so
 * GameManager can kill them on a crash.
 */
using DG.Tweening;
using UnityEngine;
using LorvaTor;

public class PendulumTrigger : MonoBehaviour
{
    public const int PassThroughID = ConstantsLocal.k_TimeBeforePathThroughDelay;

    public float TimeBeforePathThrough;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PassThrough();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") &&
            Singleton<Managers>.Instance.Global.Game.GameState == eGameState.Playing)
        {
            PassThrough();
        }
    }


    void PassThrough()
    {
        DOVirtual.DelayedCall(TimeBeforePathThrough, delegate ()
        {
            Singleton<Managers>.Instance.Global.Level.BallPassThrough();
            Singleton<Managers>.Instance.Global.Sound.PlayPassThrough();
        }).SetId(PassThroughID);
    }
}
