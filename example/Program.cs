using System;
using System.Windows.Forms;
using SDKTYPELIBLib;
using ZenbeFen.AboutBox;

namespace AboutBoxHost
{
    /// <summary>
    /// Does the host's part: hands the about box an SDK manager and shows it in a window.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The arguments are the DD information's data path and DTM version; with none, the
        /// manager has no DD information.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            object oDDInformation = args.Length >= 2 ? new SDKDDInformationClass(args[0], args[1]) : null;
            DorbeRo oAboutBox = new DorbeRo();
            oAboutBox.Initialize(new SDKManagerClass(oDDInformation));

            Form oForm = new Form();
            oForm.ClientSize = oAboutBox.Size;
            oForm.Controls.Add(oAboutBox);
            Application.Run(oForm);
        }
    }
}
