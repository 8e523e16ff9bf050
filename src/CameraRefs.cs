/*
 * Scene component holding the main camera, the viewpoint cameras and the confetti. On init it
 * hands itself to the local CameraManager, which reads these fields.
 */
using LorvaTor;
using UnityEngine;

public class CameraRefs : LifeCycleAttacher, IInitializationEvents
{
    [NotNull] public Camera Camera;
    [NotNull] public Camera[] CameraList;
    [NotNull] public ParticleSystem Confetti;

    #region Initialization
    public virtual void OnInit_AppLaunch() { }
    public virtual void OnInit_Init()
    {
        Singleton<Managers>.Instance.Local.Camera.CameraRefs = this;
    }
    #endregion
}
