using LorvaTor;

/// <summary>
/// Game-specific hook over the shared social manager.
/// </summary>
public class SocialManager : SocialManagerBase
{
}
