using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace SIR.Tests
{
    /// <summary>
    /// Drives a dialog as the program opens it: its private handlers through reflection, and the
    /// modal boxes they show answered from a timer (under Mono a modal box would block the test).
    /// </summary>
    static class FormDriver
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Raise(object target, string handler, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(handler, Members).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, Members).GetValue(target);
        }

        /// <summary>
        /// Runs action and closes every modal form it opens with result. Returns the texts of the
        /// message boxes closed, in order.
        /// </summary>
        public static List<string> Answer(DialogResult result, Action action)
        {
            return Answer(f => f.DialogResult = result, action);
        }

        public static List<string> Answer(Action<Form> answer, Action action)
        {
            List<string> texts = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                    {
                        // Mono's message box keeps its text in this field.
                        FieldInfo text = f.GetType().GetField("msgbox_text", Members);
                        texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
                        answer(f);
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }
    }
}
