// Stand-in for Verifide.ServiceUtils, an outside installer helper that sets a Windows service's
// recovery options (failure actions, fail-count reset) and starts it after install. Linux has no
// service control manager for these, so this keeps the values the installer sets and nothing more.
using System.Collections.Generic;
using System.ServiceProcess;

namespace Verifide.ServiceUtils
{
    public enum RecoverAction
    {
        Restart = 1
    }

    public class FailureAction
    {
        public RecoverAction Type;
        public int Delay;

        public FailureAction(RecoverAction type, int delay)
        {
            Type = type;
            Delay = delay;
        }
    }

    public class ServiceInstallerEx : ServiceInstaller
    {
        public int FailCountResetTime;
        public List<FailureAction> FailureActions = new List<FailureAction>();
        public bool StartOnInstall;
    }
}
