/*
 * Each test joins a box to its host through Initialize, shows it in a Form, and finds labels by
 * the names GenericAboutBox gives them: "lbl" plus the row name for the caption, the same plus
 * "Value" for the value, and "lblMeta1" to "lblMeta3". The tests check the text and visibility
 * DorbeRo chooses, the class-version fallback, and its COM unregister function.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using SDKTYPELIBLib;
using Xunit;
using ZenbeFen.AboutBox;

namespace ZenbeFen.AboutBox.Tests
{
    public class AboutBoxTests
    {
        /// <summary>
        /// The version OnInitialized falls back to for DorbeRo, since it reads the assembly of the
        /// runtime type.
        /// </summary>
        private static readonly string strClassVersion = typeof(DorbeRo).Assembly.GetName().Version.ToString();

        /// <summary>
        /// DD information whose DtmVersion read fails as a COM call does.
        /// </summary>
        private class FailingDDInformation : ISDKDDInformation3
        {
            public string DataPath => @"C:\DTM\Data\ab0102";
            /// <summary>
            /// Reading this property throws, so any version lookup that touches it fails.
            /// </summary>
            public string DtmVersion => throw new COMException("DtmVersion");
        }

        /// <summary>
        /// Joins the box to its host as the host does, shows it in a Form and hands it to the check.
        /// </summary>
        private static void Show(GenericAboutBox oBox, object oDDInformation, Action<Control.ControlCollection> check)
        {
            // Initialize lays out all labels at once, so they exist before the Form is shown.
            oBox.Initialize(new SDKManagerClass(oDDInformation));
            using (Form oForm = new Form())
            {
                oForm.Controls.Add(oBox);
                oForm.Show();
                // The check gets the box's own collection; c.Owner is the box, so Name and Width
                // are the box's.
                check(oBox.Controls);
            }
        }

        [Fact]
        public void AboutBoxShowsTheRowsAndTextDorbeRoChooses()
        {
            var oInfo = new SDKDDInformationClass(@"C:\DTM\Data\ab0102", "1.2.3");
            int iPlainWidth = 0;
            // With no added width the plain box is 120 + 200 + 2 * 8 = 336 pixels wide, the
            // baseline for the width check below.
            Show(new GenericAboutBox(), oInfo, c => iPlainWidth = c.Owner.Width);
            Show(new DorbeRo(), oInfo, c =>
            {
                Assert.Equal("VELRERIOAboutBox", c.Owner.Name);
                Assert.Equal(new[] { "DT:", "FF0102" }, new[] { c["lblDTM"].Text, c["lblDTMValue"].Text });
                Assert.Equal(new[] { "Version:", "1.2.3" }, new[] { c["lblDevice"].Text, c["lblDeviceValue"].Text });
                Assert.Equal("ZenbeFen GmbH", c["lblManufacturerValue"].Text);
                Assert.Equal("DTM", c["lblClassificationValue"].Text);
                foreach (string strRow in new[] { "Manufacturer", "Device", "Classification", "DTM" })
                    Assert.True(c["lbl" + strRow].Visible && c["lbl" + strRow + "Value"].Visible, strRow);
                foreach (string strRow in new[] { "Compile", "DDVersion" })
                    Assert.False(c["lbl" + strRow].Visible || c["lbl" + strRow + "Value"].Visible, strRow);
                Assert.EndsWith(DateTime.Now.ToString("yyyy"), c["lblMeta1"].Text);
                Assert.Equal("DTMStudio (R)", c["lblMeta2"].Text);
                Assert.StartsWith("(c) 1999-", c["lblMeta3"].Text);
                Assert.Equal(iPlainWidth + 40, c.Owner.Width);
            });
        }

        [Fact]
        public void DDInformationWithoutTheNewerInterfaceShowsTheClassVersion()
        {
            // Null DD information leaves both version rows on the class version.
            Show(new DorbeRo(), null, c =>
            {
                Assert.Equal(strClassVersion, c["lblDTMValue"].Text);
                Assert.Equal(strClassVersion, c["lblDeviceValue"].Text);
            });
        }

        [Fact]
        public void FailingDtmVersionReadKeepsTheClassVersion()
        {
            Show(new DorbeRo(), new FailingDDInformation(), c =>
            {
                Assert.Equal(strClassVersion, c["lblDeviceValue"].Text);
                // The device row falls back, but the DTM value does not depend on DtmVersion.
                Assert.Equal("FF0102", c["lblDTMValue"].Text);
            });
        }

        [Fact]
        public void UnregisteringRemovesTheControlsClassKey()
        {
            string strKeyName = @"CLSID\" + typeof(DorbeRo).GUID.ToString("B");
            // Creates the key first, so the check shows the unregister function removed it.
            Registry.ClassesRoot.CreateSubKey(strKeyName + @"\Control").Close();

            // Single fails the test unless exactly one static non-public method carries the
            // attribute.
            MethodInfo oUnregister = typeof(DorbeRo).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.IsDefined(typeof(ComUnregisterFunctionAttribute)));
            oUnregister.Invoke(null, new object[] { typeof(DorbeRo) });

            // The whole CLSID key must be gone, not only its Control subkey.
            Assert.Null(Registry.ClassesRoot.OpenSubKey(strKeyName));
        }
    }
}
