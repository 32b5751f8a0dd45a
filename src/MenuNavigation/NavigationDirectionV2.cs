using System;

namespace MenuNavigation
{
    /// <summary>
    /// The eight 45-degree sectors of the remote's touch surface (AppleRemoteTouch), counter-clockwise
    /// from +x, as flags; NN, WW, SS and EE are the two sectors around each axis.
    /// </summary>
    [Flags]
    public enum NavigationDirectionV2
    {
        NONE = 0,
        ENE = 1,
        NEN = 2,
        NWN = 4,
        WNW = 8,
        WSW = 16,
        SWS = 32,
        SES = 64,
        ESE = 128,
        NN = NEN | NWN,
        WW = WNW | WSW,
        SS = SWS | SES,
        EE = ESE | ENE
    }
}
