namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class RadLog : System.Windows.Forms.Form
    {
        private void InitSettingsFromConfigFile()
        {
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox3_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox5_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox8_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox9_TextChanged(object sender, EventArgs e)
        {
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void numericUpDown5_ValueChanged(object sender, EventArgs e)
        {
        }

        private void numericUpDown6_ValueChanged(object sender, EventArgs e)
        {
        }

        private void numericUpDown9_ValueChanged(object sender, EventArgs e)
        {
        }

        private void numericUpDown10_ValueChanged(object sender, EventArgs e)
        {
        }

        private void numericUpDown11_ValueChanged(object sender, EventArgs e)
        {
        }

        private void RadLog_Resize(object sender, EventArgs e)
        {
        }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
        }

        private void button6_Click(object sender, EventArgs e)
        {
        }

        private void button13_Click(object sender, EventArgs e)
        {
        }

        private void saveGraphAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void clearGraphDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

    }
}
