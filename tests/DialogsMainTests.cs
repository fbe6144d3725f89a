/*
 * Exercises the login, password, settings and activation dialogs without showing them modally:
 * each test types into private text boxes, calls a private OK handler through FormDriver, then
 * checks DialogResult and what reached the register file, Globals or the activation file. A
 * handler that opens a message box runs inside a using block around a timer from WhenShown, whose
 * tick closes the box so the handler's modal loop returns. Tests that read or write the register
 * call TestFile.NewFile first.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SIR.Tests
{
    /// <summary>
    /// The main window's dialogs (login, password, settings, activation), driven through their
    /// controls and OK handlers without showing them modally.
    /// </summary>
    public class DialogsMainTests
    {
        /// <summary>
        /// Sets Text on a private text box field directly, with no key events, so only code that
        /// reads the box's Text sees the value.
        /// </summary>
        static void Type(Form form, string textBox, string text)
        {
            FormDriver.Get<TextBox>(form, textBox).Text = text;
        }

        /// <summary>
        /// Invokes a private handler by name with a null sender and EventArgs.Empty, as a click
        /// would; the handler's own exception surfaces unwrapped through FormDriver.Raise.
        /// </summary>
        static void Call(Form form, string handler)
        {
            FormDriver.Raise(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// While the code under test runs a modal loop (ShowDialog, MessageBox), acts once on the
        /// first open form that matches. Dispose the timer at the end of the test.
        /// </summary>
        static System.Windows.Forms.Timer WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread's message loop, and the modal loop of
            // ShowDialog or MessageBox keeps pumping that loop, so the tick runs while the code
            // under test is blocked inside it. Open forms are polled every 100 ms.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // FirstOrDefault yields null while no open form matches, and the timer simply
                // waits for the next tick.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (f != null)
                {
                    // Stopping before acting makes the action run once, even if act pumps messages
                    // and a further tick would otherwise see the same form.
                    timer.Stop();
                    act(f);
                }
            };
            timer.Start();
            return timer;
        }

        static System.Windows.Forms.Timer CloseMessageBox()
        {
            // The message box is matched by its type name, MessageBoxForm, since the type itself
            // is not public. If no box opens, the timer ticks until the using block disposes it.
            return WhenShown(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
        }

        [Fact]
        public void Login_takes_the_user_and_the_special_password_and_refuses_a_wrong_one()
        {
            // A fresh register file, whose user password is TestFile.UserPassword.
            TestFile.NewFile();

            LoginForm user = new LoginForm();
            Type(user, "PasswordText", TestFile.UserPassword);
            // Set to true beforehand so the assertion after the call shows that an ordinary login
            // clears it.
            Globals.IsSpecialUser = true;
            Call(user, "LoginOKButton_Click");
            Assert.Equal(DialogResult.OK, user.DialogResult);
            Assert.False(Globals.IsSpecialUser);

            LoginForm special = new LoginForm();
            // The default admin password from the resources logs in as the special user, which the
            // handler records in Globals.IsSpecialUser.
            Type(special, "PasswordText", Properties.Resources.DefaultAdminPassword);
            Call(special, "LoginOKButton_Click");
            Assert.Equal(DialogResult.OK, special.DialogResult);
            Assert.True(Globals.IsSpecialUser);

            LoginForm wrong = new LoginForm();
            Type(wrong, "PasswordText", "wrong");
            // The wrong password brings up a message box. The timer closes it so the handler can
            // return, and DialogResult stays other than OK.
            using (CloseMessageBox())
            {
                Call(wrong, "LoginOKButton_Click");
            }
            Assert.NotEqual(DialogResult.OK, wrong.DialogResult);
        }

        [Fact]
        public void PasswordForm_refuses_a_mismatch_and_returns_the_stored_form_of_a_match()
        {
            PasswordForm form = new PasswordForm(false, false);
            Type(form, "NewPasswordText", "secret");
            // The confirmation differs only in the case of one letter, so the match is
            // case-sensitive. The mismatch is refused with a message box and getPassword stays
            // empty.
            Type(form, "ConfirmPasswordText", "secreT");
            using (CloseMessageBox())
            {
                Call(form, "PasswordOKButton_Click");
            }
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            Assert.Equal("", form.getPassword());

            // Only the confirmation is retyped on the same form instance, so the new-password box
            // still holds "secret".
            Type(form, "ConfirmPasswordText", "secret");
            Call(form, "PasswordOKButton_Click");
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // getPassword returns the Utils.Enc form of the typed password, not the plain text.
            Assert.Equal(Utils.Enc("secret"), form.getPassword());
        }

        [Fact]
        public void SettingsForm_saves_periodicity_and_ref_no_format()
        {
            TestFile.NewFile();
            SettingsForm form = new SettingsForm();
            // Load is called by hand because the form is never shown. It fills the combo box and
            // text boxes from the open file's settings before they are changed.
            Call(form, "SettingsForm_Load");
            // Index 1 of the periodicity list is the one expected to be stored as Weekly.
            FormDriver.Get<ComboBox>(form, "PeriodicityComboBox").SelectedIndex = 1;
            Type(form, "RefNoFormatText", "YYYYWW-##");
            // The OK handler shows a message box while saving, and the timer closes it.
            using (CloseMessageBox())
            {
                Call(form, "SettingsOKButton_Click");
            }
            Assert.Equal(DialogResult.OK, form.DialogResult);
            SIRTypes.SettingsType saved = DBHandler.getSettings();
            Assert.Equal(SIRTypes.PeriodicityType.Weekly, saved.Periodicity);
            Assert.Equal("YYYYWW-##", saved.RefNoFormat);
        }

        [Fact]
        public void SettingsForm_saves_settings_after_a_password_change()
        {
            TestFile.NewFile();
            // Here the password dialog belongs to an ordinary user and asks for the current
            // password, which the inner timer types.
            Globals.IsSpecialUser = false;
            SettingsForm form = new SettingsForm();
            Call(form, "SettingsForm_Load");
            // The password update must stamp a later LastModified than the one the form read.
            Thread.Sleep(1100);
            using (CloseMessageBox())
            using (WhenShown(f => f is PasswordForm, f =>
            {
                Type(f, "CurrentPasswordText", TestFile.UserPassword);
                Type(f, "NewPasswordText", "new pass");
                Type(f, "ConfirmPasswordText", "new pass");
                Call(f, "PasswordOKButton_Click");
            }))
            {
                // The settings form is loaded once, before the password change. The save after it
                // must still succeed even though the password update stamped the file later.
                Call(form, "PasswordButton_Click");
                Type(form, "SiteTitleText", "Site B");
                Call(form, "SettingsOKButton_Click");
            }
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // passwordIsValid is given the Enc form, the same form PasswordForm returns.
            Assert.True(DBHandler.passwordIsValid(Utils.Enc("new pass")));
            Assert.Equal("Site B", DBHandler.getSettings().SiteTitle);
        }

        [Fact]
        public void ActivationForm_writes_what_was_typed_and_nothing_on_cancel()
        {
            // Globals.ActivationFile is global state. It is pointed into a fresh temporary folder
            // here and restored in finally.
            string saved = Globals.ActivationFile;
            string dir = Path.Combine(Path.GetTempPath(), "sirtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Globals.ActivationFile = Path.Combine(dir, "SIR.act");
            try
            {
                // The first line of every activation file written below is Utils.Enc2 of this
                // machine's serial number.
                string usageCode = Utils.Enc2(Utils.GetSerialNumber());

                ActivationForm licence = new ActivationForm("", true);
                Type(licence, "ActivationCodeText", "ABCDE-12345");
                Type(licence, "UserNameText", "Jane Doe");
                Call(licence, "ActivationOKButton_Click");
                // A code with a user name writes three lines, and the form is not in trial status.
                Assert.Equal(new[] { usageCode, "ABCDE-12345", "Jane Doe" }, File.ReadAllLines(Globals.ActivationFile));
                Assert.False(licence.isTrialStatus);

                // This code, typed without a user name, writes only two lines and leaves the form
                // in trial status.
                ActivationForm trial = new ActivationForm("", true);
                Type(trial, "ActivationCodeText", "TRIAL-1");
                Call(trial, "ActivationOKButton_Click");
                Assert.Equal(new[] { usageCode, "TRIAL-1" }, File.ReadAllLines(Globals.ActivationFile));
                Assert.True(trial.isTrialStatus);

                // Attributes are reset to Normal first, so an attribute set when the file was
                // written, such as ReadOnly, cannot make File.Delete fail.
                File.SetAttributes(Globals.ActivationFile, FileAttributes.Normal);
                File.Delete(Globals.ActivationFile);
                ActivationForm cancelled = new ActivationForm("", true);
                Type(cancelled, "ActivationCodeText", "ABCDE-12345");
                // The form is shown non-modally because PerformClick only clicks a button that can
                // be selected, which needs a visible form.
                cancelled.Show();
                FormDriver.Get<Button>(cancelled, "ActivationCancelButton").PerformClick();
                Assert.Equal(DialogResult.Cancel, cancelled.DialogResult);
                // Cancel writes no file, although a code was typed.
                Assert.False(File.Exists(Globals.ActivationFile));
                cancelled.Dispose();
            }
            finally
            {
                // Clears the attributes again so that the recursive Directory.Delete below can
                // remove the file.
                if (File.Exists(Globals.ActivationFile)) File.SetAttributes(Globals.ActivationFile, FileAttributes.Normal);
                Globals.ActivationFile = saved;
                Directory.Delete(dir, true);
            }
        }
    }
}
