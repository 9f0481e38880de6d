using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SDKTYPELIBLib;

namespace ZenbeFen.AboutBox
{
    /// <summary>
    /// Lays out the about box: six rows of caption and value, each shown or hidden by its setting,
    /// and the meta information below them. Derived classes feed it text, versions and visibility.
    /// </summary>
    public class GenericAboutBox : System.Windows.Forms.UserControl
    {
        #region Layout Constants

        private const int iMargin = 8;
        private const int iLabelWidth = 120;
        private const int iValueWidth = 200;
        private const int iRowHeight = 20;

        #endregion

        #region Settings

        private ISDKManager m_oSDKManager;
        private bool m_bManufacturerVisible = true;
        private bool m_bDeviceVisible = true;
        private bool m_bClassificationVisible = true;
        private bool m_bDTMVisible = true;
        private bool m_bCompileVisible = true;
        private bool m_bDDVersionVisible = true;
        private int m_iAdditionalWidth = 0;

        /// <summary>
        /// The SDK manager the host handed to Initialize.
        /// </summary>
        protected ISDKManager SDKManager
        {
            get { return m_oSDKManager; }
        }

        protected void SetManufacturerVisibility(bool bVisible) { m_bManufacturerVisible = bVisible; }
        protected void SetDeviceVisibility(bool bVisible) { m_bDeviceVisible = bVisible; }
        protected void SetClassificationVisibility(bool bVisible) { m_bClassificationVisible = bVisible; }
        protected void SetDTMVisibility(bool bVisible) { m_bDTMVisible = bVisible; }
        protected void SetCompileVisibility(bool bVisible) { m_bCompileVisible = bVisible; }
        protected void SetDDVersionVisibility(bool bVisible) { m_bDDVersionVisible = bVisible; }

        /// <summary>
        /// Widens the value column, and so the whole box, by this many pixels.
        /// </summary>
        protected void SetAboutBoxAdditionalWidth(int iAdditionalWidth) { m_iAdditionalWidth = iAdditionalWidth; }

        #endregion

        #region Host Entry

        /// <summary>
        /// Called by the host: keeps its SDK manager and lays out the about box.
        /// </summary>
        public void Initialize(ISDKManager oSDKManager)
        {
            m_oSDKManager = oSDKManager;
            OnInitialized();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Lays out the rows and the meta information using the current settings.
        /// </summary>
        protected virtual void OnInitialized()
        {
            Assembly oAssembly = GetType().Assembly;
            string strClassVersion = oAssembly.GetName().Version.ToString();
            string strDeviceTypeVersion, strDTMVersion;
            if (!GetDeviceTypeVersion(out strDeviceTypeVersion))
                strDeviceTypeVersion = strClassVersion;
            if (!GetDTMVersion(out strDTMVersion))
                strDTMVersion = strClassVersion;

            SuspendLayout();
            int iTop = iMargin;
            AddRow("Manufacturer", "Manufacturer:", oAssembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company, m_bManufacturerVisible, ref iTop);
            AddRow("Device", GetDeviceTypeVersionLabel(), strDeviceTypeVersion, m_bDeviceVisible, ref iTop);
            AddRow("Classification", "Classification:", oAssembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description, m_bClassificationVisible, ref iTop);
            AddRow("DTM", GetDTMVersionLabel(), strDTMVersion, m_bDTMVisible, ref iTop);
            AddRow("Compile", "Compiled:", File.GetLastWriteTime(oAssembly.Location).ToString(), m_bCompileVisible, ref iTop);
            AddRow("DDVersion", "DD Version:", strClassVersion, m_bDDVersionVisible, ref iTop);

            int iWidth = iLabelWidth + iValueWidth + m_iAdditionalWidth;
            string strMeta1, strMeta2, strMeta3;
            if (GetMetaInfo(out strMeta1, out strMeta2, out strMeta3))
            {
                iTop += iRowHeight;
                int iMeta = 1;
                foreach (string strMeta in new[] { strMeta1, strMeta2, strMeta3 })
                {
                    Controls.Add(new Label { Name = "lblMeta" + iMeta++, Text = strMeta, Left = iMargin, Top = iTop, Width = iWidth, Height = iRowHeight });
                    iTop += iRowHeight;
                }
            }

            Size = new System.Drawing.Size(iWidth + 2 * iMargin, iTop + iMargin);
            ResumeLayout();
        }

        /// <summary>
        /// Adds one row: the caption label "lbl" + strRow and the value label "lbl" + strRow + "Value".
        /// A hidden row takes no space.
        /// </summary>
        private void AddRow(string strRow, string strCaption, string strValue, bool bVisible, ref int iTop)
        {
            Controls.Add(new Label { Name = "lbl" + strRow, Text = strCaption, Left = iMargin, Top = iTop, Width = iLabelWidth, Height = iRowHeight, Visible = bVisible });
            Controls.Add(new Label { Name = "lbl" + strRow + "Value", Text = strValue, Left = iMargin + iLabelWidth, Top = iTop, Width = iValueWidth + m_iAdditionalWidth, Height = iRowHeight, Visible = bVisible });
            if (bVisible)
                iTop += iRowHeight;
        }

        #endregion

        #region Overridable Methods

        /// <summary>
        /// Returns the three meta strings shown under the rows, and whether there are any.
        /// </summary>
        protected virtual bool GetMetaInfo(out string strMeta1, out string strMeta2, out string strMeta3)
        {
            strMeta1 = strMeta2 = strMeta3 = "";
            return false;
        }

        /// <summary>
        /// Returns the DTM version in place of the class version, and whether there is one.
        /// </summary>
        protected virtual bool GetDTMVersion(out string strDTMVersion)
        {
            strDTMVersion = "";
            return false;
        }

        /// <summary>
        /// Returns the device type version in place of the class version, and whether there is one.
        /// </summary>
        protected virtual bool GetDeviceTypeVersion(out string strDeviceTypeVersion)
        {
            strDeviceTypeVersion = "";
            return false;
        }

        /// <summary>
        /// Returns the caption of the DTM row.
        /// </summary>
        protected virtual string GetDTMVersionLabel()
        {
            return "Device Information:";
        }

        /// <summary>
        /// Returns the caption of the device row.
        /// </summary>
        protected virtual string GetDeviceTypeVersionLabel()
        {
            return "Installed Version:";
        }

        #endregion
    }
}
