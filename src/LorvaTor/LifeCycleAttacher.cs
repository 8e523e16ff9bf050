using UnityEngine;

namespace LorvaTor
{
    /// <summary>
    /// A component that takes part in the lifecycle: it registers with Managers when it wakes and
    /// leaves when destroyed. Managers calls the event interfaces it implements.
    /// </summary>
    public class LifeCycleAttacher : MonoBehaviour
    {
        #region Shortcuts

        protected GameManager GameManager => Managers.Instance.Global.Game;
        protected LevelManager LevelManager => Managers.Instance.Global.Level;
        protected HUDManager HUDManager => Managers.Instance.Global.HUD;
        protected MenuManager MenuManager => Managers.Instance.Global.Menu;
        protected StorageManager StorageManager => Managers.Instance.Global.Storage;

        #endregion

        /// <summary>
        /// Lower runs first; ties keep registration order.
        /// </summary>
        protected virtual int GetExecutionOrder()
        {
            return 0;
        }

        public int ExecutionOrder => GetExecutionOrder();

        protected virtual void Awake()
        {
            Managers.Instance.Register(this);
        }

        protected virtual void OnDestroy()
        {
            Managers.Instance.Unregister(this);
        }
    }
}
