/*
 * Moves the main camera between fixed viewpoints and plays the win confetti. SwitchCameras moves a
 * back-and-forth index over CameraRefs.CameraList. It then starts a coroutine that blends
 * CameraRefs.Camera's pose toward the chosen viewpoint. CameraRefs is filled in by
 * CameraRefs.OnInit_Init, so that must run before any switch. Core loop awake resets the index and
 * direction, and core loop end and level completion stop any blend still running.
 */
using LorvaTor;
using Sirenix.OdinInspector;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraManager : LifeCycleAttacher, ICoreLoopEvents, ILevelEvents
{
    [ReadOnly] public CameraRefs CameraRefs;

    /// <summary>
    /// Index into CameraRefs.CameraList of the viewpoint last chosen. The next switch starts from
    /// here.
    /// </summary>
    public int m_CurrCamera;
    /// <summary>
    /// True while the index is walking downward toward 0.
    /// </summary>
    bool isReveresed;

    /// <summary>
    /// Blend rate per second: progress grows by deltaTime * Speed, so 0.25 takes about 4 seconds to
    /// reach the target.
    /// </summary>
    public float Speed = 0.25f;


    protected override int GetExecutionOrder()
    {
        return -10;
    }

    /// <summary>
    /// Walks the camera list back and forth: with 3 cameras the index goes 0,1,2,1,0,1. With one
    /// camera the index stays 0.
    /// </summary>
    public void SwitchCameras()
    {
        if (!isReveresed)
        {
            if (m_CurrCamera < CameraRefs.CameraList.Length - 1)
            {
                m_CurrCamera++;
            }
            else
            {
                m_CurrCamera = Mathf.Max(m_CurrCamera - 1, 0);
                isReveresed = !isReveresed;
            }
        }
        else
        {
            if (m_CurrCamera > 0)
            {
                m_CurrCamera--;
            }
            else
            {
                m_CurrCamera = Mathf.Min(m_CurrCamera + 1, CameraRefs.CameraList.Length - 1);
                isReveresed = !isReveresed;
            }

        }

        StartCoroutine(switchCamera(CameraRefs.Camera, CameraRefs.CameraList[m_CurrCamera]));
    }

    /// <summary>
    /// Captures the start pose once, then each frame lerps from it toward the target camera's
    /// current pose. The target is re-read every frame, so a moving target is followed.
    /// </summary>
    IEnumerator switchCamera(Camera i_Camera1, Camera i_Camera2)
    {
        Vector3 pos = i_Camera1.transform.position;
        Quaternion rot = i_Camera1.transform.rotation;

        float progress = 0;

        while(progress < 1)
        {
            i_Camera1.transform.position = Vector3.Lerp(pos, i_Camera2.transform.position, progress);
            i_Camera1.transform.rotation = Quaternion.Lerp(rot, i_Camera2.transform.rotation, progress);

            yield return new WaitForEndOfFrame();

            // Progress grows after the wait, so the first frame applies progress 0, the start
            // pose.
            progress += Time.deltaTime * Speed;
        }

        // The loop ends once progress reaches 1 without applying that value, so the pose is
        // snapped exactly onto the target here.
        i_Camera1.transform.position = i_Camera2.transform.position;
        i_Camera1.transform.rotation = i_Camera2.transform.rotation;
    }

    public void PlayConfetti()
    {
        CameraRefs.Confetti.Play();
    }

    #region CoreLoop
    public virtual void OnCoreLoop_Awake()
    {
        isReveresed = false;
        m_CurrCamera = 0;
    }
    public virtual void OnCoreLoop_Start() { }
    public virtual void OnCoreLoop_End()
    {
        StopAllCoroutines();
    }
    public virtual void OnCoreLoop_Update() { }
    public virtual void OnCoreLoop_FixedUpdate() { }
    #endregion

    #region LevelEvents

    public virtual void OnLevel_Start(LevelData i_LevelData) { }
    public virtual void OnLevel_Complete(LevelData i_LevelData)
    {
        // Stops a blend in progress so the camera holds still for the confetti.
        StopAllCoroutines();
        PlayConfetti();
    }
    public virtual void OnLevel_Fail(LevelData i_LevelData) { }

    #endregion

}
