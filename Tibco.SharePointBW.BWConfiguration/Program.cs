using System;
using System.Windows.Forms;
using Tibco.SharePointBW.BWConfiguration.Management;

namespace Tibco.SharePointBW.BWConfiguration
{
    static class Program
    {
        /// <summary>
        /// The Windows Forms UI thread must run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new IndexForm());
        }
    }
}
