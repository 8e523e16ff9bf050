using System;
using Sirenix.OdinInspector;
using UnityEngine.SceneManagement;

namespace LorvaTor
{
    /// <summary>
    /// Keeps the game state and raises the game events: each OnGame_ call sets the state and calls
    /// the same method on every IGameLoopEvents attacher.
    /// </summary>
    public class GameManagerBase : LifeCycleAttacher, ICoreLoopEvents, ILevelEvents
    {
        [ShowInInspector, ReadOnly]
        public eGameState GameState;

        /// <summary> Continues taken in this run. </summary>
        [ShowInInspector, ReadOnly]
        public int CurrContinuesAmount;

        #region CoreLoop

        /// <summary> Each scene load starts outside play. </summary>
        public virtual void OnCoreLoop_Awake()
        {
            GameState = eGameState.Idle;
        }

        public virtual void OnCoreLoop_Start() { }
        public virtual void OnCoreLoop_End() { }
        public virtual void OnCoreLoop_Update() { }
        public virtual void OnCoreLoop_FixedUpdate() { }

        #endregion

        #region GameEvents

        public virtual void OnGame_Start()
        {
            CurrContinuesAmount = 0;
            raiseGameEvent(eGameState.Playing, i_Listener => i_Listener.OnGame_Start());
        }

        public virtual void OnGame_Pause()
        {
            raiseGameEvent(eGameState.Paused, i_Listener => i_Listener.OnGame_Pause());
        }

        public virtual void OnGame_UnPause()
        {
            raiseGameEvent(eGameState.Playing, i_Listener => i_Listener.OnGame_UnPause());
        }

        public virtual void OnGame_Continue()
        {
            CurrContinuesAmount++;
            raiseGameEvent(eGameState.Playing, i_Listener => i_Listener.OnGame_Continue());
        }

        public virtual void OnGame_OnGamePreOver()
        {
            raiseGameEvent(eGameState.PreOver, i_Listener => i_Listener.OnGame_OnGamePreOver());
        }

        public virtual void OnGame_OnGameOver()
        {
            raiseGameEvent(eGameState.GameOver, i_Listener => i_Listener.OnGame_OnGameOver());
        }

        private void raiseGameEvent(eGameState i_State, Action<IGameLoopEvents> i_Event)
        {
            GameState = i_State;
            Managers.Instance.Raise(i_Event);
        }

        /// <summary>
        /// Ends the core loop and loads the active scene again.
        /// </summary>
        public void RestartGame()
        {
            Managers.Instance.EndCoreLoop();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        #endregion

        #region LevelEvents

        public virtual void OnLevel_Start(LevelData i_LevelData) { }
        public virtual void OnLevel_Complete(LevelData i_LevelData) { }
        public virtual void OnLevel_Fail(LevelData i_LevelData) { }

        #endregion
    }
}
