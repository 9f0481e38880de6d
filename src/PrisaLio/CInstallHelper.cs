using System.Configuration.Install;
using System.Runtime.InteropServices;

namespace PrisaLio
{
    /// <summary>
    /// A .Net install helper class used to create custom
    /// install actions to aid in com registration.
    /// </summary>
    [ComVisible(false)]
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class CInstallHelper : Installer
    {
        /// <summary>
        /// The class constructor.
        /// </summary>
        public CInstallHelper()
        {
        }

        #region Installer Overrides
        /// <summary>
        /// Called by .Net when performing an install.  Performs
        /// com registration for our assemblies after the assemblies 
        /// have already been installed to their target location.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            // Always call the base install first.
            base.Install(stateSaver);

            // Create the registration services object
            RegistrationServices regService = new RegistrationServices();

            // Register our assembly with normal settings/behavior
            bool result = regService.RegisterAssembly(this.GetType().Assembly,
                                                        AssemblyRegistrationFlags.SetCodeBase);

            // If registration failed, set flag to abort install
            if (!result) 
            {
                // Throwing InstallException makes the installer roll back the whole install
                // instead of leaving files that have no COM registration.
                throw new InstallException("Failed To Register for COM");
            }
        }

        /// <summary>
        /// Called by .Net when performing an uninstall.  Performs
        /// com unregistration for our assemblies before the assemblies 
        /// have actually been removed from their target location.
        /// </summary>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            // Always call the bases Unistall first
            base.Uninstall(savedState);

            // Create the registration services object
            RegistrationServices regService = new RegistrationServices();

            // Unregister our assemblies COM components
            bool result = regService.UnregisterAssembly(this.GetType().Assembly);

            // If unregister failed, set flags to abort uninstall
            if (!result) 
            {
                // Throwing here stops the uninstall, so files are not removed while their COM
                // entries still point to them.
                throw new InstallException("Failed To Unregister for COM");
            }
        }
        #endregion
    }
}
