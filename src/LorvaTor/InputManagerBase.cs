namespace LorvaTor
{
    /// <summary>
    /// Input is taken while Active, which each scene load turns on.
    /// </summary>
    public class InputManagerBase : LifeCycleAttacher, IInitializationEvents
    {
        public bool Active;

        public virtual void OnInit_Init()
        {
            Active = true;
        }

        public virtual void OnInit_AppLaunch() { }
    }
}
