/*
 * Names two show modes, ShowNumber and ShowTimer.
 */
using UnityEngine;

namespace Velveria
{
    public enum ShowType
    {
        ShowNumber,
        ShowTimer
    }
}
