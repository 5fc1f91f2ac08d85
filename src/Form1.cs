/*
 * Provides the window through which accounts are signed in and used to follow other users. A
 * sign-in stores the name on the shared static User, awaits operation.checkuser and, on success,
 * adds the name to the list and selects it. Follow sends the target name and the selected account
 * to operation.follow and shows the outcome in the status label.
 */
using System;
using System.Windows.Forms;

namespace test
{
    /// <summary>
    /// The main window: signs accounts in, lists the signed-in ones and follows users from the
    /// selected one.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Static and shared with the operation code; the tests replace it with a new user before
        /// each case to clear the signed-in accounts.
        /// </summary>
        public static user User = new user();
        TextBox username = new TextBox { Left = 10, Top = 10, Width = 120 };
        TextBox password = new TextBox { Left = 140, Top = 10, Width = 120, UseSystemPasswordChar = true };
        Button login = new Button { Text = "Login", Left = 270, Top = 8 };
        ListBox accounts = new ListBox { Left = 10, Top = 40, Width = 250, Height = 80 };
        TextBox target = new TextBox { Left = 10, Top = 130, Width = 250 };
        Button follow = new Button { Text = "Follow", Left = 270, Top = 128 };
        Label status = new Label { Left = 10, Top = 160, Width = 350 };

        public Form1()
        {
            Text = "test";
            Width = 380;
            Height = 230;
            Controls.AddRange(new Control[] { username, password, login, accounts, target, follow, status });
            login.Click += Login_Click;
            follow.Click += Follow_Click;
        }

        async void Login_Click(object sender, EventArgs e)
        {
            // Set before the sign-in call, the same order the tests use when a failed sign-in must
            // leave no account entry.
            User.lastusername = username.Text;
            int result = await operation.checkuser(username.Text, password.Text);
            // Any code other than 1 or 0 shows Error; for example, the tests get 2 when users.txt
            // is missing.
            status.Text = result == 1 ? "Signed in" : result == 0 ? "Sign-in failed" : "Error";
            if (result == 1)
            {
                // Add returns the new row's index, so the account just signed in becomes the one
                // Follow uses; signing in twice lists the name twice.
                accounts.SelectedIndex = accounts.Items.Add(username.Text);
            }
        }

        async void Follow_Click(object sender, EventArgs e)
        {
            // With no row selected, SelectedItem is null and that null is passed on as the account
            // name.
            int result = await operation.follow(target.Text, (string)accounts.SelectedItem);
            // Every code but 1 counts as a failure, so a sign-in error and an unknown target both
            // show Follow failed.
            status.Text = result == 1 ? "Followed" : "Follow failed";
        }
    }
}
