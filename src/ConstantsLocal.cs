/// <summary>
/// Integer constants: one named as a delay, the others as IDs for distinct tweens.
/// </summary>
internal class ConstantsLocal
{
    public const int k_TimeBeforePathThroughDelay = 10;
    public const int k_SlowDownSliderLerpTweenID = 20;
    public const int k_SpeedUpSliderLerpTweenID = 21;
    public const int k_TimeScaleChangerTweenID = 22;

    public const int k_FireTimerTweenID = 30;
}
