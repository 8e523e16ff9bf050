/*
 * Scene component holding the diamond's spawn points, parent, model and pickup particles. On init
 * it registers itself as the local DiamondsManager's DiamondRef.
 */
using LorvaTor;
using UnityEngine;

public class DiamondsRef : LifeCycleAttacher, IInitializationEvents
{
    [NotNull] public Transform[] DiamondsPos;
    [NotNull] public GameObject DiamondParent;
    [NotNull] public GameObject DiamondModel;
    [NotNull] public ParticleSystem DiamondParticles;

    #region Initialization
    public virtual void OnInit_AppLaunch() { }
    public virtual void OnInit_Init()
    {
        Singleton<Managers>.Instance.Local.Diamonds.DiamondRef = this;
    }
    #endregion
}
