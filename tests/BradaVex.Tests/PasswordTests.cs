using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BradaVex.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class PasswordTests
    {
        [Fact]
        public void AdminBoxOpensTheDialogWhichChecksTheConfiguredAccount()
        {
            var previous = Connect.connect;
            var connect = new Connect();
            connect.Show(); // Load sets Connect.connect and attaches NeedInputPassword to the admin box
            try
            {
                // Settings empty (as shipped): every entry is refused, including an empty one.
                Assert.False(Login(connect, "", ""));
                Assert.False(Login(connect, "admin", "admin"));
                SetSetting("AdminAccount", "operator");
                SetSetting("AdminPassword", "s3cret-for-test");
                Assert.False(Login(connect, "operator", "wrong"));
                Assert.True(Login(connect, "operator", "s3cret-for-test"));
                connect.admin_UICheckBox.Checked = false;
                Assert.False(Program.isMasterMode);
            }
            finally
            {
                SetSetting("AdminAccount", "");
                SetSetting("AdminPassword", "");
                Program.isMasterMode = false;
                connect.Close();
                Connect.connect = previous;
            }
        }

        /// <summary>Ticks the admin box; the modal Password dialog it opens is filled in and its login button clicked.</summary>
        private static bool Login(Connect connect, string account, string password)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<Password>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                dialog.uitextbox_Account.Text = account;
                dialog.uitextbox_Password.Text = password;
                dialog.uibutton_Login.PerformClick();
            };
            timer.Start();
            connect.admin_UICheckBox.Checked = true;
            timer.Dispose();
            return Program.isMasterMode && connect.admin_UICheckBox.Checked;
        }

        /// <summary>
        /// Mono's AppSettings is rebuilt on each read from the one Configuration its config system
        /// keeps, so a setting is changed there (ConfigurationManager.AppSettings itself is read-only).
        /// </summary>
        internal static void SetSetting(string key, string value)
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(system);
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
        }
    }
}
