/*
 * Lists the ad banner sizes that can be chosen.
 */
using UnityEngine;

namespace Velveria
{
    public enum AdBannerSize
    {
        Banner,
        MediumRectangle,
        IABBanner,
        Leaderboard,
        SmartBanner
    }
}
