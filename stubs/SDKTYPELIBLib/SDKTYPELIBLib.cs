// Stand-in for SDKTYPELIBLib, the interop library of the device type manager SDK's COM runtime,
// the host that hands the about box its data. It holds only the members the about box calls,
// and each class returns exactly what its caller handed to its constructor.
namespace SDKTYPELIBLib
{
    /// <summary>
    /// The SDK manager the host hands to the about box.
    /// </summary>
    public interface ISDKManager
    {
        object DDInformation { get; }
    }

    /// <summary>
    /// The DD information of the device type, in its newer form.
    /// </summary>
    public interface ISDKDDInformation3
    {
        string DataPath { get; }
        string DtmVersion { get; }
    }

    public class SDKManagerClass : ISDKManager
    {
        public SDKManagerClass(object oDDInformation)
        {
            DDInformation = oDDInformation;
        }

        public object DDInformation { get; }
    }

    public class SDKDDInformationClass : ISDKDDInformation3
    {
        public SDKDDInformationClass(string strDataPath, string strDtmVersion)
        {
            DataPath = strDataPath;
            DtmVersion = strDtmVersion;
        }

        public string DataPath { get; }
        public string DtmVersion { get; }
    }
}
