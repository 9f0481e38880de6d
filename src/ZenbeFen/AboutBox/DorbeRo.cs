using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Reflection;
using SDKTYPELIBLib;

namespace ZenbeFen.AboutBox
{
    /// <summary>
    /// Base class supplies the about box layout. This class only feeds it text, versions and field
    /// visibility, and registers it as a COM control.
    /// </summary>
    public class DorbeRo : GenericAboutBox
    {

        #region Constructor

        public DorbeRo()
        {
            InitializeComponent();
        }

        #endregion

        #region Class Registration for Assembly Installation
      
        // This is a COM registration function. For a description of what this code needs to do, see
        // http://support.microsoft.com/support/kb/articles/Q217/4/31.ASP
        [System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
        static private void ComRegister(Type t)
        {
            // Get CLSID For Our Class
            string sKeyName = string.Format(@"CLSID\{0}", t.GUID.ToString("B"));

            // Open The SubKey With That Name
            using (RegistryKey rk = Registry.ClassesRoot.OpenSubKey(sKeyName, true))
            {
                // Add Control SubKey
                rk.CreateSubKey("Control").Close();

                // Add MiscStatus Key (Stock Value)
                using (RegistryKey rk2 = rk.CreateSubKey("MiscStatus"))
                {
                    // The MiscStatus value is kept as a string because it is written as the
                    // default value of the key.
                    rk2.SetValue("", "131457");
                }

                // Add TypeLib Key (Value Of Lib Id)
                using (RegistryKey rk2 = rk.CreateSubKey("TypeLib"))
                {
                    // The TypeLib default value must be the type library GUID of the containing
                    // assembly, in braced form, so COM clients can find the library for this
                    // control.
                    Guid gTypeLibGuid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    rk2.SetValue("", gTypeLibGuid.ToString("B"));
                }

                // Add Version Key (Value Of Version)
                using (RegistryKey rk2 = rk.CreateSubKey("Version"))
                {
                    Version oVersion = t.Assembly.GetName().Version;
                    string strVersionNumber = string.Format("{0}.{1}", oVersion.Major, oVersion.Minor);
                    // Prevent Version "0.0", as it produces an error when TestStand tries to load this if-module
                    if (strVersionNumber == "0.0")
                        strVersionNumber = "1.0";

                    // This runs after the CLSID key exists, because OpenSubKey above returns the
                    // key that registration has already created for this type.
                    rk2.SetValue("", strVersionNumber);
                }
            }
        }

        // This is a COM registration function. For a description of what this code needs to do, see
        // http://support.microsoft.com/support/kb/articles/Q217/4/31.ASP
        [System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
        static private void ComUnregister(Type t)
        {

            // Get CLSID For Our Class
            string sKeyName = @"CLSID\{" + t.GUID.ToString()+ "}";

            // Delete Our Key
            Registry.ClassesRoot.DeleteSubKeyTree(sKeyName);
        }

        #endregion

        #region Override Methods For Customization

        /// <summary>
        /// You retrieve Metainformation with this callback. The strings are shown in the lower Section of the AboutBox.
        /// </summary>
        /// <param name="strMeta1"></param>
        /// <param name="strMeta2"></param>
        /// <param name="strMeta3"></param>
        /// <returns></returns>
        protected override bool GetMetaInfo(out string strMeta1, out string strMeta2, out string strMeta3)
        {
            // In the following strings you can use all of the formatting attributes of a .NET System.String
            string strYear = DateTime.Now.ToString("yyyy");
            strMeta1 = "This DTM was developed by ZenbeFen (c) " + strYear;
            strMeta2 = "DTMStudio (R)";
            strMeta3 = "(c) 1999-" + strYear + " ZenbeFen GmbH";

            return true;
        }

        /// <summary>
        /// This is a replacement for the actual DTM version or DD version in the
        /// AboutBox if these cannot be controlled by the class version number.
        /// </summary>
        /// <param name="strDTMVersion"></param>
        /// <returns></returns>
        protected override bool GetDTMVersion(out string strDTMVersion)
        {
            // The method returns false when the DD information does not expose the newer
            // interface, so the base class keeps its own value.
            bool bRet = false;
            strDTMVersion = "";

            // We use the DataPath property as a temporary replacement for the DTM Version as there is no GUI DTM Version Property yet
            ISDKDDInformation3 oSDKInfo = base.SDKManager.DDInformation as ISDKDDInformation3;            
            if (oSDKInfo != null)
            {
                // This is the last path segment with its first two characters dropped. For
                // example, "...\\ab0102" gives "FF0102". A path shorter than the offset throws.
                strDTMVersion = oSDKInfo.DataPath;
                strDTMVersion = "FF" + strDTMVersion.Substring(strDTMVersion.LastIndexOf(@"\")+3);
                bRet = true;
            }
            return bRet;
        }

        #endregion

        #region Visual Studio Designer Control

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            // 
            // DorbeRo
            // 
			this.Name = "VELRERIOAboutBox";
		}

        #endregion

        #region Visibility Behavior
        /// <summary>
        /// This method activates the visibility of all controls.
        /// All visibility items can be must be modified to correctly display
        /// the information actual version of the AboutBox.
        /// </summary>
        protected override void OnInitialized()
        {
            // Show DTM specific fields
            base.SetManufacturerVisibility(true);
            // Manufacturer, device, classification and DTM rows stay visible because the overrides
            // below fill them.
            base.SetDeviceVisibility(true);
            base.SetClassificationVisibility(true);
            base.SetDTMVisibility(true);

            // We have no DD, so make the DD labels and fields invisible
            base.SetCompileVisibility(false);
            // Both DD related rows are hidden together, so no empty compile or DD version field is
            // shown.
            base.SetDDVersionVisibility(false);

            // The extra width must be set before base.OnInitialized, which lays out the dialog
            // using the current settings.
            base.SetAboutBoxAdditionalWidth(40);
            base.OnInitialized();
        }

        /// <summary>
        /// This function returns the Caption of the DTM information, which in TestStand is "Device Information:"
        /// </summary>
        /// <returns></returns>
        protected override string GetDTMVersionLabel()
        {
            // The label text is kept short to fit the label column at the chosen width.
            return "DT:";
        }

        /// <summary>
        /// This function returns the Caption of the DT version information, which in TestStand is "Installed Version:"
        /// </summary>
        /// <returns></returns>
        protected override string GetDeviceTypeVersionLabel()
        {
            return "Version:";
        }
       
        /// <summary>
        /// This is a replacement for the actual DD version in the
        /// AboutBox if these cannot be controlled by the class version number.
        /// </summary>
        /// <param name="strDeviceTypeVersion"></param>
        /// <returns></returns>
        protected override bool GetDeviceTypeVersion(out string strDeviceTypeVersion)
        {
        	// The out parameter is assigned on every path, including the catch path, as C#
        	// requires before returning.
        	bool retVal = false;

            try
            {
                strDeviceTypeVersion = "";
                // A failing COM call to SDKManager is swallowed here. The caller then sees an
                // empty string and false.
                ISDKDDInformation3 oSDKinfo = base.SDKManager.DDInformation as ISDKDDInformation3;
                if (oSDKinfo != null)
                {
                    // The result is true only when the interface cast succeeds. The version string
                    // is passed through unchanged.
                    strDeviceTypeVersion = oSDKinfo.DtmVersion;
                    retVal = true;
                }
            }
            catch
            {
                strDeviceTypeVersion = "";
            }

            return retVal;
        }
        #endregion

    }
}
