/*
 * Base contract for APM backends: report exception stack traces, trigger a crash, add key/value
 * tags, and release resources through Dispose.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class LGAbsApm : IDisposable
    {
        public abstract void ReportException(string stackTrace);

        public abstract void TriggerCrash();

        public abstract void AddApmTags(string key, string value);

        public abstract void Dispose();
    }
}
