/*
 * Builds a fixed-size logon dialog in code, with the user field filled from the given name. It
 * raises DataCommitted with the typed user and password when OK is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanriNor.CompositeControls.AppUtilForms
{
    /// <summary>
    /// Asks for the database logon. OK hands what was typed on through DataCommitted.
    /// </summary>
    public class WTLogin : Form
    {
        private readonly TextBox txtUser = new TextBox { Name = "txtUser", Location = new Point(90, 12), Width = 180 };
        private readonly TextBox txtPassword = new TextBox { Name = "txtPassword", Location = new Point(90, 40), Width = 180, UseSystemPasswordChar = true };
        /// <summary>
        /// Clicking OK raises DataCommitted, and its OK result ends a modal ShowDialog; Cancel ends
        /// it without the event.
        /// </summary>
        private readonly Button btnOk = new Button { Name = "btnOk", Text = "OK", Location = new Point(114, 72), DialogResult = DialogResult.OK };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(195, 72), DialogResult = DialogResult.Cancel };

        public WTLogin(string userName)
        {
            Text = "Database logon";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(284, 107);
            txtUser.Text = userName;
            Controls.Add(new Label { Text = "User:", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "Password:", Location = new Point(12, 43), AutoSize = true });
            Controls.AddRange(new Control[] { txtUser, txtPassword, btnOk, btnCancel });
            // Enter clicks OK, so it also raises DataCommitted, and Esc acts as Cancel.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // The password is handed on as typed; the ?. skips the event when nothing is
            // subscribed.
            btnOk.Click += (_, __) => DataCommitted?.Invoke(this, new ValueEventArgs<UserLoginData>(new UserLoginData { UserId = txtUser.Text, Password = txtPassword.Text }));
        }

        public event EventHandler<ValueEventArgs<UserLoginData>> DataCommitted;
    }
}
