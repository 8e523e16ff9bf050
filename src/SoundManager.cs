/*
 * Starts music at app launch and plays the pass-through, diamond and explosion clips through the
 * base PlaySFX when asked.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;

public class SoundManager : SoundManagerBase
{
    [NotNull(IgnorePrefab = true)]
    public AudioClip PassThroughSFX;

    [NotNull(IgnorePrefab = true)]
    public AudioClip DiamondsSFX;

    [NotNull(IgnorePrefab = true)]
    public AudioClip ExplosionSFX;

    public override void OnInit_AppLaunch()
    {
        base.OnInit_AppLaunch();
        PlayMusic();
    }

    public void PlayPassThrough()
    {
        PlaySFX(PassThroughSFX);
    }

    public void PlayDiamond()
    {
        PlaySFX(DiamondsSFX);
    }
    
    public void PlayExplosionSound()
    {
        PlaySFX(ExplosionSFX);
    }
}
