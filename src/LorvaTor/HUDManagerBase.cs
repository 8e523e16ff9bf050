/*
 * Turns the HUD on and off by activating or deactivating HUDParent alone, which is what the host's
 * status reads as shown or hidden. Objects outside HUDParent are left as they are. The other
 * lifecycle hooks are empty, for subclasses to override.
 */
using Sirenix.OdinInspector;

namespace LorvaTor
{
    /// <summary>
    /// Shows and hides the HUD that the scene's HUDRefs hands over.
    /// </summary>
    public class HUDManagerBase : LifeCycleAttacher, IInitializationEvents, ICoreLoopEvents
    {
        /// <summary>
        /// Must be set before Show or Hide, which use it without a null check.
        /// </summary>
        [ReadOnly]
        public HUDRefs HUDRefs;

        public virtual void Show()
        {
            HUDRefs.HUDParent.gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            HUDRefs.HUDParent.gameObject.SetActive(false);
        }

        #region Initialization

        public virtual void OnInit_Init() { }
        public virtual void OnInit_AppLaunch() { }

        #endregion

        #region CoreLoop

        public virtual void OnCoreLoop_Awake() { }
        public virtual void OnCoreLoop_Start() { }
        public virtual void OnCoreLoop_End() { }
        public virtual void OnCoreLoop_Update() { }
        public virtual void OnCoreLoop_FixedUpdate() { }

        #endregion
    }
}
