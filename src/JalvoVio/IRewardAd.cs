using System;

namespace JalvoVio
{
    /// <summary>
    /// A rewarded video network; the callback gets true only when the video was watched to the end.
    /// </summary>
    public interface IRewardAd
    {
        bool IsReady { get; }

        void InitializeAndRequest(string id, string placementId);

        void ShowRewardAd(Action<bool> onFinishCallback);
    }
}
