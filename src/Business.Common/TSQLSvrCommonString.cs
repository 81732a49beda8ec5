using System;
using System.Globalization;

namespace Torritix.Tuning.SQLSvr.Business.Common
{
    public static class TSQLSvrCommonString
    {
        /// <summary>
        /// The engine's date text, such as "2026-01-02 03:04:05", to a DateTime.
        /// </summary>
        public static DateTime EngineTimeToDateTime(string aTime)
        {
            return DateTime.Parse(aTime, CultureInfo.InvariantCulture);
        }
    }
}
