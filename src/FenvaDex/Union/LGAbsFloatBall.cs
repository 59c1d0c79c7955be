using System;

namespace FenvaDex.Union
{
    /// <summary>
    /// 浮球实现的功能
    /// </summary>
    public abstract class LGAbsFloatBall
    {
        /// <summary>
        /// 尝试在激励视频场景下调起音量控制浮球
        /// </summary>
        /// <param name="onRewardCallback">广告奖励回调</param>
        public abstract void TryShowAdVolumeInRewardVideoScene(Action onRewardCallback);

        /// <summary>
        /// 退出音量控制浮球
        /// </summary>
        public abstract void ExitAdVolumeMode();
        
        /// <summary>
        /// Creates a ball.
        /// </summary>
        public abstract void CreateBall();
        
        /// <summary>
        /// Creates a ball.
        /// </summary>
        public abstract void CreateBall(int x,int y);
        
        
        /// <summary>
        /// Implementations release native resources; the Android one holds none.
        /// </summary>
        public abstract void Dispose();



    }
}
