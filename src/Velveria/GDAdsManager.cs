// Stand-in for the ad network: it shows no ads and logs through Debug.Log what it would show.
using UnityEngine;

namespace Velveria
{
    public class GDAdsManager : IAdsManager
    {
        public static readonly GDAdsManager Instance = new GDAdsManager();

        public bool IsBannerShown { get; private set; }

        public void ShowBanner()
        {
            IsBannerShown = true;
            Debug.Log("Ads: banner shown");
        }

        public void HideBanner()
        {
            IsBannerShown = false;
            Debug.Log("Ads: banner hidden");
        }

        public void ShowInter()
        {
            Debug.Log("Ads: interstitial shown");
        }

        /// <summary>
        /// Shows an interstitial for the named action, e.g. "win" or "pause".
        /// </summary>
        public void Action(string name)
        {
            Debug.Log("Ads: action " + name);
            ShowInter();
        }
    }
}
