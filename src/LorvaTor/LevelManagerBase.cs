/*
 * Stores the run's score in StorageManager.StorageData rather than in a field, so score and high
 * score live with the saved data. Starting a game resets the score through GameReset. The three
 * level methods forward each level event to every ILevelEvents attacher through
 * Managers.Instance.Raise, and the other hooks are empty.
 */
using Sirenix.OdinInspector;

namespace LorvaTor
{
    /// <summary>
    /// Keeps the run's score and the selected level, and raises the level events on every
    /// ILevelEvents attacher.
    /// </summary>
    public class LevelManagerBase : LifeCycleAttacher, ICoreLoopEvents, IGameLoopEvents
    {
        /// <summary>
        /// The run's score, kept as StorageData.CurrentScore; a higher score lifts the high score.
        /// </summary>
        [ShowInInspector, ReadOnly]
        public int Score
        {
            get => StorageManager.StorageData.CurrentScore;
            // Example: with a high score of 12, setting 15 stores 15 in both. Setting 0 afterwards
            // leaves the high score at 15, and an equal value doesn't rewrite it.
            set
            {
                StorageManager.StorageData.CurrentScore = value;
                if (value > StorageManager.StorageData.HighScore)
                {
                    StorageManager.StorageData.HighScore = value;
                }
            }
        }

        public float HighScore => StorageManager.StorageData.HighScore;

        [ShowInInspector, ReadOnly]
        public int SelectedLevel { get; private set; }

        public virtual void SelectLevel(int i_Level)
        {
            SelectedLevel = i_Level;
        }

        /// <summary> Called when a run starts. </summary>
        public virtual void GameReset()
        {
            // Going through the property makes the stored score 0 while the high score stays.
            Score = 0;
        }

        #region LevelEvents

        /// <summary>
        /// This class doesn't implement ILevelEvents itself, so raising here doesn't call back into
        /// these methods. GameManagerBase is one listener, with empty handlers.
        /// </summary>
        public virtual void OnLevel_Start(LevelData i_LevelData)
        {
            Managers.Instance.Raise<ILevelEvents>(i_Listener => i_Listener.OnLevel_Start(i_LevelData));
        }

        public virtual void OnLevel_Complete(LevelData i_LevelData)
        {
            Managers.Instance.Raise<ILevelEvents>(i_Listener => i_Listener.OnLevel_Complete(i_LevelData));
        }

        public virtual void OnLevel_Fail(LevelData i_LevelData)
        {
            Managers.Instance.Raise<ILevelEvents>(i_Listener => i_Listener.OnLevel_Fail(i_LevelData));
        }

        #endregion

        #region CoreLoop

        public virtual void OnCoreLoop_Awake() { }
        public virtual void OnCoreLoop_Start() { }
        public virtual void OnCoreLoop_End() { }
        public virtual void OnCoreLoop_Update() { }
        public virtual void OnCoreLoop_FixedUpdate() { }

        #endregion

        #region GameLoopEvents

        public virtual void OnGame_ModeSelection(eGameMode i_GameMode) { }

        /// <summary>
        /// GameManagerBase.OnGame_Start sets Playing and then raises this, so every game start
        /// clears the run's score.
        /// </summary>
        public virtual void OnGame_Start()
        {
            GameReset();
        }

        public virtual void OnGame_Reset() { }
        public virtual void OnGame_Pause() { }
        public virtual void OnGame_UnPause() { }
        public virtual void OnGame_Continue() { }
        public virtual void OnGame_OnGamePreOver() { }
        public virtual void OnGame_OnGameOver() { }

        #endregion
    }
}
