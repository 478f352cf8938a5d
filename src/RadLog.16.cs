namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class RadLog : System.Windows.Forms.Form
    {
        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void timerLED_Tick(object sender, EventArgs e)
        {
        }

        private void SetTextLastReading(float cpm)
        {
        }

        private void LightLED()
        {
        }
    }
}
