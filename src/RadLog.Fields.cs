namespace RadLogProfessional
{
    public partial class RadLog : System.Windows.Forms.Form
    {
        private System.IO.Ports.SerialPort serialport;
        private System.IO.Ports.SerialPort gpsserialport;
        private string path;
        private bool mainform_closing;
        private bool donebackgroundinit;
        private System.Windows.Forms.TabPage tabPage3s;
        private double cpm_max;
        private double cpm_min;
        private double cpm_mean;
        private double usv_max;
        private double usv_min;
        private double usv_mean;
        private double mr_max;
        private double mr_min;
        private double mr_mean;
        private double selected_max;
        private double selected_min;
        private double selected_mean;
        private double current_cpm;
        private double submitted_cpm;
        private string unit;
        private double latitude_store;
        private double longitude_store;
        private NAudio.Wave.WaveIn wavein;
        private NAudio.Wave.WaveOut waveout;
        private CWProvider32 cw_provider;
        private decimal numUDdetectlevel;
        private decimal numUDpulsewidth;
        private decimal numUDdeadtime;
        private float[] amplitudebuffer;
        private float[] amplitudebuffer2;
        private float envelope;
        private float envelope2;
        private int detectwidthcounter;
        private float lastrisingedge;
        private float lastfallingedge;
        private float lastdeadtimeedge;
        private float lastminwidthedge;
        private bool last;
        private int detectwidthcounter2;
        private float lastrisingedge2;
        private float lastfallingedge2;
        private float lastdeadtimeedge2;
        private float lastminwidthedge2;
        private bool last2;
        private bool onecaptured;
        private bool onecaptured2;
        private System.Collections.Generic.List<float> risingedge;
        private System.Collections.Generic.List<float> minwidthedge;
        private System.Collections.Generic.List<float> fallingedge;
        private System.Collections.Generic.List<float> deadtimeedge;
        private System.Collections.Generic.List<float> risingedge2;
        private System.Collections.Generic.List<float> minwidthedge2;
        private System.Collections.Generic.List<float> fallingedge2;
        private System.Collections.Generic.List<float> deadtimeedge2;
        private int coincidences;
        private bool portopen;
        private bool audioopen;
        private int gqaudio_count;
        private System.DateTime lastone;
        private System.DateTime gpstime;
        private double latitude_accumulator;
        private double longitude_accumulator;
        private float cpmtotal;
        private int cpm_acnt;
        private System.DateTime lastaprstime;
        private double last_cpm;
        private System.DateTime lastalert;
        private System.DateTime thisalert;
        private System.Windows.Forms.TabPage map;
        private System.Windows.Forms.TreeNode tn_messagelog;
        private System.DateTime lognow;
        private System.Collections.Generic.Dictionary<string, bool> nodestates_view2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
