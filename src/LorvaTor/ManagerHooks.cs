using UnityEngine;

namespace LorvaTor
{
    // Bases of the game's empty hook components; nothing calls into them.
    public class GameRemoteSettingsBase : MonoBehaviour { }
    public class GameSceneManagerBase : MonoBehaviour { }
    public class NotificationsManagerBase : MonoBehaviour { }
    public class PoolManagerBase : MonoBehaviour { }
    public class SocialManagerBase : MonoBehaviour { }
    public class iAPManagerBase : MonoBehaviour { }
    public class AnalyticsManagerBase : MonoBehaviour { }
}
