namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using Renci.SshNet;

    public partial class RadLog : System.Windows.Forms.Form
    {
        private void timerFTP_Tick(object sender, EventArgs e)
        {
            // The live chart is drawn here on the UI thread ("Last FTP image" shows this file);
            // the worker uploads it. A tick while the last upload still runs is skipped.
            if (saveChartImageInRadLogFolder(chart1, "ftpchart.png") && !backgroundworker.IsBusy)
            {
                backgroundworker.RunWorkerAsync();
            }
        }

        // Wired once in the constructor, so it stays on backgroundworker's DoWork.
        private void ftpUpload_Background(object sender, DoWorkEventArgs e)
        {
            string name = "";
            textBox1.Invoke(new MethodInvoker(() => name = textBox1.Text));
            userftpUpload(path + "\\ftpchart.png", name, "graph image");
        }

        // Every log tick (backgroundworker6, argument: the log root): the log files to the user's
        // own server. It never waits for backgroundworker3, which waits for this one.
        private void userlogftpUpload_Background(object sender, DoWorkEventArgs e)
        {
            string root = (string)e.Argument;
            string[] files = { "maingraph.png", "longtermgraph.png", "distributiongraph.png", "intervaldata.txt" };
            string[] names = new string[4];
            bool[] upload = new bool[4];
            checkBox22.Invoke(new MethodInvoker(() =>
            {
                upload = new[] { checkBox22.Checked, checkBox23.Checked, checkBox24.Checked, checkBox25.Checked };
                names = new[] { textBox16.Text, textBox17.Text, textBox18.Text, textBox19.Text };
            }));
            for (int i = 0; i < files.Length; i++)
            {
                if (upload[i] && File.Exists(root + "\\" + files[i]))
                {
                    userftpUpload(root + "\\" + files[i], names[i], files[i]);
                }
            }
        }

        // Uploads a file to the user's FTP/SFTP server (Network tab) under the given name, its tags
        // replaced in a form a file name can hold. Without an FTP address or a name it does
        // nothing, quietly.
        private void userftpUpload(string filepathtoupload, string name, string what)
        {
            string address = "", username = "", password = "";
            bool usesftp = false, showerrors = false, reportsuccess = false;
            textBox5.Invoke(new MethodInvoker(() =>
            {
                address = textBox5.Text; username = textBox8.Text; password = textBox9.Text;
                usesftp = checkBox35.Checked; showerrors = !checkBox6.Checked; reportsuccess = checkBox18.Checked;
            }));
            if (address.Equals("") || name.Equals(""))
            {
                return;
            }
            string savefilename = name.Replace("<time>", DateTime.UtcNow.ToString("HHmmss")).Replace("<localtime>", DateTime.Now.ToString("HHmmss"))
                .Replace("<date>", DateTime.UtcNow.ToString("yyyyMMdd")).Replace("<localdate>", DateTime.Now.ToString("yyyyMMdd")).Replace("<version>", version);
            bool ok = usesftp ? sftpTransfer(filepathtoupload, savefilename, address, username, password, showerrors)
                              : ftpTransfer(filepathtoupload, savefilename, address, username, password, showerrors);
            if (ok && reportsuccess)
            {
                SendMessage("Uploaded " + what + " to " + address + " as " + savefilename);
            }
        }

        // The shared server's userlist.txt holds one user a line; each user has a folder.
        private void CreateUserOnShared(SftpClient sftp, string user)
        {
            if (!sftp.Exists(user))
            {
                sftp.CreateDirectory(user);
            }
            if (!sftp.Exists("userlist.txt") || Array.IndexOf(sftp.ReadAllLines("userlist.txt"), user) < 0)
            {
                SendMessage("Adding user to shared data userlist...");
                sftp.AppendAllLines("userlist.txt", new[] { user });
            }
        }

        // <user>/datapointlist.txt holds one "RadLog yyyyMMdd HHmmss" a line, oldest first; each
        // datapoint has a folder under the user's.
        private void CreateDatapointOnShared(SftpClient sftp, string datapoint)
        {
            string user = "";
            textBox2.Invoke(new MethodInvoker(() => user = textBox2.Text));
            if (!sftp.Exists(user + "/" + datapoint))
            {
                sftp.CreateDirectory(user + "/" + datapoint);
            }
            if (!sftp.Exists(user + "/datapointlist.txt") || Array.IndexOf(sftp.ReadAllLines(user + "/datapointlist.txt"), datapoint) < 0)
            {
                sftp.AppendAllLines(user + "/datapointlist.txt", new[] { datapoint });
            }
        }
    }
}
