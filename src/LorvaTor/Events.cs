/*
 * Shared vocabulary of the framework: the game states and mode, the message box button flags, an
 * inspector marker attribute, and the event interfaces. Managers and other attachers implement
 * these interfaces so that Managers.Instance.Raise can call them.
 */
using System;

namespace LorvaTor
{
    /// <summary>
    /// GameManagerBase sets Idle on each scene's awake, Playing on start, continue and unpause,
    /// Paused on pause, then PreOver and GameOver.
    /// </summary>
    public enum eGameState
    {
        Idle,
        Playing,
        Paused,
        PreOver,
        GameOver,
        Finished
    }

    public enum eGameMode
    {
        Default
    }

    /// <summary>
    /// The values are powers of two so buttons combine: Yes | No is 6, and each button is tested by
    /// its own bit.
    /// </summary>
    [Flags]
    public enum eMessageBoxButtons
    {
        Ok = 1,
        Yes = 2,
        No = 4,
        Next = 8
    }

    /// <summary>
    /// Inspector check that a reference is assigned; no run-time effect.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NotNullAttribute : Attribute
    {
        public bool IgnorePrefab;
    }

    public interface IInitializationEvents
    {
        void OnInit_Init();
        void OnInit_AppLaunch();
    }

    public interface ICoreLoopEvents
    {
        void OnCoreLoop_Awake();
        void OnCoreLoop_Start();
        void OnCoreLoop_End();
        void OnCoreLoop_Update();
        void OnCoreLoop_FixedUpdate();
    }

    public interface IGameLoopEvents
    {
        void OnGame_ModeSelection(eGameMode i_GameMode);
        void OnGame_Start();
        void OnGame_Reset();
        void OnGame_Pause();
        void OnGame_UnPause();
        void OnGame_Continue();
        void OnGame_OnGamePreOver();
        void OnGame_OnGameOver();
    }

    public interface ILevelEvents
    {
        void OnLevel_Start(LevelData i_LevelData);
        void OnLevel_Complete(LevelData i_LevelData);
        void OnLevel_Fail(LevelData i_LevelData);
    }

    public interface IInputs
    {
        void LeftButtonDown();
        void LeftButtonUp();
        void RightButtonDown();
        void RightButtonUp();
    }

    public interface IStorageEvents
    {
        void OnStorage_DataSaved();
        void OnStorage_DataLoaded(StorageData i_StorageData);
        void OnStorage_DataValueChanged(StorageData i_StorageData);
    }
}
