using System;
using System.Windows.Forms;

namespace SIR
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, otherwise it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            // Stays empty when there is no activation data, so MainForm gets an empty string,
            // never null.
            string defaultformname = "";

            //DETECT if the user started the app. from the shortcut (automatically created if the app. is launched from
            //a network share).  The AppDomain will normally provide the foot print of the "activation context" data in the
            //ActivationArguments property.
            if ((System.AppDomain.CurrentDomain.SetupInformation.ActivationArguments != null) && 
                (System.AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData != null) && 
                (System.AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData.Length > 0))
            {
                // Only the first activation entry is used; any others are ignored.
                defaultformname = System.AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData[0];
            }

            Application.Run(new MainForm(defaultformname));
        }
    }
}
