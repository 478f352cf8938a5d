/*
 * Handlers for the beacon settings tab write each control change into the application's saved
 * settings and call Save at once, so choices persist between runs. The mode radio buttons store 0,
 * 1 or 2 and report the choice through SendMessage. The packet baud and test checkbox also update
 * cw_provider when one exists.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using RadLogProfessional.Properties;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {
        private void comboBox10_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default["pttcomport"] = this.comboBox10.SelectedItem.ToString();
            Settings.Default.Save();
        }
        private void button47_Click(object sender, EventArgs e)
        {
            this.comboBox10.Items.Clear();
            // Replaces the list rather than appending, so unplugged ports drop out; the saved
            // pttcomport value is left as it was.
            this.comboBox10.Items.AddRange(SerialPort.GetPortNames());
        }
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button being checked and the one being cleared;
            // this guard lets only the newly checked one write the mode.
            if (this.radioButton1.Checked)
            {
                Settings.Default["beaconmode"] = 0;
                Settings.Default.Save();
                this.SendMessage("Standard CW beacon mode selected.");
            }
        }
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton2.Checked)
            {
                Settings.Default["beaconmode"] = 1;
                Settings.Default.Save();
                this.SendMessage("QRSS beacon mode selected.");
            }
        }
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.radioButton3.Checked)
                return;
            Settings.Default["beaconmode"] = 2;
            Settings.Default.Save();
            this.SendMessage("Packet APRS beacom mode selected.");
            // APRS mode lifts numericUpDown26 to at least 5: a value of 2 becomes 5, while 10
            // stays 10.
            if (this.numericUpDown26.Value >= 5)
                return;
            this.numericUpDown26.Value = 5;
        }
        private void tabPage10_Click(object sender, EventArgs e)
        {
        }
        private void comboBox11_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default["packetbaudrate"] = this.comboBox11.SelectedItem.ToString();
            Settings.Default.Save();
            // The setting is saved even without a cw_provider; only the live baud change is
            // skipped.
            if (this.cw_provider == null)
                return;
            string baudRate = this.comboBox11.SelectedItem.ToString();
            if (baudRate == null)
                return;
            // Only these two exact labels change Baud; any other text keeps the current rate.
            if (baudRate != "VHF 1200 baud")
            {
                if (baudRate != "HF 300 baud")
                    return;
                this.cw_provider.Baud = 300.0;
            }
            else
                this.cw_provider.Baud = 1200.0;
        }
        private void checkBox29_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cw_provider == null)
                return;
            this.cw_provider.data_sendtest = this.checkBox29.Checked;
            // The test message is rebuilt after the flag is set, in case construction reads
            // data_sendtest.
            this.cw_provider.data = this.cw_provider.construct_message_test();
        }
        private void checkBox35_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox35.Checked)
            {
                Settings.Default["usesftp"] = true;
                Settings.Default.Save();
            }
            else
            {
                Settings.Default["usesftp"] = false;
                Settings.Default.Save();
            }
        }
    }
}
