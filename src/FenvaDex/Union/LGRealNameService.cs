using System;

#if !UNITY_EDITOR&&UNITY_ANDROID
using UnityEngine;
#endif


namespace FenvaDex.Union
{
    /// <summary>
    /// 实名认证相关服务。
    /// </summary>
    public class LGRealNameService : Singeton<LGRealNameService>
    {
        private LGAbsRealName _lgAbsRealName;

        public LGRealNameService()
        {
            _lgAbsRealName = new LGAndroidRealName();
        }

        public void Init()
        {
            _lgAbsRealName.Init();
        }


        public void CheckDeviceRealName(Action<bool, bool> onSuccess = null, Action<int, string> onFail = null)
        {
            if (_lgAbsRealName!=null)
            {
                _lgAbsRealName.CheckDeviceRealName(onSuccess,onFail);
                return;
            }
            throw new NotImplementedException();
        }

        public void RealNameAuth()
        {
            if (_lgAbsRealName!=null)
            {
                _lgAbsRealName.RealNameAuth();
                return;
            }
            throw new NotImplementedException();
        }

       

        public void Dispose()
        {
            if (_lgAbsRealName!=null)
            {
                _lgAbsRealName.Dispose();
                return;
            }
            throw new NotImplementedException();
        }
    }
}
