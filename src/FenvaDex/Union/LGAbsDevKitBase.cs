using System;

namespace FenvaDex.Union
{
    
    /// <summary>
    /// 第三方平台开发套件
    /// </summary>
    public abstract class LGAbsDevKitBase : IDisposable
    {
        //-------------------------------------基础功能方法--------------------------------------
        //-------------------------------------DevKitBaseService--------------------------------------
        
        /// <summary>
        /// 检测输入信息是否合法
        /// </summary>
        /// <param name="sensitiveWords"> 需要检测的具体内容</param>
        /// <param name="verifyResult"> 检测结果 </param>
        public abstract void VerifySensitiveWords(string sensitiveWords, Action<SensitiveWordsEnum> verifyResult);
        
        /// <summary>
        /// 使用系统浏览器打开落地页 CN 安卓
        /// </summary>
        /// <param name="url"> 要打开的具体内容</param>
        public abstract void Android_StartBrowser(string url);
        
        /// <summary>
        /// 注册DeepLinkInner回调 CN 安卓
        /// </summary>
        /// <param name="deeplinkFromInnerCallback"> DeepLink 回调</param>
        public abstract void Android_RegisterDeepLinkInnerCallBack(Action<string> deeplinkFromInnerCallback);
        
        /// <summary>
        /// 【用户协议】
        /// </summary>
        public abstract void OpenUserProtocol();
        
        /// <summary>
        /// 【隐私协议】
        /// </summary>
        public abstract void OpenPrivacyProtocol();
        
        /// <summary>
        /// 【儿童隐私协议】根据需求调用
        /// </summary>
        public abstract void OpenIdentifyProtocol();
        
        /// <summary>
        /// Implementations decide what to release; callers go through LGDevKitBaseService.Dispose.
        /// </summary>
        public abstract void Dispose();
        
    }
}
