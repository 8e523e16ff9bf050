/*
 * Drives a timed gift's visuals. When the base reports waiting or ready, the progress fill and
 * remaining-time text are copied from base fields. The glow is on from GiftReady until
 * ResetGiftTime.
 */
using DG.Tweening;
using LorvaTor;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class Gift : GiftBase
{
 
    [NotNull]
    public Text Text;
    
    [NotNull]
    public Image Progress;
    
    [NotNull]
    public Image Glow;


    public override void OnCoreLoop_Awake()
    {
        base.OnCoreLoop_Awake();

        // The glow starts hidden so that only GiftReady turns it on.
        Glow.enabled = false;
    }
    
    protected override void WaitingForGift()
    {
        base.WaitingForGift();
        UpdateReferences();
    }
    
    protected override void GiftReady()
    {
        base.GiftReady();
        UpdateReferences();
        Glow.enabled = true;
    }

    private void UpdateReferences()
    {
        Progress.fillAmount = m_ProgressPercentage;
        Text.text = m_TimeRemainingText;
    }

    public override void ResetGiftTime()
    {
        base.ResetGiftTime();
        
        Glow.enabled = false;
    }
}
