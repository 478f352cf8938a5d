namespace RadLogProfessional
{
    using RadLogProfessional.Properties;
    using System;
    using System.Windows.Forms;
    using NAudio.Wave;

    public partial class RadLog : System.Windows.Forms.Form
    {
        // Opens wavein for the audio counter (kit type 4) and sets audioopen; reports through SendMessage.
        private void OpenAudioCounter()
        {
        }

        // Stops and disposes wavein and clears audioopen.
        private void CloseAudioCounter()
        {
        }

        // Plays cw_provider through waveout when "Beacon mode" is ticked.
        private void StartBeacon()
        {
        }

        // Stops waveout and drops PTT.
        private void StopBeacon()
        {
        }
    }
}
