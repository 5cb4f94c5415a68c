using System;
using System.Windows.Forms;

namespace PingAssist
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
