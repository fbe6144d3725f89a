using System;
using System.Windows.Forms;

namespace SIR
{
	/// <summary>
	/// Interacción con el usuario en la pantalla principal.
	/// </summary>
    public partial class MainForm : Form
    {
		/// <summary>
		/// Static initializer for global fields.
		/// </summary>
        static MainForm() {
            configManager = null;
            inspectionWorkingDate = 0;
            currentInspectionRow = 0;
            previousInspectionRow = 0;
            // Taking the first of this month, adding one month and subtracting one day gives its
            // last day, whether the month has 28, 30 or 31 days.
            currentMonthCloseDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            inspectionChangesExist = false;
            registerInspectionChanges = false;
			MainForm.priorityChanged = false;
			MainForm.statusChanged = false;
            inspectionsUpdateOnly = false;
        }
	}
}
