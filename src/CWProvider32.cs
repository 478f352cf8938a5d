/*
 * Produces NAudio samples for one of several keyed transmissions, picked per sample in Read by
 * Modulation: Morse tones from text, a rendered text image sent as one tone per pixel row,
 * 1200/2200 Hz AFSK of a flag-framed byte frame, or a steady 1200 or 2200 Hz tone. Every generator
 * is driven by the shared clock `time`, which Read advances one sample period at a time, and by
 * helpers that turn that clock into square waves, one-shot windows and edge events. Text and frame
 * data are double-buffered, so TXString and data are taken up only when the current message or
 * frame ends. With SendEvery non-zero a message repeats every SendEvery minutes with silence
 * between, and with pttrig set the rig is keyed by raising RTS on the serial port named in
 * pttcomport. construct_message builds the flag-framed, CRC-checked bytes that the AFSK generator
 * sends.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using NAudio.Wave;

namespace RadLogProfessional
{
    public class CWProvider32 : WaveProvider32
    {
        /// <summary>
        /// Seconds of audio generated since the first Read. Every timer below is measured against
        /// it, and it keeps advancing during silence.
        /// </summary>
        public double time;
        private int sample;
        public int sampleRate;
        public int sampleCount;
        /// <summary>
        /// Text now being sent. It is replaced from TXString only when a pass ends, so edits to
        /// TXString never cut into a message.
        /// </summary>
        private string Buffered_TXString;
        /// <summary>
        /// Frame now being sent. It is replaced by the `data` array itself when the last byte has
        /// gone out.
        /// </summary>
        private byte[] buffered_data;
        public SerialPort pttport;
        public string pttcomport;
        /// <summary>
        /// Last square-wave level seen by generate_event. All the generators share it, and only one
        /// of them runs at a time.
        /// </summary>
        private double gevent_laststate;
        /// <summary>
        /// Each entry holds a character, its element count and its elements, where false is a dit
        /// and true a dah. For example, 'A' is dit dah. A character is looked up after
        /// char.ToUpper. The space entry is handled specially in generate_morse.
        /// </summary>
        public static MorseCharacter[] morse_table = new MorseCharacter[]
        {
            new MorseCharacter('A', 2, new bool[2]{ false, true }),
            new MorseCharacter('B', 4, new bool[4]{ true, false, false, false }),
            new MorseCharacter('C', 4, new bool[4]{ true, false, true, false }),
            new MorseCharacter('D', 3, new bool[3]{ true, false, false }),
            new MorseCharacter('E', 1, new bool[1]{ false }),
            new MorseCharacter('F', 4, new bool[4]{ false, false, true, false }),
            new MorseCharacter('G', 3, new bool[3]{ true, true, false }),
            new MorseCharacter('H', 4, new bool[4]{ false, false, false, false }),
            new MorseCharacter('I', 2, new bool[2]{ false, false }),
            new MorseCharacter('J', 4, new bool[4]{ false, true, true, true }),
            new MorseCharacter('K', 3, new bool[3]{ true, false, true }),
            new MorseCharacter('L', 4, new bool[4]{ false, true, false, false }),
            new MorseCharacter('M', 2, new bool[2]{ true, true }),
            new MorseCharacter('N', 2, new bool[2]{ true, false }),
            new MorseCharacter('O', 3, new bool[3]{ true, true, true }),
            new MorseCharacter('P', 4, new bool[4]{ false, true, true, false }),
            new MorseCharacter('Q', 4, new bool[4]{ true, true, false, true }),
            new MorseCharacter('R', 3, new bool[3]{ false, true, false }),
            new MorseCharacter('S', 3, new bool[3]{ false, false, false }),
            new MorseCharacter('T', 1, new bool[1]{ true }),
            new MorseCharacter('U', 3, new bool[3]{ false, false, true }),
            new MorseCharacter('V', 4, new bool[4]{ false, false, false, true }),
            new MorseCharacter('W', 3, new bool[3]{ false, true, true }),
            new MorseCharacter('X', 4, new bool[4]{ true, false, false, true }),
            new MorseCharacter('Y', 4, new bool[4]{ true, false, true, true }),
            new MorseCharacter('Z', 4, new bool[4]{ true, true, false, false }),
            new MorseCharacter('0', 5, new bool[5]{ true, true, true, true, true }),
            new MorseCharacter('1', 5, new bool[5]{ false, true, true, true, true }),
            new MorseCharacter('2', 5, new bool[5]{ false, false, true, true, true }),
            new MorseCharacter('3', 5, new bool[5]{ false, false, false, true, true }),
            new MorseCharacter('4', 5, new bool[5]{ false, false, false, false, true }),
            new MorseCharacter('5', 5, new bool[5]{ false, false, false, false, false }),
            new MorseCharacter('6', 5, new bool[5]{ true, false, false, false, false }),
            new MorseCharacter('7', 5, new bool[5]{ true, true, false, false, false }),
            new MorseCharacter('8', 5, new bool[5]{ true, true, true, false, false }),
            new MorseCharacter('9', 5, new bool[5]{ true, true, true, true, false }),
            new MorseCharacter('.', 6, new bool[6]{ false, true, false, true, false, true }),
            new MorseCharacter(',', 6, new bool[6]{ true, true, false, false, true, true }),
            new MorseCharacter('?', 6, new bool[6]{ false, false, true, true, false, false }),
            new MorseCharacter('\'', 6, new bool[6]{ false, true, true, true, true, false }),
            new MorseCharacter('!', 6, new bool[6]{ true, false, true, false, true, true }),
            new MorseCharacter('/', 5, new bool[5]{ true, false, false, true, false }),
            new MorseCharacter('(', 5, new bool[5]{ true, false, true, true, false }),
            new MorseCharacter(')', 6, new bool[6]{ true, false, true, true, false, true }),
            new MorseCharacter('&', 5, new bool[5]{ false, true, false, false, false }),
            new MorseCharacter(':', 6, new bool[6]{ true, true, true, false, false, false }),
            new MorseCharacter(';', 6, new bool[6]{ true, false, true, false, true, false }),
            new MorseCharacter('=', 5, new bool[5]{ true, false, false, false, true }),
            new MorseCharacter('+', 5, new bool[5]{ false, true, false, true, false }),
            new MorseCharacter('-', 6, new bool[6]{ true, false, false, false, false, true }),
            new MorseCharacter('_', 6, new bool[6]{ false, false, true, true, false, true }),
            new MorseCharacter('"', 6, new bool[6]{ false, true, false, false, true, false }),
            new MorseCharacter('$', 7, new bool[7]{ false, false, false, true, false, false, true }),
            new MorseCharacter('@', 6, new bool[6]{ false, true, true, false, true, false }),
            new MorseCharacter(' ', 1, new bool[1]{ false })
        };
        /// <summary>
        /// Index of the character being sent, and of its element (see char_position below).
        /// </summary>
        private int cw_position;
        private int char_position;
        private int black = Color.Black.ToArgb();
        /// <summary>
        /// The dit or bit clock level on this sample and the last one. An element or bit starts
        /// only where they differ.
        /// </summary>
        private double timer_this_state;
        private double timer_last_state;
        /// <summary>
        /// Start time and duration of the current tone window. Bell 202 uses only timeon.
        /// </summary>
        private double timeon;
        private double length;
        /// <summary>
        /// Set when a timed message has finished. The next SendEvery event clears it.
        /// </summary>
        public bool disable;
        private int xpos;
        public Bitmap txbitmap;
        /// <summary>
        /// One flag per bitmap row of the current column: true where the pixel is black.
        /// </summary>
        private bool[] sines;
        private int data_pointer;
        private int bit_pointer;
        /// <summary>
        /// Counts down on consecutive 1 bits inside the payload. It is reset to 6 by a 0 bit, by
        /// any flag byte and after each stuffed bit.
        /// </summary>
        private int stuff_counter = 6;
        private double new_freq;
        private double old_freq;
        private double new_phase;
        private double old_phase;
        /// <summary>
        /// Current NRZI line level: a 0 data bit flips it and a 1 leaves it unchanged.
        /// </summary>
        private int outbit;
        /// <summary>
        /// Frames still to send in the current timed burst. Read's first sample raises it to 2.
        /// </summary>
        private int buffers_sent = 1;
        public Bitmap txbitmap_scaled;
        /// <summary>
        /// Both frames start as 48 flag bytes, so the AFSK generator sends only flags until a frame
        /// is built. Buffered_TXString starts as a single space, so Morse opens with a word gap and
        /// then takes up TXString.
        /// </summary>
        public CWProvider32()
        {
            this.Frequency = 800.0;
            this.Amplitude = 0.4f;
            this.TXString = "CYSANIX AA00AA ";
            this.Buffered_TXString = " ";
            this.Speed = 12.0;
            this.SendEvery = 0.0;
            this.Modulation = 0;
            this.pttrig = false;
            this.time = 0.0;
            this.data = new byte[48];
            for (int index = 0; index < this.data.Length; ++index)
                this.data[index] = 126;
            this.buffered_data = new byte[48];
            for (int index = 0; index < this.buffered_data.Length; ++index)
                this.buffered_data[index] = 126;
            this.generate_hell_bitmap(this.TXString);
            this.HellWidth = 10.0;
            this.Baud = 1200.0;
            this.sines = new bool[64];
            this.data_sendtest = false;
        }
        public double Frequency { get; set; }
        public double Amplitude { get; set; }
        public string TXString { get; set; }
        public double Speed { get; set; }
        public double SendEvery { get; set; }
        public int Modulation { get; set; }
        public byte[] data { get; set; }
        public bool data_sendtest { get; set; }
        public bool pttrig { get; set; }
        public double HellWidth { get; set; }
        public double Baud { get; set; }
        /// <summary>
        /// Fills samplecount floats from buffer[offset] onward and always reports that count as
        /// produced. Any Modulation value other than 0, 1, 2, 10 or 11 leaves those slots as they
        /// were.
        /// </summary>
        public override int Read(float[] buffer, int offset, int samplecount)
        {
            // The sample rate is read again on every call, so sampleTime always matches the
            // WaveFormat set on this provider.
            this.sampleRate = this.WaveFormat.SampleRate;
            this.sampleCount = samplecount;
            double sampleTime = 1.0 / this.sampleRate;
            for (int index = 0; index < this.sampleCount; ++index)
            {
                if (this.Modulation == 0)
                    buffer[index + offset] = (float)this.generate_morse(this.Buffered_TXString, this.Speed, this.Amplitude, this.Frequency);
                if (this.Modulation == 1)
                    buffer[index + offset] = (float)this.generate_bell202(this.buffered_data, this.Amplitude);
                if (this.Modulation == 2)
                    buffer[index + offset] = (float)this.generate_hell(this.Buffered_TXString, this.Speed, this.Amplitude, this.Frequency);
                if (this.Modulation == 10)
                    buffer[index + offset] = (float)this.generate_sin(this.Amplitude, 1200.0, 0.0, 0.0);
                if (this.Modulation == 11)
                    buffer[index + offset] = (float)this.generate_sin(this.Amplitude, 2200.0, 0.0, 0.0);
                this.time += sampleTime;
                ++this.sample;
                if (this.sample >= this.sampleRate)
                    this.sample = 0;
            }
            return this.sampleCount;
        }
        /// <summary>
        /// The phase comes from the absolute clock, so successive calls at one frequency join into
        /// a continuous sine with no phase jumps.
        /// </summary>
        private double generate_sin(
          double amplitude,
          double frequency,
          double phase,
          double offset)
        {
            return amplitude * Math.Sin(2.0 * Math.PI * frequency * this.time + phase) + offset;
        }
        /// <summary>
        /// Returns 1 for the first `timeoff` seconds of each `timeon + timeoff` cycle and 0 for the
        /// rest. With both at 0.05 and time 0.12, the cycle is 0.1, cycleTime is 0.02, and the
        /// result is 1.
        /// </summary>
        private double generate_periodic(double timeon, double timeoff)
        {
            double cycleTime = this.time - (int)(this.time / (timeon + timeoff)) * (timeon + timeoff);
            return cycleTime >= timeoff ? 0.0 : 1.0;
        }
        /// <summary>
        /// Returns 1 only inside the window [timeon, timeon + period).
        /// </summary>
        private double generate_monostable(double timeon, double period)
        {
            return this.time >= timeon && this.time < timeon + period ? 1.0 : 0.0;
        }
        /// <summary>
        /// Returns 1 on every level change of a square wave whose halves last `period` seconds,
        /// which is one event every `period` seconds. With SendEvery at 2 that is every 120 s. The
        /// wave starts at 1 while laststate starts at 0, so the first call fires.
        /// </summary>
        private double generate_event(double time, double period)
        {
            double state = this.generate_periodic(period, period);
            if (this.gevent_laststate == state)
            {
                this.gevent_laststate = state;
                return 0.0;
            }
            this.gevent_laststate = state;
            return 1.0;
        }
        private double generate_morse(
          string cw_string,
          double speed_wpm,
          double amplitude,
          double frequency)
        {
            // Keys the rig on the very first sample.
            if (this.time == 0.0 && this.pttrig)
                this.key_rig();
            // Each SendEvery event restarts a message that had been stopped and keys the rig
            // again.
            if (this.generate_event(this.time, this.SendEvery * 60.0) == 1.0)
            {
                this.disable = false;
                if (this.pttrig)
                    this.key_rig();
            }
            // The message's last element still plays out before the silence and the unkeying.
            if (this.disable && this.time > this.timeon + this.length)
            {
                if (this.pttrig)
                    this.unkey_rig();
                return 0.0;
            }
            // Standard dit length in seconds: at 12 wpm a dit is 0.1 s and a dah 0.3 s.
            double dit = 1.2 / speed_wpm;
            // The dit clock rises once per dit. A new element is chosen only on that rise, and
            // only once the previous tone window has ended.
            this.timer_this_state = this.generate_periodic(dit / 2.0, dit / 2.0);
            if (this.timer_last_state != this.timer_this_state && this.timer_this_state == 1.0 && this.time > this.timeon + this.length)
            {
                // A character missing from the table keeps entry 0, so it is sent as 'A'.
                int entry = 0;
                for (int index = 0; index < morse_table.Length; ++index)
                {
                    if (char.ToUpper(cw_string[this.cw_position]) == morse_table[index].character)
                    {
                        entry = index;
                        break;
                    }
                }
                // A dah is three dits long.
                this.length = !morse_table[entry].data[this.char_position] ? dit : dit * 3.0;
                double wait;
                // A space sounds no tone and waits 8.5 dits before the next element may start.
                if (cw_string[this.cw_position] == ' ')
                {
                    wait = 8.5 * dit;
                    this.length = 0.0;
                }
                else
                    wait = this.char_position != 0 ? 0.5 * dit : 3.5 * dit;
                // The last element of a character moves on to the next character, and the end of
                // the text starts a new pass.
                if (this.char_position == morse_table[entry].n - 1)
                {
                    this.char_position = 0;
                    ++this.cw_position;
                    if (this.cw_position >= cw_string.Length)
                    {
                        // New text from TXString takes effect only here, at the end of a whole
                        // pass.
                        this.Buffered_TXString = this.TXString;
                        // With SendEvery at 0 the message repeats at once. Otherwise, once this
                        // last element has played, output is silent and the rig is unkeyed until
                        // the next event.
                        if (this.SendEvery == 0.0)
                        {
                            this.cw_position = 0;
                        }
                        else
                        {
                            this.cw_position = 0;
                            this.disable = true;
                        }
                    }
                }
                else
                    ++this.char_position;
                // The tone begins `wait` seconds after this tick and lasts `length` seconds.
                this.timeon = this.time + wait;
            }
            this.timer_last_state = this.timer_this_state;
            // The monostable gates the carrier, so the output is silent outside [timeon, timeon +
            // length).
            return this.generate_sin(amplitude * this.generate_monostable(this.timeon, this.length), frequency, 0.0, 0.0);
        }
        /// <summary>
        /// Sends txbitmap column by column. Each black pixel in the current column adds a tone
        /// whose frequency depends on its row, so the text appears in a spectrum display. Read
        /// passes Speed as pixel_time, so Speed is used as seconds per column.
        /// </summary>
        private double generate_hell(
          string cw_string,
          double pixel_time,
          double amplitude,
          double frequency)
        {
            // Without a bitmap, it is built from TXString before the first column is read.
            if (this.txbitmap == null)
            {
                this.Buffered_TXString = this.TXString;
                this.generate_hell_bitmap(this.Buffered_TXString);
                this.xpos = 0;
            }
            if (this.time == 0.0 && this.pttrig)
                this.key_rig();
            if (this.generate_event(this.time, this.SendEvery * 60.0) == 1.0)
            {
                this.disable = false;
                if (this.pttrig)
                    this.key_rig();
            }
            if (this.disable)
                return 0.0;
            // Both edges of this clock count, so each column lasts pixel_time seconds.
            this.timer_this_state = this.generate_periodic(pixel_time / 1.0, pixel_time / 1.0);
            if (this.timer_last_state != this.timer_this_state)
            {
                // Exact comparison with black works because the bitmap is drawn with single-bit
                // text rendering.
                for (int index = 0; index < this.txbitmap.Height; ++index)
                    this.sines[index] = this.txbitmap.GetPixel(this.xpos, index).ToArgb() == this.black;
                ++this.xpos;
                // After the last column the bitmap is rebuilt from the current TXString. In timed
                // mode the output then stays silent and unkeyed until the next event.
                if (this.xpos >= this.txbitmap.Width)
                {
                    this.Buffered_TXString = this.TXString;
                    this.generate_hell_bitmap(this.Buffered_TXString);
                    this.xpos = 0;
                    if (this.SendEvery != 0.0)
                    {
                        this.disable = true;
                        if (this.pttrig)
                            this.unkey_rig();
                    }
                }
            }
            this.timer_last_state = this.timer_this_state;
            // Rows spread over HellWidth Hz from top to bottom. With Frequency 800, HellWidth 10
            // and a 12-row bitmap, row 0 is at 805 Hz, each row is 0.833 Hz lower, and row 11 is
            // at about 795.8 Hz.
            double topFrequency = frequency + this.HellWidth / 2.0;
            double rowStep = this.HellWidth / this.txbitmap.Height;
            double sum = 0.0;
            for (int index = 0; index < this.txbitmap.Height; ++index)
            {
                if (this.sines[index])
                {
                    // The window opens at the current time, so it yields 1 for any positive
                    // pixel_time and each black row adds a full-amplitude tone.
                    double pixelAmplitude = amplitude * this.generate_monostable(this.time, pixel_time / 1.0);
                    sum += this.generate_sin(pixelAmplitude, topFrequency - rowStep * index, 0.0, 0.0);
                }
            }
            // The rows add up, so a column with several black pixels can peak above `amplitude`.
            return sum;
        }
        /// <summary>
        /// Sends buffered_data as NRZI AFSK, least significant bit of each byte first, with
        /// HDLC-style bit stuffing inside the payload. A frame is 48 flag bytes, then the payload,
        /// then 48 flag bytes.
        /// </summary>
        private double generate_bell202(byte[] data, double amplitude)
        {
            // Raising buffers_sent to 2 on the first sample makes the first timed burst send two
            // frames. The first of these is the constructor's flag-only frame, then `data`. Later
            // bursts send one frame each.
            if (this.time == 0.0)
            {
                ++this.buffers_sent;
                if (this.pttrig)
                    this.key_rig();
            }
            if (this.generate_event(this.time, this.SendEvery * 60.0) == 1.0)
            {
                this.disable = false;
                if (this.pttrig)
                    this.key_rig();
            }
            if (this.disable)
                return 0.0;
            // One bit per clock edge, so a bit lasts 1/Baud seconds: 833 µs at 1200 baud, or 40
            // samples at 48000 Hz.
            double timeoff = 1.0 / this.Baud;
            this.timer_this_state = this.generate_periodic(timeoff, timeoff);
            if (this.timer_last_state != this.timer_this_state)
            {
                // Bits go out from bit 0 to bit 7 of each byte.
                int bit = this.buffered_data[this.data_pointer] >> this.bit_pointer & 1;
                // The 48 flag bytes (126) at each end of a frame skip the stuffing count, and a
                // payload byte of 126 does not. The counter is held at 6 and a 0 bit still flips
                // outbit, so flags are NRZI-encoded like the rest.
                if (this.data_pointer >= 48 && this.data_pointer < this.buffered_data.Length - 48)
                {
                    if (bit == 0)
                    {
                        this.outbit ^= 1;
                        this.stuff_counter = 6;
                    }
                    else
                        --this.stuff_counter;
                }
                else
                {
                    this.stuff_counter = 6;
                    if (bit == 0)
                        this.outbit ^= 1;
                }
                // After a sixth consecutive payload 1, the line flips for a stuffed 0 and
                // bit_pointer does not advance, so that 1 is sent on the next bit time. For
                // payload bits 111111, the line carries 11111 0 1.
                if (this.stuff_counter == 0)
                {
                    this.outbit ^= 1;
                    this.stuff_counter = 6;
                }
                else
                {
                    ++this.bit_pointer;
                    if (this.bit_pointer == 8)
                    {
                        this.bit_pointer = 0;
                        ++this.data_pointer;
                        // At the end of a frame the `data` array itself becomes the next frame.
                        // Changes made to `data` before this point are sent; later ones go out
                        // with the following frame.
                        if (this.data_pointer == this.buffered_data.Length)
                        {
                            this.buffered_data = this.data;
                            this.data_pointer = 0;
                            if (this.SendEvery != 0.0)
                            {
                                --this.buffers_sent;
                                if (this.buffers_sent == 0)
                                {
                                    this.buffers_sent = 1;
                                    this.disable = true;
                                    if (this.pttrig)
                                        this.unkey_rig();
                                }
                            }
                        }
                    }
                }
                // At 1200 baud, line level 0 sends 2200 Hz and line level 1 sends 1200 Hz. At 300
                // baud they send 2310 Hz and 2110 Hz. Any other Baud keeps the previous frequency.
                if (this.outbit == 0)
                {
                    if (this.Baud == 1200.0)
                        this.new_freq = 2200.0;
                    if (this.Baud == 300.0)
                        this.new_freq = 2310.0;
                    amplitude *= 1.0;
                }
                else
                {
                    if (this.Baud == 1200.0)
                        this.new_freq = 1200.0;
                    if (this.Baud == 300.0)
                        this.new_freq = 2110.0;
                    amplitude *= 1.0;
                }
                // Each bit restarts the one-bit window, so the carrier stays on while bits keep
                // coming.
                this.timeon = this.time;
            }
            this.timer_last_state = this.timer_this_state;
            double state = this.generate_monostable(this.timeon, timeoff);
            // Chooses the new phase so that sin(2π·old_freq·t + old_phase) and sin(2π·new_freq·t +
            // new_phase) agree at the switch time. The waveform therefore has no jump. When the
            // frequency is unchanged, the phase stays the same.
            this.new_phase = this.old_phase + 2.0 * Math.PI * this.time * (this.old_freq - this.new_freq);
            this.old_freq = this.new_freq;
            this.old_phase = this.new_phase;
            return this.generate_sin(amplitude * state, this.new_freq, this.new_phase, 0.0);
        }
        /// <summary>
        /// A CRC-16 over the bytes, taken least significant bit first, with register start 0xFFFF,
        /// reflected polynomial 0x8408 (33800) and final inversion. These are the register rules of
        /// the CRC-16/X.25 frame check. The result is then bit-reversed and returned as its high
        /// byte followed by its low byte.
        /// </summary>
        private byte[] packet_crc(byte[] bytes)
        {
            ushort crc = ushort.MaxValue;
            for (int index = 0; index < bytes.Length; ++index)
            {
                for (int bitIndex = 0; bitIndex <= 7; ++bitIndex)
                {
                    int bit = bytes[index] >> bitIndex & 1;
                    int lowBit = crc & 1;
                    crc >>= 1;
                    if (lowBit != bit)
                        crc ^= 33800;
                }
            }
            ushort inverted = (ushort)(crc ^ ushort.MaxValue);
            ushort reversed = 0;
            // Reverses the 16 bits. For example, inverted 0x0001 becomes 0x8000, which is returned
            // as {0x80, 0x00}.
            for (int index = 15; index >= 0; --index)
            {
                if ((inverted >> index & 1) == 1)
                    reversed |= 32768;
                if (index != 0)
                    reversed >>= 1;
            }
            return new byte[2]
            {
                BitConverter.GetBytes(reversed)[1],
                BitConverter.GetBytes(reversed)[0]
            };
        }
        /// <summary>
        /// Builds a frame around the standard CRC check string "123456789", with no address field.
        /// It has 48 flags at each end, matching the payload test in generate_bell202.
        /// </summary>
        public byte[] construct_message_test()
        {
            string payload = "123456789";
            // Code page 1252 turns the two CRC bytes into characters so they can be joined into
            // one string, which is encoded back to bytes at the end.
            string crc = Encoding.GetEncoding(1252).GetString(this.packet_crc(Encoding.GetEncoding(1252).GetBytes(payload)));
            byte[] leadingFlags = new byte[48];
            for (int index = 0; index < leadingFlags.Length; ++index)
                leadingFlags[index] = 126;
            byte[] trailingFlags = new byte[48];
            for (int index = 0; index < trailingFlags.Length; ++index)
                trailingFlags[index] = 126;
            return Encoding.GetEncoding(1252).GetBytes(Encoding.GetEncoding(1252).GetString(leadingFlags) + payload + crc + Encoding.GetEncoding(1252).GetString(trailingFlags));
        }
        /// <summary>
        /// Builds a frame for generate_bell202 from the fixed address string, a control/PID prefix
        /// and aprs_string. The CRC covers the address and information, and 48 flags go at each
        /// end.
        /// </summary>
        public byte[] construct_message(string aprs_string)
        {
            string addresses = "APRS   CYSANIX0WIDE1 1WIDE2 2";
            char[] shifted = addresses.ToCharArray();
            // Each address character is moved up one bit, which leaves bit 0 free as the
            // end-of-address marker.
            for (int index = 0; index < shifted.Length; ++index)
                shifted[index] = (char)(shifted[index] << 1);
            // Sets bit 0 of the final address byte to mark the end of the address field. This runs
            // before the seventh-character masking below, and that masking keeps bit 0.
            shifted[shifted.Length - 1] = (char)(shifted[shifted.Length - 1] | 1);
            // Every seventh character from index 6 keeps only its low five bits and gets bits 5
            // and 6 set. For example, '1' (0x31) shifts to 0x62, is masked to 0x02 and becomes
            // 0x62 again.
            for (int index = 6; index < shifted.Length; index += 7)
            {
                shifted[index] = (char)(shifted[index] & Convert.ToInt32("00011111", 2));
                shifted[index] = (char)(shifted[index] | Convert.ToInt32("01100000", 2));
            }
            string address = new string(shifted);
            // Bytes 0x03 and 0xF0 come before the text.
            string information = "\u0003\u00F0" + aprs_string;
            string crc = Encoding.GetEncoding(1252).GetString(this.packet_crc(Encoding.GetEncoding(1252).GetBytes(address + information)));
            byte[] leadingFlags = new byte[48];
            for (int index = 0; index < leadingFlags.Length; ++index)
                leadingFlags[index] = 126;
            byte[] trailingFlags = new byte[48];
            for (int index = 0; index < trailingFlags.Length; ++index)
                trailingFlags[index] = 126;
            return Encoding.GetEncoding(1252).GetBytes(Encoding.GetEncoding(1252).GetString(leadingFlags) + address + information + crc + Encoding.GetEncoding(1252).GetString(trailingFlags));
        }
        /// <summary>
        /// Keys the transmitter by opening the named port with RTS raised. Any earlier port object
        /// is disposed of first so the same port name can be opened again.
        /// </summary>
        private void key_rig()
        {
            if (this.pttport != null)
                this.pttport.Dispose();
            // Any failure, such as an unknown or busy port, is swallowed. The audio still plays,
            // unkeyed.
            try
            {
                this.pttport = new SerialPort(this.pttcomport);
                this.pttport.Handshake = Handshake.None;
                this.pttport.RtsEnable = true;
                this.pttport.Open();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Unkeys by closing the port that key_rig opened. It does nothing if none is open.
        /// </summary>
        private void unkey_rig()
        {
            if (this.pttport == null || !this.pttport.IsOpen)
                return;
            this.pttport.Close();
        }
        /// <summary>
        /// Renders the text in 9-pixel Verdana onto a bitmap sized by TextRenderer, replacing
        /// txbitmap. Black pixels become the tones in generate_hell.
        /// </summary>
        public void generate_hell_bitmap(string text)
        {
            Font font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Pixel);
            Size size = TextRenderer.MeasureText(text, font);
            this.txbitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(this.txbitmap))
            {
                // Single-bit rendering leaves every pixel either pure black or untouched, which
                // the exact black test in generate_hell relies on.
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // Drawn 2 pixels above the top edge, so the top 2 rows of the glyphs fall outside
                // the bitmap.
                graphics.DrawString(text, font, Brushes.Black, new PointF(0.0f, -2f));
                // A 4× enlarged copy kept in txbitmap_scaled. generate_hell reads only txbitmap.
                this.txbitmap_scaled = this.ResizeBitmap(this.txbitmap, this.txbitmap.Width * 4, this.txbitmap.Height * 4);
            }
        }
        /// <summary>
        /// Nearest-neighbour scaling with no smoothing, so each source pixel becomes a solid block.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
        {
            Bitmap image = new Bitmap(nWidth, nHeight);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                graphics.DrawImage(b, 0, 0, nWidth, nHeight);
            }
            return image;
        }
        /// <summary>
        /// In every table entry n equals data.Length. generate_morse uses n to find a character's
        /// last element.
        /// </summary>
        public struct MorseCharacter
        {
            public char character;
            public int n;
            public bool[] data;
            public MorseCharacter(char asciicharacter, int numberofparts, bool[] ditdahdata)
            {
                this.character = asciicharacter;
                this.n = numberofparts;
                this.data = ditdahdata;
            }
        }
    }
}
