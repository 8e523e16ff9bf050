using System.Linq;
using Sirenix.OdinInspector;

namespace LorvaTor
{
    /// <summary>
    /// Opens the scene's menu screens by their object's name.
    /// </summary>
    public class MenuManagerBase : LifeCycleAttacher
    {
        [ReadOnly]
        public MenuScreensRefs MenuScreensRefs;

        public void OpenMenuScreen(string i_ScreenName)
        {
            FindObjectsOfType<MenuScreenBase>(true).First(i_Screen => i_Screen.name == i_ScreenName).Open();
        }

        /// <summary>
        /// A screen that starts opening is shown, also when its open was queued.
        /// </summary>
        public virtual void OnMenu_ScreenOpenStart(MenuScreenBase i_Screen)
        {
            i_Screen.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hands the scene's shared screens to the menu manager.
    /// </summary>
    public class MenuScreensRefs : LifeCycleAttacher, IInitializationEvents
    {
        [NotNull]
        public MessageBox MessageBox;

        public virtual void OnInit_Init()
        {
            MenuManager.MenuScreensRefs = this;
        }

        public virtual void OnInit_AppLaunch() { }
    }
}
