/*
 * Internal contract for an ads manager: show and hide a banner, plus ShowInter.
 */
using UnityEngine;

namespace Velveria
{
    internal interface IAdsManager
    {
        void ShowBanner();
        void HideBanner();
        void ShowInter();
    }
}
