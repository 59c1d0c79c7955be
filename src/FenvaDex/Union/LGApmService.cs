/*
 * Singleton APM facade. It holds one LGAndroidApm created in its constructor and forwards the
 * report, crash, tag and dispose calls to it.
 */
using System;

namespace FenvaDex.Union
{
    public class LGApmService : Singeton<LGApmService>
    {
        private LGAbsApm _lgAbsApm;

        public LGApmService()
        {
            // The backend is chosen here with no platform check, so creating the service always
            // constructs the Android implementation.
            _lgAbsApm = new LGAndroidApm();
        }

        public void ReportException(string stackTrace)
        {
            // Every public method follows this pattern: it delegates and returns when the backend
            // is set, and otherwise throws NotImplementedException.
            if (_lgAbsApm!=null)
            {
                _lgAbsApm.ReportException(stackTrace);
                return;
            }
            throw new NotImplementedException();
        
        }

        public void TriggerCrash()
        {
            if (_lgAbsApm!=null)
            {
                _lgAbsApm.TriggerCrash();
                return;
            }
            throw new NotImplementedException();
        }

        public void AddApmTags(string key, string value)
        {
            if (_lgAbsApm!=null)
            {
                _lgAbsApm.AddApmTags(key, value);
                return;
            }
            throw new NotImplementedException();
        }
        
        public void Dispose()
        {
            if (_lgAbsApm!=null)
            {
                _lgAbsApm.Dispose();
                return;
            }
            throw new NotImplementedException();
        }
    }
}
