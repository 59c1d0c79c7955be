/*
 * Singleton float-ball facade over an LGAndroidFloatBall created in the constructor. Every method
 * forwards to it and returns, or throws NotImplementedException if the field is null.
 */
using System;

namespace FenvaDex.Union
{
    public class LGFloatBallService : Singeton<LGFloatBallService>
    {
        private LGAbsFloatBall _absFloatBall;

        public LGFloatBallService()
        {
            _absFloatBall = new LGAndroidFloatBall();
        }
        
        
        /// <summary>
        /// Returns as soon as the work is posted to the Android UI thread; onRewardCallback fires
        /// later, if at all.
        /// </summary>
        public void TryShowAdVolumeInRewardVideoScene(Action onRewardCallback)
        {
            if (_absFloatBall != null)
            {
               _absFloatBall.TryShowAdVolumeInRewardVideoScene(onRewardCallback); 
               return;
            }
            throw new NotImplementedException();
        }

        public void ExitAdVolumeMode()
        {
            if (_absFloatBall != null)
            {
               _absFloatBall.ExitAdVolumeMode(); 
               return;
            }
            throw new NotImplementedException();
        }
        
        
        public void CreateBall()
        {
            if (_absFloatBall != null)
            {
               _absFloatBall.CreateBall(); 
               return;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// x and y go unchanged to the Java createBall overload that takes the activity plus two
        /// ints.
        /// </summary>
        public void CreateBall(int x, int y)
        {
            if (_absFloatBall != null)
            {
               _absFloatBall.CreateBall(x,y); 
               return;
            }
            throw new NotImplementedException();
        }


        public void Dispose()
        {
            if (_absFloatBall != null)
            {
               // LGAndroidFloatBall.Dispose has an empty body, so this releases nothing, and the
               // field stays set afterwards.
               _absFloatBall.Dispose(); 
               return;
            }
            throw new NotImplementedException();
        }
    }
}
