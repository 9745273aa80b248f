using ApiV0Log = Ralsaza.Client.ApiV0.Model.Passage.DoormanLog;
using Ralsaza.Client.ApiV0.Model.Passage;

namespace Ralsaza.Client.ApiV1.Model.Passage
{
    public static class LogExtensions
    {
        /// <summary>
        /// Worded as for API 0 logs: "HH:mm" today, "Yesterday, HH:mm", else "yyyyMMdd, HH:mm".
        /// </summary>
        public static string GetTime(this DoormanLog log)
        {
            return new ApiV0Log { Time = log.Time }.GetTime();
        }
    }
}
