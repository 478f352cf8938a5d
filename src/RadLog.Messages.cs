namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.IO;
    using System.Windows.Forms;

    public partial class RadLog : System.Windows.Forms.Form
    {
        private delegate void SendMessageCallback(string message);

        // Adds a time-stamped line to the message window and to messagelog.txt.
        // Called from the UI thread and from the background workers.
        private void SendMessage(string message)
        {
            // The form, not richTextBox2: under Mono a control on a tab never shown has no handle,
            // and its InvokeRequired is false on every thread.
            if (InvokeRequired)
            {
                Invoke(new SendMessageCallback(SendMessage), new object[] { message });
                return;
            }
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine;
            richTextBox2.AppendText(line);
            // The status bar's last field ("Initialising..." at start) shows the latest message.
            toolStripStatusLabel3.Text = message;
            try
            {
                File.AppendAllText(path + "\\messagelog.txt", line);
            }
            catch (Exception)
            {
            }
        }

        // The values handed to EncryptDecrypt are settings that a deployment fills in, in plain
        // text: this decodes nothing and hands the text on as it is.
        private string EncryptDecrypt(string text, int key)
        {
            return text;
        }

        // The shared-data server's host, account and password: settings that a deployment fills
        // in; their defaults point at the shared-data stand-in on this machine.
        private string SharedDataHost()
        {
            return (string)Settings.Default["shareddatahost"];
        }

        private string SharedDataUser()
        {
            return (string)Settings.Default["shareddatauser"];
        }

        private string SharedDataPassword()
        {
            return (string)Settings.Default["shareddatapassword"];
        }

        // The alert mail account's password: a setting that a deployment fills in.
        private string EmbeddedPassword()
        {
            return (string)Settings.Default["alertmailpassword"];
        }
    }
}
