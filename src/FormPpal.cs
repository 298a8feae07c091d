/*
 * Main window of a depth monitor. It receives framed binary packets from a USB interface or over
 * BLE, decodes depth, speed, tension, battery and alarm bits from the selected device, and shows
 * them with gauges, labels and blinking LEDs. The 1 ms precision timer runs lecturaUSB. Frames
 * reaching ProcesarPaquete are validated, copied as raw bytes into shared buffers, and flagged
 * through actualizarDatos. The 100 ms tick then turns those bytes into numbers, raises alarm
 * dialogs, tracks data and disconnection timeouts, and refreshes the UI. Commands wait in a static
 * queue that ProcesarPaquete drains right after it accepts a packet. Devices are keyed by Id, with
 * DWMT units numbered above 10000, and connectDepthDevice maps the combo text "Prefix-SubId" back
 * to that Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Threading;

using PrecisionTiming;

using InTheHand.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;

namespace depthMonitorPC
{
    public partial class FormPpal : Form
    {
        //Constantes
        public const string SoftwareVersion = "1.0.0";
        /// <summary>
        /// Values of the static device field. ProcesarPaquete sets DTR for packet types 48, 49, 64,
        /// 65 and 66 and DWMT for type 129, and the tick picks its decoding branch from it.
        /// </summary>
        public const int DEVICE_TYPE_DTR = 1;
        public const int DEVICE_TYPE_DWMT = 2;
        public const int BLE_TIEMPO_SIN_ANUNCIO_SEG = 15;
        public const int BLE_TIMEOUT_RESPUESTA_MS = 500;

        /// <summary>
        /// Static reference to the form, assigned in the constructor, so static members and other
        /// forms can reach it; a second FormPpal would overwrite it.
        /// </summary>
        public static FormPpal instance;
        /// <summary>
        /// Started in the constructor with a 1 ms interval calling lecturaUSB; it runs
        /// independently of the WinForms timers that drive the UI.
        /// </summary>
        public static PrecisionTimer Timer1ms = new PrecisionTimer();

        //USB
        public static IntPtr m_hUSBDevice = IntPtr.Zero;
        /// <summary>
        /// Passed as the last argument of SI_Read in ReadCOM and left at IntPtr.Zero.
        /// </summary>
        private static IntPtr oAux = IntPtr.Zero;
        /// <summary>
        /// Gate for bytesInRxBuf and ReadCOM, which return 0 while it is false; cleared by the tick
        /// as soon as no interface is counted.
        /// </summary>
        public static bool OpenedUSB = false;
        /// <summary>
        /// Set only at the end of openUSB, after inicializarXbee, and cleared by the tick when the
        /// interface count drops to zero.
        /// </summary>
        private bool arrancarLectura = false;
        public static string serial = "";
        /// <summary>
        /// Shared receive buffer that ReadCOM overwrites on every read; callers must consume it
        /// before the next read, and a single read never returns more than its 1000 bytes.
        /// </summary>
        public static byte[] dato = new byte[1000];
        private uint bytesWritten;
        /// <summary>
        /// Byte queues holding bytes as uint, the element type ProcesarPaquete takes for one frame.
        /// </summary>
        private Queue<uint> bufferDatos = new Queue<uint>();
        private Queue<uint> packetXBEE = new Queue<uint>();
        private int packetXBEEStatus = 0;
        private uint tiempo_ms = 0;

        //BLE
        private BluetoothLEAdvertisementWatcher bleWatcher;
        /// <summary>
        /// Result of the Bluetooth availability check made synchronously in the constructor.
        /// </summary>
        private bool bluetoothEnabled = false;
        /// <summary>
        /// Ticks left during which the title shows "BLE Initializing"; the tick decrements it and
        /// then switches the title to "BLE Scanning".
        /// </summary>
        private int contadorInitBLE = 0;
        private RemoteGattServer gattUsed;
        public static GattCharacteristic characteristicUsed;
        private Queue<uint> packetBLE = new Queue<uint>();
        private int packetBLEStatus = 0;
        private int packetBLELength = 0;

        //Cola de comandos y respuestas
        private static Queue<(byte, byte[], uint)> commandQueue = new Queue<(byte, byte[], uint)>();
        private byte cmdEnviado;
        private byte[] datoEnviado;
        private uint bytesDatoEnviado;
        private bool esperandoRespuesta = false;
        public static bool esperandoRespuestaBLE = false;
        private bool flagRespuestaRecibida = false;
        private byte[] datoRespuesta = new byte[1000];
        private int lengthRespuesta = 0;
        public static int contador1ms = 0;
        public static int retryCount = 0;
        private int intentosRespuesta = 0;
        private int delayComandoFirmware = 0;
        private int delayComandoFilenumber = 0;

        //Dispositivos
        private List<DepthDevice> ListaDepthDevices = new List<DepthDevice>();
        /// <summary>
        /// Copy of ListaDepthDevices taken at the last combo rebuild; the tick compares against it
        /// to decide whether the combo needs rebuilding.
        /// </summary>
        private List<DepthDevice> ListaDepthDevicesPrevia = new List<DepthDevice>();
        /// <summary>
        /// Device picked by connectDepthDevice, or null when none is connected; the disconnection
        /// timeout clears it.
        /// </summary>
        private DepthDevice selectedDevice;
        /// <summary>
        /// Id of the connected device: 0 means none, and a value above 10000 means a DWMT.
        /// ProcesarPaquete ignores packets whose embedded device number differs, except BLE type
        /// 129 packets.
        /// </summary>
        public static int DTRnumber = 0;
        public static ushort newDTRnumber = 0;
        /// <summary>
        /// Type of the last accepted packet (DEVICE_TYPE_DTR or DEVICE_TYPE_DWMT), not of the combo
        /// selection; it picks the decoding branch in the tick and the logging branch in
        /// btnLogging_Click.
        /// </summary>
        public static int device = 0;
        /// <summary>
        /// Set to true by packet types 48, 49, 64 and 65 and to false by type 66.
        /// </summary>
        public static bool fg_DTRVersionAnterior = false;
        public string DTRname = "";
        private string nameDevice = "";
        public float firmware = 0.0f;
        public int multiplier = 0;
        public short divider = 0;
        public short offset = 0;
        public float gainTension = 0;
        public static bool flagGISTPresent = false;
        public static bool simulandoDepth = false;
        private FormSimulation formSimulation;
        private FormSimulacionPC formSimulationPC;

        //Datos recibidos
        private byte[] depth4b = new byte[4];
        private byte[] speed4b = new byte[4];
        private byte[] time4b = new byte[4];
        private byte[] tension2b = new byte[2];
        private byte[] pulsos4b = new byte[4];
        private byte[] diffPulsos4b = new byte[4];
        private byte[] wheelFactor4b = new byte[4];
        private byte[] encoderFactor2b = new byte[2];
        /// <summary>
        /// Two raw battery bytes; the DTR branch takes index 1 as the high byte and the DWMT branch
        /// takes index 0 as the high byte. They are zeroed on each new connection and are filled
        /// only by packet types 66 and 129.
        /// </summary>
        private byte[] batteryVoltage = new byte[2];
        private byte status1 = 0;
        private byte status2 = 0;
        /// <summary>
        /// Alarm bits from the device, as the tick reads them: 1 means alarms enabled, 2 low
        /// tension, 4 high tension, 8 top depth, 16 bottom depth, 32 high differential and 64 relay
        /// open. Packet types 48 and 49 leave it untouched.
        /// </summary>
        private byte flagsAlarmas = 0;
        public static float depth = 0;
        public static float speed = 0;
        public int tension = 0;
        /// <summary>
        /// Sliding window of the last 25 tension samples, oldest at index 0. Each data update
        /// shifts it left and stores the new sample at index 24.
        /// </summary>
        private int[] bkTension = new int[25];
        private int diferencial = 0;
        public static float wheelFactor = 0;
        public static int encoderFactor = 0;
        /// <summary>
        /// Window for the DWMT speed moving average; it holds at most five values while averaging
        /// and four between updates.
        /// </summary>
        private Queue<float> speedQueue = new Queue<float>();
        private Queue<float> batteryVoltageQueue = new Queue<float>();
        private float fBatteryVoltage = 0;
        private float fBatteryPercentage = 0;
        /// <summary>
        /// Handoff flag: ProcesarPaquete sets it after filling the raw buffers, and the tick clears
        /// it and decodes them once.
        /// </summary>
        private bool actualizarDatos = false;
        /// <summary>
        /// Set on every accepted packet alongside actualizarDatos.
        /// </summary>
        private bool nuevoDatoARegistrar = false;
        /// <summary>
        /// True while packets keep arriving; it lights the data LED and is cleared after 30 ticks
        /// without an update.
        /// </summary>
        private bool receivingData = false;

        //Alarmas
        public static int TDA, BDA, HDA, HTA, LTA, TDW, BDW, HDW, HTW, LTW;
        public static bool RespuestaDTR = false;
        private bool habilitarGbAlarmas = false;
        private bool alarmasTensionDisparadas = false;
        private bool alarmasDepthDisparadas = false;
        private bool flagCartelAlarma = false;
        private bool flagCartelAlarmaAbierto = false;
        private bool flagCartelRelay = false;
        private bool flagNuevaCondicionAlarmaTension = true;
        private bool flagNuevaCondicionAlarmaDepth = true;
        /// <summary>
        /// Set to true right before each change of cbEnableAlarm.Checked made by the tick rather
        /// than by the user.
        /// </summary>
        private bool alarmChangedByCode = false;
        /// <summary>
        /// Ticks to wait before another alarm or relay dialog may open; set to 10 when the user
        /// answers Yes.
        /// </summary>
        private int delayCartelAlarma = 0;
        /// <summary>
        /// While non-zero, the tick stops syncing cbEnableAlarm with alarm bit 1, which keeps the
        /// checkbox from flickering right after a command that changes the alarms.
        /// </summary>
        private int delay_1seg_ALARMAS = 0;
        /// <summary>
        /// Looped while a DWMT depth alarm dialog is pending, and stopped on Yes or as soon as no
        /// depth alarm bit is set.
        /// </summary>
        private System.Media.SoundPlayer player = new System.Media.SoundPlayer();

        //Archivo LAS
        public static string filePath = "";
        public static string fileName = "";
        public bool loggingPC = false;
        private bool loggingDTR = false;
        private bool SD_Ready = false;
        private bool intentoArchivoSD = false;
        private bool fileWithoutFileNumber = false;
        private bool flagPedirFilenumber = false;
        private int filenumber = 0;
        private bool primerDato = false;
        private bool sincronizarTiempo = false;
        private long tiempoInicial = 0;
        private long tiempoActual = 0;
        /// <summary>
        /// Counted down by 10 on each data update, floored at 0; the stop-logging paths set it to
        /// 200, which is 20 updates.
        /// </summary>
        private int retardoCerrarArchivo = 0;
        /// <summary>
        /// Milliseconds counted down by 100 per tick, floored at 0; starting a DTR log sets it to
        /// 500, which is five ticks.
        /// </summary>
        private int delaySD_ms = 0;
        private DateTime datePC;
        private DateTime dateFile;
        private System.Globalization.CultureInfo enEN = new System.Globalization.CultureInfo("en-US");

        //Pantalla y temporizadores
        private System.Drawing.Size screenSize;
        private System.Drawing.Size screenSizePrevio;
        private bool flag_LowBattery = false;
        /// <summary>
        /// Counted down by 100 per tick; flag_LowBattery is cleared when it reaches 0.
        /// </summary>
        private int delayLowBattery_ms = 0;
        private bool flag_SincronizarGIST = false;
        private bool ledsEncendidos = false;
        /// <summary>
        /// Tick counter for the LED blink; every 8 ticks the LEDs toggle between all-off and
        /// on-as-state-allows.
        /// </summary>
        private int contador1seg = 0;
        /// <summary>
        /// Ticks since the last data update; reset on each update, and at 30 it triggers the
        /// no-data reset.
        /// </summary>
        private int contador1segAux = 0;
        /// <summary>
        /// Tick counter for the device-list check, which runs when it exceeds 50.
        /// </summary>
        private int contador5seg = 0;
        private bool pasaron5seg = false;
        /// <summary>
        /// Incremented on each tim200msec tick.
        /// </summary>
        private int contadorTiempoMuestras = 0;
        /// <summary>
        /// Ticks left before the selected device is dropped. It is reloaded to 150 on each data
        /// update and to 300 when a connection is attempted.
        /// </summary>
        private int timeoutDesconexion = 0;

        /// <summary>
        /// Sequential layout keeps the field order and sizes expected by the Win32 FLASHWINFO
        /// structure passed to FlashWindowEx.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        /// <summary>
        /// Native call used to flash the window's caption and taskbar button when a DWMT depth
        /// alarm fires.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Builds the form, loads the GIST flag and the saved well name, starts the 1 ms read timer
        /// and the BLE scan, and blocks until Bluetooth availability is known.
        /// </summary>
        public FormPpal()
        {
            InitializeComponent();
            instance = this;
            lblVersion.Text = "v" + SoftwareVersion;
            flagGISTPresent = Properties.Settings.Default.GIST;
            // The per-user registry key path includes SoftwareVersion, so a new version string
            // reads a different key; when the key is missing, the well-name box keeps its designer
            // text.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Gartato Technologies\\DepthMonitorPC V" + SoftwareVersion + "\\Program Folders");
            if (key != null)
                tbWellName.Text = key.GetValue("WellName", "").ToString();

            // From here on, lecturaUSB runs every millisecond, independently of whether a USB
            // interface is open; OpenedUSB gates the actual reads.
            Timer1ms.SetInterval(lecturaUSB, 1);
            Timer1ms.Start();

            // Running the async check through Task.Run keeps its continuations off the UI context,
            // so waiting on Result here does not deadlock the constructor.
            bluetoothEnabled = System.Threading.Tasks.Task.Run(() => Bluetooth.GetAvailabilityAsync()).Result;
            contadorInitBLE = 30; //3 segundos
            iniciarEscaneoBLE();
            timerBLE.Enabled = true;
        }

        /// <summary>
        /// Reads a single-precision float from the first four bytes in machine byte order.
        /// </summary>
        private static float ToFloat(byte[] bytes)
        {
            return BitConverter.ToSingle(bytes, 0);
        }

        /// <summary>
        /// Main UI loop. It decodes the latest packet if actualizarDatos is set, drives alarm
        /// dialogs, counts down the no-data and disconnection timeouts, blinks the LEDs, refreshes
        /// labels, gauges and title, polls the USB interface count, and rebuilds the device combo
        /// when the list changes.
        /// </summary>
        private void tmr100msec_Tick(object sender, EventArgs e)
        {

            // Comparing against the previous size calls resizeApp once per size change instead of
            // on every tick.
            screenSize = Size;
            if (screenSizePrevio != screenSize)
            {
                screenSizePrevio = screenSize;
                resizeApp();
            }

            // One-shot request: clearing the flag first ensures a single sync window opens per
            // request.
            if (flag_SincronizarGIST)
            {
                flag_SincronizarGIST = false;
                FormSyncGist formulario_syncGist = new FormSyncGist(this);
                formulario_syncGist.Show();

            }

            // Runs once per packet handed over by ProcesarPaquete; without new data the rest of
            // the tick keeps showing the last decoded values.
            if (actualizarDatos)
            {
                actualizarDatos = false;
                
                checkByteStatus();


                string alarmasTexto = "";
                alarmasTensionDisparadas = false;
                alarmasDepthDisparadas = false;

                if (habilitarGbAlarmas) { //DTR 0.0.9.4 y después
                    gbAlarms.Enabled = true;
                }
                else { //Menor o igual a 0.0.9.4
                    gbAlarms.Enabled = true;
                }
                // Bit 1 is the master enable; with it clear, no alarm text or dialog is produced
                // and the label reads "Alarms Disabled.".
                if ((flagsAlarmas & 1) > 0)
                {
                    if ((flagsAlarmas & 2) > 0)
                    {
                        alarmasTexto += "Low Tension";
                        alarmasTensionDisparadas = true;
                    }
                    if ((flagsAlarmas & 4) > 0)
                    {
                        alarmasTexto += "High Tension";
                        alarmasTensionDisparadas = true;
                    }
                    if ((flagsAlarmas & 32) > 0)
                    {
                        if (alarmasTexto == "")
                            alarmasTexto += "High Diferential";
                        else
                            alarmasTexto += " - High Differential";
                        alarmasTensionDisparadas = true;
                    }
                    if ((flagsAlarmas & 8) > 0)
                    {
                        if (alarmasTexto == "")
                            alarmasTexto += "Top Depth";
                        else
                            alarmasTexto += " - Top Depth";
                        alarmasDepthDisparadas = true;
                    }
                    if ((flagsAlarmas & 16) > 0)
                    {
                        if (alarmasTexto == "")
                            alarmasTexto += "Bottom Depth";
                        else
                            alarmasTexto += " - Bottom Depth";
                        alarmasDepthDisparadas = true;
                    }
                    if (!alarmasDepthDisparadas && !alarmasTensionDisparadas)
                    {
                        flagCartelAlarma = false;
                        lblAlertas.Text = "Alarms OK.";
                    }
                    else
                        lblAlertas.Text = "Warning: " + alarmasTexto;
                    
                    // A tension dialog opens at most once per alarm episode:
                    // flagNuevaCondicionAlarmaTension is cleared when the dialog opens and set
                    // again only when no tension bit is present on a later update.
                    if (alarmasTensionDisparadas)
                    {
                        // flagCartelAlarmaAbierto is set before the dialog and cleared after it,
                        // so a tick that runs while the dialog is open does not open a second one;
                        // delayCartelAlarma adds a 10-tick gap after a Yes.
                        if (!flagCartelAlarmaAbierto && delayCartelAlarma == 0 && flagNuevaCondicionAlarmaTension)
                        {
                            flagCartelAlarmaAbierto = true;
                            flagNuevaCondicionAlarmaTension = false;
                            if (showMessageBox("Warning: " + alarmasTexto + "\nDo you want to silence alarm on DTR?", 14) == System.Windows.Forms.DialogResult.Yes)
                            {
                                // After Yes, both delays start at 10 ticks. DWMT units get no
                                // pause command, and the answer only silences the local dialog for
                                // them.
                                delayCartelAlarma = 10;
                                if (device != DEVICE_TYPE_DWMT)
                                    AddCommandToQueue(ProtocoloGartato.CMD_PAUSE_ALARM); //Silenciar alarmas
                                delay_1seg_ALARMAS = 10;
                                flagCartelAlarmaAbierto = false;
                            }
                            else
                            {
                                flagCartelAlarmaAbierto = false;
                            }
                        }
                    }
                    else
                        flagNuevaCondicionAlarmaTension = true;
                    
                    // Same once-per-episode scheme as tension, tracked separately so a depth alarm
                    // can still prompt while a tension episode is already acknowledged.
                    if (alarmasDepthDisparadas)
                    {
                        if (!flagCartelAlarmaAbierto && delayCartelAlarma == 0 && flagNuevaCondicionAlarmaDepth)
                        {
                            flagCartelAlarmaAbierto = true;
                            flagNuevaCondicionAlarmaDepth = false;
                            // For DWMT, a depth alarm also loops the sound, restores a minimized
                            // window and flashes it ten times, so it is noticed when the window is
                            // not in front.
                            if (device == DEVICE_TYPE_DWMT)
                            {
                                player.PlayLooping();

                                // Si está minimizada, la restaura
                                if (WindowState == FormWindowState.Minimized)
                                {
                                    WindowState = FormWindowState.Normal;
                                }

                                // Llama a FlashWindowEx para parpadear la ventana
                                FLASHWINFO fInfo = new FLASHWINFO();
                                // Win32 requires cbSize to hold the structure size before the
                                // call.
                                fInfo.cbSize = (uint)Marshal.SizeOf(fInfo);
                                fInfo.hwnd = this.Handle;
                                fInfo.dwFlags = 0x00000002 | 0x00000001; // FLASHW_ALL
                                fInfo.uCount = 10; // Número de parpadeos
                                fInfo.dwTimeout = 0; // Frecuencia de parpadeo (0 = usa la configuración del sistema)
                                FlashWindowEx(ref fInfo);
                            }
                            
                            if (showMessageBox("Warning: " + alarmasTexto + "\nDo you want to silence alarm on DTR?", 14) == System.Windows.Forms.DialogResult.Yes)
                            {
                                delayCartelAlarma = 10;
                                if(device != DEVICE_TYPE_DWMT)
                                    AddCommandToQueue(ProtocoloGartato.CMD_PAUSE_ALARM); //Silenciar alarmas
                                delay_1seg_ALARMAS = 10;
                                flagCartelAlarmaAbierto = false;
                                player.Stop();
                            }
                            else
                            {
                                flagCartelAlarmaAbierto = false;
                            }
                        }
                    }
                    else
                    {
                        flagNuevaCondicionAlarmaDepth = true;
                        player.Stop();
                    }
                    
                    // Bit 64 opens a relay prompt once per relay-open episode; flagCartelRelay is
                    // cleared only when the bit drops, so answering No suppresses the prompt until
                    // then.
                    if ((flagsAlarmas & 64) > 0)
                    {
                        if (!flagCartelRelay)
                        {
                            flagCartelRelay = true;
                            alarmasTexto = "";
                            if ((flagsAlarmas & 2) > 0)
                            {
                                alarmasTexto += "Low Tension";
                            }
                            if ((flagsAlarmas & 4) > 0)
                            {
                                alarmasTexto += "High Tension";
                            }
                            if ((flagsAlarmas & 32) > 0)
                            {
                                alarmasTexto += "High Diferential";
                            }
                            // Yes queues the close-relay command and holds checkbox syncing and
                            // new dialogs for 10 ticks, as the alarm dialogs do.
                            if (showMessageBox("Relay Open: " + alarmasTexto + "\nDo you want to close Rele?", 14) == System.Windows.Forms.DialogResult.Yes)
                            {
                                delayCartelAlarma = 10;
                                AddCommandToQueue(ProtocoloGartato.CMD_CLOSE_RELE); //Cerrar relé
                                delay_1seg_ALARMAS = 10;
                            }
                        }
                    }
                    else
                        flagCartelRelay = false;
                }
                else
                {
                    // With alarms disabled, both dialog flags are reset, so re-enabling alarms can
                    // prompt again.
                    flagCartelAlarma = false;
                    flagCartelRelay = false;
                    lblAlertas.Text = "Alarms Disabled.";
                }
                
                // DWMT units send pulse counts instead of depth and speed, so depth and speed are
                // derived here from the encoder and wheel factors.
                if (device == DEVICE_TYPE_DWMT)
                {
                    deshabilitarFunciones();

                    // Both factors come from the byte-reversed buffers filled by packet type 129.
                    // An encoder factor of 0 forces depth and speed to 0 and avoids dividing by
                    // it.
                    encoderFactor = BitConverter.ToUInt16(encoderFactor2b, 0);
                    wheelFactor = ToFloat(wheelFactor4b);

                    if (encoderFactor != 0)
                    {
                        // Example: wheelFactor 0.5, 2000 pulses and encoderFactor 1000 give depth
                        // 0.5 × 2000 / 1000 = 1.0; a pulse difference of 10 then gives speed 10 ×
                        // 0.5 × 300 / 1000 = 1.5.
                        depth = (wheelFactor * BitConverter.ToInt32(pulsos4b, 0)) / encoderFactor;
                        speed = (BitConverter.ToInt32(diffPulsos4b, 0) * wheelFactor * 300) / encoderFactor; // 300: 3000mSeg (DWMT) / 10mSeg(PC)
                        
                        speedQueue.Enqueue(speed);
                       
                        // Moving average over five samples: the first four updates show 0, the
                        // fifth shows the mean of five, and the oldest is then dropped so four
                        // remain for the next update. Example: samples 1, 2, 3, 4, 5 show 3.0, and
                        // a sixth sample of 6 shows 4.0.
                        if (speedQueue.Count >= 5) // Cuando hay 5 elementos, promediar y procesar
                        {
                            while (speedQueue.Count > 5)
                                speedQueue.Dequeue();
                            speed = 0f;
                            float[] array = speedQueue.ToArray();
                            for (int i = 0; i < 5; i++)
                                speed += array[i];
                            speed = speed / 5;
                            speedQueue.Dequeue();
                        }
                        else
                        {
                            speed = 0f;
                        }
                    }
                    else
                    {
                        speed = 0f;
                        depth = 0f;
                    }
                    
                    // Battery bytes with index 0 high: bytes 2 and 0 give 512 × 2.5 × 2 / 1024 =
                    // 2.5.
                    fBatteryVoltage = (float)(((Convert.ToInt32(batteryVoltage[0])) * 256 + Convert.ToInt32(batteryVoltage[1])) * 2.5 * 2 / 1024);

                }
                else if (device == DEVICE_TYPE_DTR)
                {

                    // DTR units report depth and speed directly as floats. Tension is a signed
                    // 16-bit value with the low byte first, so bytes 0xFF, 0xFF give -1. The
                    // battery uses index 1 as the high byte: bytes 0 and 1 give 256 × 5 × 3.127 /
                    // 1024 ≈ 3.909.
                    habilitarFunciones();
                    lblBattery.Text = "Low Battery";
                    depth = ToFloat(depth4b);
                    speed = ToFloat(speed4b);

                    tension = (short)((tension2b[1] << 8) | tension2b[0]);
                    //Convertir a voltaje de batería
                    fBatteryVoltage = (float)(((Convert.ToInt32(batteryVoltage[1])) * 256 + Convert.ToInt32(batteryVoltage[0])) * 5 * 3.127 / 1024);
                }

                // A zero voltage means no battery bytes have arrived since connecting (packet
                // types 48 to 65 carry none), so the label keeps "Low Battery" and the average is
                // not fed zeros.
                if (fBatteryVoltage > 0)
                {
                    // The reading is smoothed by promediarBatteryVoltage before porcentajeBateria
                    // converts it, and the label shows the percentage rounded to a whole number.
                    fBatteryVoltage = promediarBatteryVoltage(fBatteryVoltage);
                    fBatteryPercentage = porcentajeBateria(fBatteryVoltage);
                    
                    if (flag_LowBattery)
                    {
                        lblBattery.Text = "Low Battery: " + string.Format("{0:F0}", fBatteryPercentage) + "%"; ;  
                    }
                    else
                    {

                        lblBattery.Text = "Battery Voltage: " + string.Format("{0:F0}", fBatteryPercentage) + "%"; ;
                    }
                }

                // Each data update pushes the disconnection point 150 ticks ahead and restarts the
                // 30-tick no-data counter.
                timeoutDesconexion = 150; //El timer lo decrementa cada 100ms.
                                          //Ej: treinta son 3 segundos.
                contador1segAux = 0;      //si no se comunica en 3 segundos se asume que se desconecto

                receivingData = true;

                // Shifts the window left by one and appends the newest tension, so diferencial is
                // newest minus the sample 24 updates older. Example: 1000 then, 1300 now, gives
                // 300.
                Array.Copy(bkTension, 1, bkTension, 0, bkTension.Length - 1);
                bkTension[24] = tension;
                diferencial = bkTension[24] - bkTension[0];

                // The file close delay counts down only while data keeps arriving, in steps of 10
                // per update.
                if (retardoCerrarArchivo > 10)
                    retardoCerrarArchivo -= 10;
                else
                    retardoCerrarArchivo = 0;
            }
            if (delayCartelAlarma > 0)
                delayCartelAlarma--;

            // After 30 ticks with no update, the link is treated as lost: logging and alarm state
            // are reset and the menu, alarm, send-depth and message-box windows are closed.
            contador1segAux++;
            if (contador1segAux >= 30)
            {
                receivingData = false;
                loggingPC = false;
                loggingDTR = false;
                alarmasTensionDisparadas = false;
                alarmasDepthDisparadas = false;
                flagNuevaCondicionAlarmaDepth = true;
                flagNuevaCondicionAlarmaTension = true;
                btnLogging.Text = "Start Logging";
                lblLoggingSD.Text = "SD: Not Logging";
                lblLoggingPC.Text = "PC: Not Logging";
                lblAlertas.Text = "Alarms OK";
                // Forms are collected first and closed afterwards, because closing a form removes
                // it from Application.OpenForms, and doing that inside the foreach would break the
                // enumeration.
                List<Form> formsToKeep = new List<Form>();

                // Recorri las ventanas abiertas
                foreach (Form openForm in Application.OpenForms)
                {
                    // Si la ventana es del tipo FormMenu, la guardo en la lista formsToKeep
                    if (openForm is FormMenu || openForm is FormMenuAlarmas || openForm is FormSendDepth || openForm is FormMessageBox)
                    {
                        formsToKeep.Add(openForm);
                    }
                }

                // Cierro las ventanas guardadas en la lista
                foreach (Form form in formsToKeep)
                {
                    form.Close();
                }
            }

            // When the countdown reaches zero, the selected device is disconnected and removed
            // from the list; selectedDevice becomes null, so this happens once per timeout.
            if (timeoutDesconexion > 0)
                timeoutDesconexion--;
            else
            {
                if (selectedDevice != null)
                {
                    desconectarBLE();
                    cbDTRList.SelectedIndex = -1;
                    cbDTRList.Text = string.Empty;
                    cbDTRList.Refresh();
                    // Removing the device makes it disappear from ListaDepthDevices, and the next
                    // 5-second check rebuilds the combo without it.
                    removeBLEDevice(DTRnumber);
                    DTRnumber = 0;
                    selectedDevice = null;
                }
            }
            if (delay_1seg_ALARMAS > 0)
                delay_1seg_ALARMAS--;

            // The combo is re-enabled whenever nothing is logging, so a different device can be
            // picked only after logging stops.
            if (loggingDTR || loggingPC)
                btnLogging.Text = "Stop Logging";
            else
            {
                cbDTRList.Enabled = true;
                btnLogging.Text = "Start Logging";
            }
            if (delaySD_ms >= 100)
                delaySD_ms -= 100;
            else
                delaySD_ms = 0;
            // Runs every tick after delaySD_ms has been counted down.
            archivoPC();

            if (delayLowBattery_ms >= 100)
                delayLowBattery_ms -= 100;
            else
                delayLowBattery_ms = 0;

            if (delayLowBattery_ms == 0)
                flag_LowBattery = false;

            // Keeps the checkbox in step with alarm bit 1 unless a recent dialog answer is still
            // within its 10-tick hold.
            if (delay_1seg_ALARMAS == 0) //Delay para que no actualice la alarma, ya que sino titila.
            {
                if ((flagsAlarmas & 1) > 0)
                {
                    if (!cbEnableAlarm.Checked)
                    {
                        alarmChangedByCode = true;
                        cbEnableAlarm.Checked = true;
                    }
                }
                else
                {
                    if (cbEnableAlarm.Checked)
                    {
                        alarmChangedByCode = true;
                        cbEnableAlarm.Checked = false;
                    }
                }
            }

            contador1seg++;
            // Every 8 ticks the LEDs alternate: the off phase darkens all five, and the on phase
            // lights only those whose condition holds, so an active LED blinks and an inactive one
            // stays dark.
            if (contador1seg >= 8)
            {
                if (ledsEncendidos)
                {
                    ledsEncendidos = false;
                    pbLedDataIn.Image = depthMonitorPC.Properties.Resources.ledVerdeApagado;
                    pbSDLogginLed.Image = depthMonitorPC.Properties.Resources.ledVerdeApagado;
                    pbPCLoggingLed.Image = depthMonitorPC.Properties.Resources.ledVerdeApagado;
                    pbLowBatteryLed.Image = depthMonitorPC.Properties.Resources.yellowApagado;
                    pbAlarmas.Image = depthMonitorPC.Properties.Resources.yellowApagado;
                }
                else
                {
                    ledsEncendidos = true;
                    if (receivingData)
                        pbLedDataIn.Image = depthMonitorPC.Properties.Resources.ledVerdeEncendido;
                    if (loggingPC)
                        pbPCLoggingLed.Image = depthMonitorPC.Properties.Resources.ledVerdeEncendido;
                    if (loggingDTR)
                        pbSDLogginLed.Image = depthMonitorPC.Properties.Resources.ledVerdeEncendido;
                    if (flag_LowBattery)
                        pbLowBatteryLed.Image = depthMonitorPC.Properties.Resources.yellowEncendido;
                    if (alarmasTensionDisparadas || alarmasDepthDisparadas)
                        pbAlarmas.Image = depthMonitorPC.Properties.Resources.yellowEncendido;
                }
                contador1seg = 0;
            }

            //Actualizo valores del Depth
            lblDepthValue.Text = string.Format("{0:F2}", depth);

            //Actualizo gauge diferencial
            gaugeDiferencial.Value = diferencial;

            // Actualizar el texto del label con una flecha y el valor de velocidad
            if (speed < 0)
            {
                // The two branches format the same way: "0.0" and "F1" both give one decimal.
                lblSpeedValue.Text = "\u2B06 " + speed.ToString("0.0"); // Flecha hacia arriba (Y negativo → Subiendo)
            }
            else if (speed > 0)
            {
                lblSpeedValue.Text = "\u2B07 " + string.Format("{0:F1}", speed); // Flecha hacia abajo (Y positivo → Bajando) 
            }
            else
            {
                lblSpeedValue.Text = speed.ToString("0.0"); // Sin dirección clara
            }


            //Actualizo valores Tensión
            gaugeTension.Value = (tension / 100);
            // The label shows the raw tension, while the gauge above it gets tension / 100 with
            // integer division, so 1234 gives 12 and -50 gives 0.
            lblTensionValue.Text = tension.ToString();

            //Actualizo la fecha
            int year = System.DateTime.Now.Year;
            int month = System.DateTime.Now.Month;
            int day = System.DateTime.Now.Day;
            int hours = System.DateTime.Now.Hour;
            int minutes = System.DateTime.Now.Minute;
            int seconds = System.DateTime.Now.Second;
            lblDate.Text = day.ToString("00") + "/" + month.ToString("00") + "/" + year.ToString() + " " + hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");


            // The title is rebuilt from scratch every tick, so each suffix reflects the current
            // USB, device and BLE state.
            string titulo = "DepthMonitorPC";
            // With no interface counted, the handle is closed and reading stops; once one
            // reappears, conectarInterfaz opens it again on the next tick.
            if (contarInterfaces() == 0)
            {
                if(m_hUSBDevice != IntPtr.Zero)
                {
                    Console.WriteLine("Cierro Handle");
                    SIUSBXP.SI_Close(m_hUSBDevice);
                    m_hUSBDevice = IntPtr.Zero;
                }
                arrancarLectura = false;
                OpenedUSB = false;
            }
            else
            {
                titulo += " - USB Connected";
                if (!OpenedUSB)
                    conectarInterfaz();
            }


            if (DTRnumber > 0)
            {
                if (selectedDevice != null)
                {
                    // Ids above 10000 are DWMT units and are shown without waiting for data; DTR
                    // units are shown only while packets are arriving.
                    if (selectedDevice.Id > 10000)
                    {
                        titulo = titulo + " - DWMT " + selectedDevice.SubId + " - " + selectedDevice.Name;
                    }
                    else
                    {
                        if(receivingData)
                            titulo = titulo + " - DTR " + selectedDevice.SubId + " - " + selectedDevice.Name;
                    }
                }
            }
            if (contadorInitBLE > 0)
            {
                contadorInitBLE--;
                titulo += " - BLE Initializing";
            }
            else
            {
                titulo += " - BLE Scanning";
            }
            this.Text = titulo; //Cambio el titulo de la app en la barra de titulo

            // The scroll value is rounded down to a multiple of 50 and used as a symmetric range.
            // Example: 173 gives pasos 3, range ±150, and a major step of 50.
            int pasos = sbValueDiferencial.Value / 50;
            int rango = pasos*50; //auxiliar multiplicado por 50 para facilitar la visualización del dato seteado

            switch (rango)
            {
                case 100:
                    gaugeDiferencial.ScaleLinesMajorStepValue = 25;
                    break;
                case 150:
                case 200:
                case 250:
                    gaugeDiferencial.ScaleLinesMajorStepValue = 50;
                    break;
                case 300:
                    gaugeDiferencial.ScaleLinesMajorStepValue = 75;
                    break;
                case 350:
                    gaugeDiferencial.ScaleLinesMajorStepValue = 70;
                    break;
                case 400:
                    gaugeDiferencial.ScaleLinesMajorStepValue = 100;
                    break;
                case 450:
                    gaugeDiferencial.ScaleLinesMajorStepValue = 150;
                    break;
                // Values not listed, such as 50 or 500, leave the previous major step in place.
                default:
               
                    break;
            }

            gaugeDiferencial.MinValue = -pasos*50;
            gaugeDiferencial.MaxValue = pasos*50;

            //Verifico que si coinciden las listas de los devices, sino actualizo la lista.
            contador5seg++;
            // Runs when the counter passes 50, that is every 51 ticks.
            if(contador5seg > 50)
            {
                pasaron5seg = true;
                contador5seg = 0;
                // Ordena por Id ascendente
                ListaDepthDevices.Sort((a, b) => a.Id.CompareTo(b.Id));
                // Compares element by element using DepthDevice equality. The snapshot is a new
                // list so later changes to ListaDepthDevices do not also change it.
                if (!ListaDepthDevices.SequenceEqual(ListaDepthDevicesPrevia))
                {
                    ListaDepthDevicesPrevia = new List<DepthDevice>(ListaDepthDevices);
                    actualizarListaDTR();
                }
            }



        }

        // Función para actualizar la lista de DTR
        private void actualizarListaDTR()
        {
            // Rebuilds the combo from ListaDepthDevices in Id order, restores the current
            // selection by Id, and auto-connects when exactly one device is listed and none is
            // selected.
            cbDTRList.Items.Clear();
            // Ordena por Id ascendente
            ListaDepthDevices.Sort((a, b) => a.Id.CompareTo(b.Id));
            for (int i = 0; i < ListaDepthDevices.Count; i++)
            {
                // Item text is "Prefix-SubId", the format connectDepthDevice splits on '-' and
                // getIndexFromDTRList searches for.
                cbDTRList.Items.Add($"{ListaDepthDevices[i].Prefix}-{ListaDepthDevices[i].SubId}");
            }
            if (selectedDevice != null) // Si hay un DTR seleccionado actualizo el textbox de la lista
            {
                // The list and combo are filled in the same order, so the list index found by Id
                // is also the combo index.
                int selectedIndex = ListaDepthDevices.FindIndex(d => d.Id == selectedDevice.Id);
                if (selectedIndex >= 0)
                    cbDTRList.SelectedIndex = selectedIndex;
            }
            // Auto-connect happens only with a single device and no current selection, so a
            // listing of two or more devices never switches on its own.
            if ((cbDTRList.Items.Count == 1) && selectedDevice == null) // Si hay un solo DTR seleccionado automáticamente lo conecto
            {
                cbDTRList.SelectedIndex = 0;
                connectDepthDevice();
            }
        }

        /// <summary>
        /// Connects to the device named by the combo selection. It parses "Prefix-SubId", adds
        /// 10000 for DWMT to get the Id, finds the device, and if it differs from DTRnumber, asks
        /// about stopping PC logging, drops the previous BLE link, resets all per-device state and
        /// requests firmware and name. On any parse or lookup failure it shows an error and
        /// restores the previous selection.
        /// </summary>
        private async void connectDepthDevice() //Es llamada de tres lugares. En el boton Connect
                                                // al modificar el cbDTRList y al conectar cuando se actualiza lista y hay solo un dispositivo.
        {
            int selectedId;
            int selectedDTRnumber = 0;
            bool BleConexionAnteriorActiva = false;
            DepthDevice deviceCopy;
            string strSelectedValue = String.Empty;
            // The previous device is kept so the combo can be restored, and selectedDevice
            // reverted, if the new choice fails or is refused.
            deviceCopy = selectedDevice;
            // Gives the new connection 300 ticks before the disconnection timeout can drop it.
            timeoutDesconexion = 300;

            if (cbDTRList.SelectedItem != null)
            {
                try
                {
                    strSelectedValue = cbDTRList.SelectedItem.ToString();
                }
                catch (Exception) 
                {
                    MessageBox.Show($"Error. Please try again.");
                    if (deviceCopy != null)
                        cbDTRList.SelectedIndex = getIndexFromDTRList(deviceCopy.Id);
                    else
                        cbDTRList.SelectedIndex = -1;
                    return;
                }
            }
            else
            {
                if (selectedDevice != null) 
                {
                    cbDTRList.SelectedIndex = getIndexFromDTRList(deviceCopy.Id);
                }
                else
                {
                    cbDTRList.SelectedIndex = -1;
                }
                MessageBox.Show($"Error. Please try again.");
                return;
            }

            // Example: "DWMT-5" gives prefix "DWMT" and SubId 5, hence Id 10005; "DTR-12" gives Id
            // 12. Text without '-' leaves subIdString empty, so TryParse fails and the error path
            // runs.
            string[] splitString = strSelectedValue.Split('-');
            string subIdString = splitString.Length > 1 ? splitString[1] : "";
            string prefix = splitString[0];
            if ((selectedDevice != null) && selectedDevice.IsBLE) {
                BleConexionAnteriorActiva = true;
            }


            if (int.TryParse(subIdString, out selectedId))
            {
                if(prefix == "DWMT")
                {
                    selectedId = selectedId + 10000;
                    Console.WriteLine($"Prefijo DWMT detectado. Número: {selectedId}");
                }
                // Buscar el dispositivo en la lista ListaDepthDevices
                selectedDevice = ListaDepthDevices.FirstOrDefault(device => device.Id == selectedId);
                if (selectedDevice != null)
                {
                    selectedDTRnumber = selectedDevice.Id;
                }
                else
                {
                    MessageBox.Show($"Error. Please try again.");
                    if (deviceCopy != null)
                    {
                        cbDTRList.SelectedIndex = getIndexFromDTRList(deviceCopy.Id);
                    }
                    else
                    {
                        cbDTRList.SelectedIndex = -1;
                    }
                    return;
                }
            }
            else
            {
                MessageBox.Show($"Error. Please try again.");
                if (deviceCopy != null)
                {
                    cbDTRList.SelectedIndex = getIndexFromDTRList(deviceCopy.Id);
                }
                else
                {
                    cbDTRList.SelectedIndex = -1;
                }
                return;
            }

            // Re-selecting the already connected Id falls through without resetting anything, so
            // the same device is never connected twice.
            selectedDTRnumber = selectedDevice.Id;

            //No puedo tener el mismo DTRnumber arriba conectado 2 veces a la vez.
            if (selectedDTRnumber != DTRnumber)
            {
                //Reseteo las variables.
                speed = 0;
                depth = 0;
                tension = 0;
                nameDevice = "";
                // Refusing to stop PC logging restores the previous device and combo entry, and
                // the method returns before anything is disconnected.
                if (loggingPC)
                {
                    //Si estoy loggeando en la PC primero deshabilito el log:
                    DialogResult res = showMessageBox("The PC is logging. Do you want to stop the log and" +
                        " change DTR anyway?", 14);
                    if (res == DialogResult.No)
                    {
                        //Si quiere seguir loggeando no me hago el boludo.
                        selectedDevice = deviceCopy;
                        // Restores the combo to the entry of the device still connected.
                        cbDTRList.SelectedIndex = getIndexFromDTRList(DTRnumber);
                        return;
                    }
                }

                // The previous BLE link is dropped before the new one is tried, and the user is
                // held for up to 5000 ms while it closes.
                if (BleConexionAnteriorActiva) {
                    
                    {
                        desconectarBLE();
                        ShowBlockingMessage("Disconnecting BLE, please wait until finish...", "Disconnecting BLE", 5000);
                    }
                }

                

                // Only devices marked IsBLE get a BLE connection here; USB devices are reached
                // through the open interface, and matching DTRnumber below is enough to accept
                // their packets.
                if (selectedDevice.IsBLE)
                {   //Si el device está conectado a través de BLE, intento reconectarlo
                    conectarBLE(selectedDTRnumber);
                }

                cbDTRList.SelectedIndex = getIndexFromDTRList(selectedDTRnumber);

                // DWMT Ids get the depth simulator but not time sending or the relay button; DTR
                // Ids get the reverse.
                if (selectedDTRnumber > 10000)
                {
                    simulateDepthToolStripMenuItem.Enabled = true;
                    btnSendTime.Enabled = false;
                    btnRelay.Enabled = false;
                }
                else
                {
                    simulateDepthToolStripMenuItem.Enabled = false;
                    btnSendTime.Enabled = true;
                    btnRelay.Enabled = true;
                }
                btnSetDepth.Enabled = true;
                btnLogging.Enabled = true;

                loggingPC = false;

                //Env a 0 las variables que pido solo por la primera conexión y no cuando se resetea el board.
                // ya que si se reinicia el board no me da miedo que puedan cambiar, y así no tengo que detectar 
                //si se reseteó o no
                batteryVoltage[0] = 0;
                // Zeroing the battery bytes makes the tick keep "Low Battery" until a packet with
                // battery bytes arrives; clearing firmware and nameDevice makes
                // pedirDatosPrimeraConexion request both again.
                batteryVoltage[1] = 0;
                firmware = 0.0f;
                flag_LowBattery = false;
                DTRname = "";
                // DTRnumber changes here, after the reset, so ProcesarPaquete accepts packets from
                // the new device only from this point on.
                DTRnumber = selectedDTRnumber;
                status1 = 0;
                status2 = 0;
                lblBattery.Text = "Low Battery";
                TDA = 0;
                BDA = 0;
                loggingDTR = false;
                tension = 0;
                speed = 0;
                depth = 0;
                tension2b[0] = 0;
                tension2b[1] = 0;

                pedirDatosPrimeraConexion();
            }
        }
        /// <summary>
        /// Reverse of the Id mapping in connectDepthDevice. Example: 10005 searches "DWMT-5" and 12
        /// searches "DTR-12". A missing entry shows an error box and returns -1, which clears the
        /// combo selection when assigned.
        /// </summary>
        private int getIndexFromDTRList(int DTRnumber)
        {
            // Construir el texto con el formato "DTR-{DTRnumber}"
            string searchText;
            if (DTRnumber > 10000)
            {
                int adjusted_DTRnumber = DTRnumber - 10000;
                searchText = $"DWMT-{adjusted_DTRnumber}";
            }
            else
            {
                searchText = $"DTR-{DTRnumber}";
            }

            // Buscar el índice del elemento con el texto calculado
            int indexToSelect = cbDTRList.FindStringExact(searchText);

            if (indexToSelect < 0)
            {
                MessageBox.Show($"Item '{searchText}' not found in the list.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return indexToSelect;
        }
        /// <summary>
        /// Only counts ticks; the count is not reset here.
        /// </summary>
        private void tim200msec_Tick(object sender, EventArgs e)
        {
            contadorTiempoMuestras++;
        }

        /// <summary>
        /// Returns the number of attached interfaces, or 0 when the query fails, so a failing query
        /// looks the same as no device.
        /// </summary>
        private uint contarInterfaces()
        {
            uint quantity = 0;
            // recorro la cantidad de interfaces SI_USB conectadas a la pc
            if (SIUSBXP.SI_GetNumDevices(ref quantity) == SIUSBXP.SI_SUCCESS)
            {
                return quantity;
            }
            return 0;

        }

        /// <summary>
        /// Opens the interface, flushes its buffers and enables the buttons that need it; on
        /// failure nothing changes, and the tick retries while an interface is counted.
        /// </summary>
        private void conectarInterfaz()
        {
            if(openUSB() == 1)
            {
                SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 0x01, 0x01);
                btnSetDepth.Enabled = true;
                btnSendTime.Enabled = true;
                btnConnect.Enabled = false;
                OpenedUSB = true;
            }
       
        }

        // Abre la primera interfaz, guarda su número de serie, pone la radio en el canal de los DTR
        // y recién entonces deja leer a lecturaUSB. Devuelve 1 si la interfaz quedó abierta.
        private int openUSB()
        {
            byte[] serialBytes = new byte[64];
            // A failed open returns 0 with OpenedUSB still false, so the next tick tries again.
            if (SIUSBXP.SI_Open(0, ref m_hUSBDevice) != SIUSBXP.SI_SUCCESS)
                return 0;
            // The serial buffer is decoded as ASCII and trailing NUL padding is trimmed; if the
            // query fails, serial keeps its previous value.
            if (SIUSBXP.SI_GetProductString(0, serialBytes, SIUSBXP.SI_RETURN_SERIAL_NUMBER) == SIUSBXP.SI_SUCCESS)
                serial = System.Text.Encoding.ASCII.GetString(serialBytes).TrimEnd('\0');
            OpenedUSB = true;
            inicializarXbee();
            arrancarLectura = true;
            return 1;
        }

        //Devuelve los bytes disponibles en el buffer
        public static uint bytesInRxBuf()
        {
            // Returns the receive queue length when the check reports a ResultLength of 2 or 0.
            // Any other ResultLength flushes both buffers and returns 0, as do a failed check and
            // a closed interface.
            uint ResultLength = 1;
            uint RxQueue = 0;

            if (OpenedUSB)
            {
                if (SIUSBXP.SI_CheckRXQueue(m_hUSBDevice, ref RxQueue, ref ResultLength) == SIUSBXP.SI_SUCCESS)
                {

                    if ((ResultLength == 2) || (ResultLength == 0))
                        return (RxQueue);
                    else
                        SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                }
                return (0);
            }
            return (0);
        }

        // Procesa el paquete recibido y extrae los datos
        private void ProcesarPaquete(Queue<uint> packet, bool desdeBLE = false)
        {
            // Validates one frame and, if it belongs to the selected device, copies its fields
            // into the raw buffers and sets actualizarDatos for the next tick. Frames that fail
            // the checks, or that come from another device, are dropped silently.
            uint[] data = packet.ToArray();

            // Frame shape: byte 0 is 170, byte 2 is 255 minus byte 1, total length is byte 1 plus
            // 5, and the last byte is 187. The length test runs before the trailer read, so a
            // short frame fails without indexing past its end. Example: byte 1 = 20 needs 25 bytes
            // with index 24 = 187. Frames are also dropped while the combo is empty.
            if ((data[0] == 170) && ((data[1] + data[2]) == 255) && (data.Length == (data[1] + 5)) && (data[data[1] + 4] == 187) && (cbDTRList.Items.Count > 0))
            {

                // Byte 3 selects the layout; unknown types fall through the switch and are
                // ignored.
                switch (data[3])
                {
                    // Type 48: depth at 4–7, speed at 8–11, tension at 12–13, status1 at 14 and a
                    // one-byte device number at 15; no alarm byte, so flagsAlarmas keeps its
                    // earlier value.
                    case 48:
                        //Basic Packet. No name.
                        if (data[15] == DTRnumber)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                depth4b[i] = Convert.ToByte(data[i + 4]);
                                speed4b[i] = Convert.ToByte(data[i + 8]);

                            }
                            for (int i = 0; i < 2; i++)
                            {
                                tension2b[i] = Convert.ToByte(data[i + 12]);
                            }
                            status1 = Convert.ToByte(data[14]);
                            actualizarDatos = true;
                            nuevoDatoARegistrar = true;
                            device = DEVICE_TYPE_DTR;
                            fg_DTRVersionAnterior = true;//No hay alarmas para DTR menores.
                            // Only this short type turns the alarm group flag off.
                            habilitarGbAlarmas = false;
                            if (commandQueue.Count > 0)
                            {
                                Console.WriteLine("Mando el primer comando.");
                                enviarDatoEnCola();
                            }
                        }
                        break;
                    // Same layout as 48 plus a 20-byte name from index 16; every byte becomes a
                    // char, including any padding. habilitarGbAlarmas is left as it was.
                    case 49:
                        //Basic Packet. With Name
                        if (data[15] == DTRnumber)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                depth4b[i] = Convert.ToByte(data[i + 4]);
                                speed4b[i] = Convert.ToByte(data[i + 8]);

                            }
                            for (int i = 0; i < 2; i++)
                            {
                                tension2b[i] = Convert.ToByte(data[i + 12]);
                            }
                            status1 = Convert.ToByte(data[14]);
                            DTRname = "";
                            for (int i = 0; i < 20; i++)
                                DTRname += (char)data[16 + i];

                            actualizarDatos = true;
                            nuevoDatoARegistrar = true;
                            device = DEVICE_TYPE_DTR;
                            fg_DTRVersionAnterior = true;//No hay alarmas para DTR menores.
                            if (commandQueue.Count > 0)
                            {
                                Console.WriteLine("Mando el primer comando.");
                                enviarDatoEnCola();
                            }
                        }
                        break;
                    // Type 64 adds time at 14–17 and alarm bits at 18, with status1 at 19 and the
                    // device number moved to 20.
                    case 64:
                        {
                            //Packet completo
                            if (data[20] == DTRnumber)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    depth4b[i] = Convert.ToByte(data[i + 4]);
                                    speed4b[i] = Convert.ToByte(data[i + 8]);
                                    time4b[i] = Convert.ToByte(data[i + 14]);
                                }
                                for (int i = 0; i < 2; i++)
                                {
                                    tension2b[i] = Convert.ToByte(data[i + 12]);
                                }
                                flagsAlarmas = Convert.ToByte(data[18]);
                                status1 = Convert.ToByte(data[19]);

                                actualizarDatos = true;
                                nuevoDatoARegistrar = true;
                                device = DEVICE_TYPE_DTR;
                                fg_DTRVersionAnterior = true;//No hay alarmas para DTR menores.
                                habilitarGbAlarmas = true;
                                if (commandQueue.Count > 0)
                                {
                                    Console.WriteLine("Mando el primer comando.");
                                    enviarDatoEnCola();
                                }
                            }
                        }
                        break;
                    // Type 65 is type 64 plus a 20-byte name from index 21.
                    case 65:
                        {
                            //Packet completo
                            if (data[20] == DTRnumber)
                            {
                                DTRname = "";
                                for (int i = 0; i < 4; i++)
                                {
                                    depth4b[i] = Convert.ToByte(data[i + 4]);
                                    speed4b[i] = Convert.ToByte(data[i + 8]);
                                    time4b[i] = Convert.ToByte(data[i + 14]);
                                }
                                for (int i = 0; i < 2; i++)
                                {
                                    tension2b[i] = Convert.ToByte(data[i + 12]);
                                }
                                flagsAlarmas = Convert.ToByte(data[18]);
                                status1 = Convert.ToByte(data[19]);
                                for (int i = 0; i < 20; i++)
                                    DTRname += (char)data[21 + i];

                                actualizarDatos = true;
                                nuevoDatoARegistrar = true;
                                device = DEVICE_TYPE_DTR;
                                fg_DTRVersionAnterior = true;//No hay alarmas para DTR menores.
                                if (commandQueue.Count > 0)
                                {
                                    Console.WriteLine("Mando el primer comando.");
                                    enviarDatoEnCola();
                                }
                            }
                        }
                        break;
                    // Type 66 carries a two-byte device number, low byte first: data[23] = 4 and
                    // data[24] = 1 give 260. It is the only DTR type that fills batteryVoltage
                    // (21–22) and status2 (20).
                    case 66:
                        {
                            //Packet completo PLUS
                            if (data[24] * 256 + data[23] == DTRnumber)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    depth4b[i] = Convert.ToByte(data[i + 4]);
                                    speed4b[i] = Convert.ToByte(data[i + 8]);
                                    time4b[i] = Convert.ToByte(data[i + 14]);
                                }
                                for (int i = 0; i < 2; i++)
                                {
                                    tension2b[i] = Convert.ToByte(data[i + 12]);
                                    batteryVoltage[i] = Convert.ToByte(data[i + 21]);
                                }
                                flagsAlarmas = Convert.ToByte(data[18]);
                                status1 = Convert.ToByte(data[19]);
                                status2 = Convert.ToByte(data[20]);

                                actualizarDatos = true;
                                nuevoDatoARegistrar = true;
                                device = DEVICE_TYPE_DTR;
                                fg_DTRVersionAnterior = false;
                                habilitarGbAlarmas = true;
                                if (commandQueue.Count > 0)
                                {
                                    Console.WriteLine("Mando el primer comando.");
                                    enviarDatoEnCola();
                                }
                            }
                        }
                        break;
                    // Type 129 is the DWMT layout. Over BLE the device number is not checked; over
                    // USB it is two bytes, high byte first: data[27] = 1 and data[28] = 4 give
                    // 260.
                    case 129:
                        if ((desdeBLE) || (data[27] * 256 + data[28] == DTRnumber)) //Si es BLE no checkeo el número, ya que se envía al conectarse desde cualquier lado.
                        {
                            device = DEVICE_TYPE_DWMT;
                            
                            for (int i = 0; i < 4; i++)
                            {
                                // Pulse counts, pulse difference and time arrive high byte first
                                // and are stored reversed; the wheel factor is copied in arrival
                                // order for ToSingle.
                                pulsos4b[3-i] = Convert.ToByte(data[i + 4]);
                                diffPulsos4b[3 - i] = Convert.ToByte(data[i + 8]);
                                wheelFactor4b[i] = Convert.ToByte(data[i + 12]);
                                time4b[3-i] = Convert.ToByte(data[i + 18]);
                                if (i < 2)
                                {
                                    // The two-byte encoder factor is reversed the same way; the
                                    // battery bytes are stored in arrival order, and the DWMT
                                    // branch of the tick reads index 0 as the high byte.
                                    encoderFactor2b[1-i] = Convert.ToByte(data[i + 16]);
                                    batteryVoltage[i] = Convert.ToByte(data[i + 22]);
                                }
                            }
                            flagsAlarmas = Convert.ToByte(data[24]);
                            status1 = Convert.ToByte(data[25]);
                            status2 = Convert.ToByte(data[26]);

                            actualizarDatos = true;
                            nuevoDatoARegistrar = true;
                            if (commandQueue.Count > 0)
                            {
                                Console.WriteLine("Mando el primer comando.");
                                enviarDatoEnCola();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Requests firmware and name only when they are unset; connectDepthDevice clears firmware
        /// and nameDevice before calling it, so a new device is always asked for both.
        /// </summary>
        private void pedirDatosPrimeraConexion()
        {
            Console.WriteLine("Aca entro por cada nuevo DTR que se conecta.");
            if (firmware == 0.0f)
            {
                getFirmware();
            }
            if (nameDevice == "")
            {
                getName();
            }
            
        }

        //Devuelve el número de bytes leídos
        public static uint ReadCOM(uint numBytes)
        {
            uint numBytesRead = 0;
            if (OpenedUSB)
            {
                // The request is capped at the buffer length: asking for 1500 bytes reads at most
                // 1000. A failed read returns 0, the same as reading nothing.
                int status = SIUSBXP.SI_Read(m_hUSBDevice, dato, Math.Min(numBytes, (uint)dato.Length), ref numBytesRead, oAux);
                if (status == SIUSBXP.SI_SUCCESS)
                    return (numBytesRead);
                return (0);
            }
            return (0);
        }

        /// <summary>
        /// Starts or stops logging for the selected device; the way it starts depends on the type
        /// of the last accepted packet.
        /// </summary>
        private void btnLogging_Click(object sender, EventArgs e)
        {
            // With DTRnumber at 0 no device is connected, so there is nothing to log.
            if (DTRnumber == 0)
            {
                MessageBox.Show("There is no DTR selected.", "ERROR");
                return;
            }

            // Nothing happens while device is still 0, which is the case before any packet from
            // the selected device has been accepted.
            if (cbDTRList.Items.Count > 0)
            {
                switch (device)
                {
                    case DEVICE_TYPE_DTR://DTR device:
                        if (!loggingPC && !loggingDTR)
                        {
                            AddCommandToQueue(ProtocoloGartato.CMD_START_LOGGING); //Iniciar log
                            filenumber = 0;
                            fileWithoutFileNumber = false;
                            // The SD start is given 500 ms before the file handling in archivoPC
                            // goes ahead.
                            delaySD_ms = 500;
                            // SD_Ready and intentoArchivoSD start the SD/file handshake that
                            // archivoPC carries on once delaySD_ms runs out.
                            SD_Ready = true;
                            intentoArchivoSD = true;
                        }
                        else
                        {
                            DialogResult res = MessageBox.Show("Do you want to stop logging?", "Stop Logging", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (res == DialogResult.Yes)
                            {
                                btnLogging.Text = "Start logging";
                                // The stop command goes to the device only when it is logging to
                                // SD; PC logging is stopped locally, and the file closes after
                                // retardoCerrarArchivo counts down over 20 data updates.
                                if(loggingDTR)
                                    AddCommandToQueue(ProtocoloGartato.CMD_STOP_LOGGING); //Detener log
                                loggingPC = false;
                                retardoCerrarArchivo = 200;
                            }
                        }
                        break;
                    // DWMT logging has no SD state here: start only queues the command and sets
                    // intentoArchivoSD, and stop ends PC logging alone.
                    case DEVICE_TYPE_DWMT://DWMT device
                        if (!loggingPC)
                        {
                            AddCommandToQueue(ProtocoloGartato.CMD_START_LOGGING); //Iniciar log
                            // Sleep runs on the UI thread, so the window stops responding for one
                            // second.
                            Thread.Sleep(1000); //hay tareas en el dispositivo que están esperando este sleep.
                            intentoArchivoSD = true;
                        }
                        else
                        {
                            DialogResult res = MessageBox.Show("Do you want to stop logging?", "Stop Logging", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (res == DialogResult.Yes)
                            {
                                btnLogging.Text = "Start logging";
                                loggingPC = false;
                                retardoCerrarArchivo = 200;
                            }
                        }
                        break;
                }
            }
        }
      
        // Manejo de eventos
        private void FormPpal_ResizeBegin(object sender, EventArgs e)
        {
            // Limpia los buffers USB al comenzar el redimensionamiento
            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 0x01, 0x01);
        }
    }
}
