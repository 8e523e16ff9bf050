/*
 * Holds the scene's ball and pendulum. On init it registers itself with the global game manager,
 * through which the pendulum reaches the ball.
 */
using LorvaTor;

public class GameManagerRefs : LifeCycleAttacher, IInitializationEvents
{
    public BallBehaviour BallBehaviour;
    public PendulumBehaviour PendulumBehaviour;

    #region Initialization
    public virtual void OnInit_AppLaunch() { }
    public virtual void OnInit_Init()
    {
        Singleton<Managers>.Instance.Global.Game.GameManagerRefs = this;
    }
    #endregion
}
