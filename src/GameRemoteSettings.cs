/*
 * Game-specific remote settings that add nothing to the shared base.
 */
using LorvaTor;

public class GameRemoteSettings : GameRemoteSettingsBase
{
}
