// Stands in for the Java class com.ss.union.game.sdk.core.LGSDKDevKit on the publisher SDK's
// Android side, which is not rebuilt here. It hands out the SDK's services.
using com.ss.union.game.sdk.core.realName;

namespace com.ss.union.game.sdk.core
{
    public class LGSDKDevKit
    {
        public static RealNameManager getRealNameManager()
        {
            return new RealNameManager();
        }

        public static AddedService getAddedService()
        {
            return new AddedService();
        }

        public static DeviceInfoService getDeviceInfoService()
        {
            return new DeviceInfoService();
        }
    }

    // The value-added service; nothing in the game calls into it.
    public class AddedService
    {
    }

    // The device-info service; nothing in the game calls into it.
    public class DeviceInfoService
    {
    }
}
