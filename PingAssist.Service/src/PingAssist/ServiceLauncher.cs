/*
 * Entry point that hands one PingAssist instance to the Windows service host, which then drives
 * its start and stop.
 */
using System.ServiceProcess;
using System.Configuration.Install;
using RSA_Lib;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Data.SqlClient;
using System.Net.NetworkInformation;

namespace PingAssist
{
    static class ServiceLauncher
    {
        static void Main()
        {
            
            ServiceBase[] ServicesToRun;

 
            ServicesToRun = new ServiceBase[]
            { 
                new PingAssist() 
            };

            // Blocks until the Service Control Manager stops the services in the array.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
