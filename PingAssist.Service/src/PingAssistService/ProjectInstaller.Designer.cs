using System.ServiceProcess;

namespace PingAssistService
{
    partial class ProjectInstaller
    {
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
        private Verifide.ServiceUtils.ServiceInstallerEx serviceInstaller;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller = new Verifide.ServiceUtils.ServiceInstallerEx();
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.Description = "Ping Assist Software";
            this.serviceInstaller.FailCountResetTime = 345600;
            this.serviceInstaller.FailureActions.Add(
                new Verifide.ServiceUtils.FailureAction(
                    Verifide.ServiceUtils.RecoverAction.Restart, 0));
            this.serviceInstaller.FailureActions.Add(
                new Verifide.ServiceUtils.FailureAction(
                    Verifide.ServiceUtils.RecoverAction.Restart, 0));
            this.serviceInstaller.FailureActions.Add(
                new Verifide.ServiceUtils.FailureAction(
                    Verifide.ServiceUtils.RecoverAction.Restart, 0));
            this.serviceInstaller.StartOnInstall = true;
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.ServiceName = "PingAssist";
            this.serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller});
        }
    }
}
