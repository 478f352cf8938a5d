namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class RadLog : System.Windows.Forms.Form
    {
        private void timerFTP_Tick(object sender, EventArgs e)
        {
        }

        private void ftpUpload_Background(object sender, DoWorkEventArgs e)
        {
        }

        private void userlogftpUpload_Background(object sender, DoWorkEventArgs e)
        {
        }

        private void CreateUserOnShared(Renci.SshNet.SftpClient sftp, string user)
        {
        }

        private void CreateDatapointOnShared(Renci.SshNet.SftpClient sftp, string datapoint)
        {
        }
    }
}
