using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Advertisements;

namespace LorvaTor
{
    /// <summary>
    /// Hands on the ad service's results: the reward video's completion and the banner's state.
    /// </summary>
    public class AdsMediationManagerBase : LifeCycleAttacher, IInitializationEvents
    {
        private const string k_NetworkName = "UnityAds";

        public string RewardVideoPlacementId = "rewardedVideo";
        public string BannerPlacementId = "banner";

        /// <summary> Handlers by name, called when the banner shows or hides. </summary>
        public Dictionary<string, Action<bool>> OnBannerStateChange = new Dictionary<string, Action<bool>>();

        public bool IsBannerVisible { get; private set; }

        public virtual void OnInit_Init() { }

        /// <summary> The banner shows at launch. </summary>
        public virtual void OnInit_AppLaunch()
        {
            Advertisement.Banner.Show(BannerPlacementId);
            IsBannerVisible = Advertisement.Banner.isShown;
            foreach (var handler in OnBannerStateChange.Values.ToArray())
            {
                handler(IsBannerVisible);
            }
        }

        /// <summary> The callback gets the network's name once the video was watched to the end. </summary>
        public void ShowRewardVideo(Action<string> i_Callback)
        {
            Advertisement.Show(RewardVideoPlacementId, new ShowOptions
            {
                resultCallback = i_Result =>
                {
                    if (i_Result == ShowResult.Finished)
                    {
                        i_Callback.InvokeSafe(k_NetworkName);
                    }
                }
            });
        }
    }
}
