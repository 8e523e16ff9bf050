/*
 * Maps the two touch buttons to level speed. Holding left slows the level, holding right speeds it
 * up, and releasing either returns it to normal. Each call does nothing unless Active is set, and
 * completing a level clears Active.
 */
using UnityEngine;
using LorvaTor;

public class InputManager : LorvaTor.InputManagerBase, IInputs, ILevelEvents
{
    /// <summary>
    /// Track which button is currently held; set on press, cleared on release.
    /// </summary>
    public bool IsLeftButtonDown;
    public bool IsRightButtonDown;


    public void LeftButtonDown()
    {
        if (Active)
        {
            IsLeftButtonDown = true;
            Singleton<Managers>.Instance.Global.Level.SlowDown();
        }
    }

    public void LeftButtonUp()
    {
        if (Active)
        {
            IsLeftButtonDown = false;
            Singleton<Managers>.Instance.Global.Level.ReturnNormal();
        }
    }

    public void RightButtonDown()
    {
        if (Active)
        {
            IsRightButtonDown = true;
            Singleton<Managers>.Instance.Global.Level.SpeedUp();
        }
    }

    public void RightButtonUp()
    {
        if (Active)
        {
            IsRightButtonDown = false;
            Singleton<Managers>.Instance.Global.Level.ReturnNormal();
        }
    }

    #region LevelEvents

    public void OnLevel_Start(LevelData i_LevelData)
    {
    }

    public void OnLevel_Complete(LevelData i_LevelData)
    {
        Active = false;
    }

    public void OnLevel_Fail(LevelData i_LevelData)
    {

    }

    #endregion
}
