namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class RadLog : System.Windows.Forms.Form
    {
        private void Submit_Background(object sender, DoWorkEventArgs e)
        {
        }

        private void button8_Click(object sender, EventArgs e)
        {
        }

        private void button12_Click(object sender, EventArgs e)
        {
        }

    }
}
