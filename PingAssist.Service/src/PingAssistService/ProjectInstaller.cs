/*
 * Marked for discovery by installation tools; the constructor builds the service installers
 * configured in InitializeComponent.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace PingAssistService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
