using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SIR.Tests
{
    /// <summary>
    /// Answers the modal dialogs that a handler shows, in turn, from a timer that ticks inside their
    /// message loops: a file dialog gets the next path and is accepted, a message box is closed with
    /// the next DialogResult (OK when none is given) and its text is kept in Messages.
    /// </summary>
    sealed class ModalDialogs : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly Queue<object> answers;
        private readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Messages = new List<string>();

        public ModalDialogs(params object[] answers)
        {
            this.answers = new Queue<object>(answers);
            timer.Tick += Answer;
            timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", Private).GetValue(form));
                    form.DialogResult = answers.Count > 0 && answers.Peek() is DialogResult ? (DialogResult)answers.Dequeue() : DialogResult.OK;
                }
                else if (form.GetType().Name == "DialogForm" && answers.Count > 0 && answers.Peek() is string)
                {
                    ChooseFile(form, (string)answers.Dequeue());
                }
            }
        }

        /// <summary>
        /// Accepts Mono's file dialog with a file name: the second plain ComboBox holds the name,
        /// the second Button accepts.
        /// </summary>
        public static void ChooseFile(Form dialog, string path)
        {
            dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
            dialog.Controls.OfType<Button>().ElementAt(1).PerformClick();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
