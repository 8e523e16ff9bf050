/*
 * Scene component holding every HUD widget and button that HUDManager uses. On init it assigns
 * itself to HUDManager.HUDRefs.
 */
using LorvaTor;
using UnityEngine.UI;
using UnityEngine;

public class HUDRefs : LifeCycleAttacher, IInitializationEvents
{
    [NotNull] public Transform HUDParent;

    [NotNull] public Text Score;
    [NotNull] public Text LevelText;
    [NotNull] public Image ProgressBarFill;
    [NotNull] public Text HighScore;

    [NotNull] public Image SlowDownFill;
    [NotNull] public Image SpeedUpFill;
    [NotNull] public Text Diamonds;

    [NotNull] public Canvas SliderCanvas;

    [Header("Buttons")]
    [NotNull] public ExtendedButton PauseButton;
    [NotNull] public ExtendedButton CameraButton;
    [NotNull] public ExtendedButton LeftTouchButton;
    [NotNull] public ExtendedButton RightTouchButton;

    protected override int GetExecutionOrder()
    {
        // Execution order -400 for the LifeCycleAttacher base, well below CameraManager's -10.
        return -400;
    }

    #region Initialization
    public virtual void OnInit_AppLaunch() { }
    public virtual void OnInit_Init()
    {
        HUDManager.HUDRefs = this;
    }
    #endregion

}
