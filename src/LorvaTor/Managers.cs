using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LorvaTor
{
    /// <summary>
    /// Holds the managers that live for the whole run.
    /// </summary>
    [Serializable]
    public class ManagersGlobal
    {
        public GameManager Game;
        public StorageManager Storage;
        public MenuManager Menu;
        public HUDManager HUD;
        public AdsMediationManager Ads;
        public SoundManager Sound;
        public LevelManager Level;
        public InputManager Input;
    }

    /// <summary>
    /// The persistent object that holds every manager and runs the lifecycle of the registered
    /// attachers, lower execution order first: init, app launch (first load only), core-loop awake
    /// and start on each scene load, update every frame, end before the scene goes.
    /// </summary>
    public class Managers : Singleton<Managers>
    {
        public ManagersGlobal Global = new ManagersGlobal();
        public ManagersLocal Local = new ManagersLocal();

        private readonly List<LifeCycleAttacher> m_Attachers = new List<LifeCycleAttacher>();
        private bool m_IsAppLaunched;
        private bool m_IsInitialized;
        private bool m_IsCoreLoopRunning;

        #region MonoBehaviour

        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += onSceneLoaded;
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= onSceneLoaded;
        }

        private void Update()
        {
            if (m_IsCoreLoopRunning)
            {
                Raise<ICoreLoopEvents>(i_Attacher => i_Attacher.OnCoreLoop_Update());
            }
        }

        private void FixedUpdate()
        {
            if (m_IsCoreLoopRunning)
            {
                Raise<ICoreLoopEvents>(i_Attacher => i_Attacher.OnCoreLoop_FixedUpdate());
            }
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// The registered attachers of that type, in execution order (ties in registration order).
        /// </summary>
        private T[] GetAttachers<T>()
        {
            return m_Attachers.OrderBy(i_Attacher => i_Attacher.ExecutionOrder).OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the event on every registered attacher of that type, in execution order.
        /// </summary>
        public void Raise<T>(Action<T> i_Event)
        {
            foreach (var attacher in GetAttachers<T>())
            {
                i_Event(attacher);
            }
        }

        /// <summary>
        /// An attacher that wakes after the scene has started gets the phases it missed.
        /// </summary>
        public void Register(LifeCycleAttacher i_Attacher)
        {
            m_Attachers.Add(i_Attacher);

            if (m_IsInitialized && i_Attacher is IInitializationEvents initialization)
            {
                initialization.OnInit_Init();
            }

            if (m_IsCoreLoopRunning && i_Attacher is ICoreLoopEvents coreLoop)
            {
                coreLoop.OnCoreLoop_Awake();
                coreLoop.OnCoreLoop_Start();
            }
        }

        public void Unregister(LifeCycleAttacher i_Attacher)
        {
            m_Attachers.Remove(i_Attacher);
        }

        private void onSceneLoaded(Scene i_Scene, LoadSceneMode i_Mode)
        {
            m_IsInitialized = true;
            Raise<IInitializationEvents>(i_Attacher => i_Attacher.OnInit_Init());

            if (!m_IsAppLaunched)
            {
                m_IsAppLaunched = true;
                Raise<IInitializationEvents>(i_Attacher => i_Attacher.OnInit_AppLaunch());
            }

            m_IsCoreLoopRunning = true;
            var coreLoop = GetAttachers<ICoreLoopEvents>();
            foreach (var attacher in coreLoop)
            {
                attacher.OnCoreLoop_Awake();
            }
            foreach (var attacher in coreLoop)
            {
                attacher.OnCoreLoop_Start();
            }
        }

        /// <summary>
        /// Called before the scene goes.
        /// </summary>
        public void EndCoreLoop()
        {
            m_IsCoreLoopRunning = m_IsInitialized = false;
            Raise<ICoreLoopEvents>(i_Attacher => i_Attacher.OnCoreLoop_End());
        }

        #endregion
    }
}
