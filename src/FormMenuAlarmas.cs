using System;
using System.Windows.Forms;

/* FormMenu Alarmas:
 * Permite al usuario ingresar las cuentas de alarma y cuentas de aprovisionamiento del Winch
 * También permite al usuario reiniciar el Encoder.
 */
namespace depthMonitorPC
{
    public partial class FormMenuAlarmas : Form
    {
        /// <summary>
        /// Passed as the last argument of SI_Read; being zero, reads are issued without an
        /// overlapped structure.
        /// </summary>
        private static IntPtr oAux = IntPtr.Zero;
        /// <summary>
        /// Name of the value pedirDatosDTR_2 is waiting for. The empty string sends that method to
        /// its default branch.
        /// </summary>
        private string datoPendiente = "";
        /// <summary>
        /// Scratch for the 2-byte payloads. BitConverter.GetBytes returns a new array each time, so
        /// reusing this field for a second command leaves the first payload unchanged.
        /// </summary>
        private short datoSigned;
        // Variables para guardar el límite de alarmas
        private Int32 TDAprevio = 0;
        private Int32 BDAprevio = 0;
        private Int32 HDAprevio = 0;
        private Int32 HTAprevio = 0;
        private Int32 LTAprevio = 0;
        // Variables para guardar el límite del winch
        private Int32 TDWprevio = 0;
        private Int32 BDWprevio = 0;
        private Int32 HDWprevio = 0;
        private Int32 HTWprevio = 0;
        private Int32 LTWprevio = 0;

        private bool respuestaRecibida = false;

        private bool flagPedirDatosDTR = false;

        /* Constructor: 
         * Cuando el usuario entra al menú agarra el FormPpal y modifica el WindowsState para abrir en modo "Normal"
         * También pide los parámetros necesarios mediante la cola de comandos e inhabilita los controles innecesarios.
         * En caso que se trate del modelo con BNO solo se piden los datos del encoder y el resto de controles
         * deben bloquearse debido a que no existen en ese dispositivo
         */
        public FormMenuAlarmas()
        {     
            InitializeComponent();
            
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            // Starts the shared retry counter from zero before this form queues its requests.
            FormPpal.retryCount = 0;

            // Dependiendo del dispositivo lo que muestro como máximo, mínimo y deshabilitado
            switch (FormPpal.device)
            {
                case FormPpal.DEVICE_TYPE_DTR://STLC
                    // The DTR keeps its depth limits as 16-bit values.
                    numTDA.Minimum = numBDA.Minimum = short.MinValue;
                    numTDA.Maximum = numBDA.Maximum = short.MaxValue;
                    pedirDatosDTR_3();
                    break;

                // Other devices only get the encoder request. gbDepthAlarm stays enabled, and
                // btnDepthAlarm is the one handler with a branch for device 2.
                default:
                    gbTensionWinch.Enabled = false;
                    gbDifferentialAlarm.Enabled = false;
                    gbTensionAlarm.Enabled = false;
                    pedirDatosENCODER();
                    break;
            }        
        }

        /// <summary>
        /// Queues all ten limit reads at once, in the order LTA, HTA, HDA, TDA, BDA, then LTW, HTW,
        /// HDW, TDW, BDW. Each command is the one the matching getXXX queues.
        /// </summary>
        private void pedirDatosDTR_3()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_LTA);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HTA);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HDA);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_TDA);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_BDA);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_LTW);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HTW);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HDW);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_TDW);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_BDW);
        }

        /// <summary>
        /// Step-by-step reader. Each call re-queues the request for datoPendiente until
        /// FormPpal.RespuestaDTR is set. Then it clears that flag and moves to the next name. The
        /// chain runs LTA, HTA, HDA, TDA, BDA, LTW, HTW, HDW, TDW, BDW and ends on the empty
        /// string.
        /// </summary>
        private void pedirDatosDTR_2()
        {
            Console.WriteLine("Entro a pedir:" + datoPendiente);
            switch (datoPendiente)
            {
                case "LTA":

                    if (!FormPpal.RespuestaDTR)
                    {
                        getLTA();
                    }
                    else
                    {
                        datoPendiente = "HTA";
                        // The flag is cleared before moving on, so the next value waits for its
                        // own reply instead of reusing this one.
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "HTA":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getHTA();
                    }
                    else
                    {
                        datoPendiente = "HDA";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "HDA":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getHDA();
                    }
                    else
                    {
                        datoPendiente = "TDA";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "TDA":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getTDA();
                    }
                    else
                    {
                        datoPendiente = "BDA";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "BDA":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getBDA();
                    }
                    else
                    {
                        datoPendiente = "LTW";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "LTW":

                    if (!FormPpal.RespuestaDTR)
                    {
                        getLTW();
                    }
                    else
                    {
                        datoPendiente = "HTW";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "HTW":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getHTW();
                    }
                    else
                    {
                        datoPendiente = "HDW";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "HDW":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getHDW();
                    }
                    else
                    {
                        datoPendiente = "TDW";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "TDW":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getTDW();
                    }
                    else
                    {
                        datoPendiente = "BDW";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                case "BDW":
                    if (!FormPpal.RespuestaDTR)
                    {
                        getBDW();
                    }
                    else
                    {
                        // Last step. The empty name makes the next call fall into default, which
                        // clears flagPedirDatosDTR.
                        datoPendiente = "";
                        FormPpal.RespuestaDTR = false;
                    }
                    break;
                default:
                    flagPedirDatosDTR = false;
                    Console.WriteLine("No hay datos pendientes");
                    break;
            }

        }

        /*  pedirDatosDTR ||| pedirDatosENCODER
         *  Pide los datos correspondientes dependiendo del dispositivo al cual este conectado o predispuesto
         */
        private void pedirDatosDTR()
        {
            // Every getXXX returns true, so each of these loops queues its command once and
            // breaks. The count of 3 is never reached.
            uint reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getHTA())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getLTA())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getHDA())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getBDA())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getTDA())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getLTW())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getHTW())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getHDW())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getTDW())
                {
                    break;
                }
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getBDW())
                {
                    break;
                }
            }

        }

        private void pedirDatosENCODER()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_ALARM_VALUES);
        }

        /*  getXXX 
         * Pide el dato correspondiente con el nombre de la función.
         */
        private bool getHTA()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HTA);
            return true;
        }

        private bool getLTA()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_LTA);
            return true;
        }

        private bool getHDA()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HDA);
            return true;
        }

        private bool getBDA()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_BDA);
            return true;
        }

        private bool getTDA()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_TDA);
            return true;
        }

        private bool getLTW()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_LTW);
            return true;
        }

        private bool getHTW()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HTW);
            return true;
        }

        private bool getHDW()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_HDW);
            return true;
        }

        private bool getTDW()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_TDW);
            return true;
        }

        private bool getBDW()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_BDW);
            return true;
        }

        /*  esperarACK
         *  Lee los paquetes recibidos; cada consulta de la cola consume un intento y, vacía, espera 100 ms.
         *  Si el último byte del paquete es 0xAB se vacían los buffers y retorna true.
         *  Al agotarse los intentos se vacían los buffers y retorna false.
         */
        public bool esperarACK(uint intentos)
        {
            uint BytesRecibidos = 0, status = 0, BytesLeidos = 0;
            byte[] ReadBuffer = new byte[100];
            while (intentos > 0)
            {
                SIUSBXP.SI_CheckRXQueue(FormPpal.m_hUSBDevice , ref BytesRecibidos, ref status);
                intentos--;
                if (BytesRecibidos > 0)
                {
                    SIUSBXP.SI_Read(FormPpal.m_hUSBDevice , ReadBuffer, Math.Min(BytesRecibidos, (uint)ReadBuffer.Length), ref BytesLeidos, oAux);
                    // An 18-byte packet is never taken as an ACK, even if its last byte is 0xAB,
                    // and it still uses an attempt.
                    if (BytesLeidos >= 1 && BytesLeidos != 18)
                    {
                        // The read stops at the 100-byte buffer. When more bytes were waiting, the
                        // buffers are flushed and the loop goes on to the next attempt.
                        if (ReadBuffer.Length >= BytesRecibidos)
                        {
                            if (ReadBuffer[BytesLeidos - 1] == 0xAB)
                            {
                                // With both flags set to 1, transmit and receive are flushed, so
                                // leftover bytes are not read as the next reply.
                                SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice , 1, 1);
                                return true;
                            }
                        }
                        else
                        {
                            SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice , 1, 1);
                        }
                    }
                }
                else
                    System.Threading.Thread.Sleep(100);
            }
            SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice , 1, 1);
            return false;
        }

        //Cuadro de confirmación para los planes de alarma
        public DialogResult showMessageBox()
        {
            // Opens 50 px right of and below the form's top-left corner. Callers act only on
            // DialogResult.Yes; any other close sends nothing.
            using (FormMessageBox prompt = new FormMessageBox("Confirm Operation?", "Yes", "No", 20)
            {
                StartPosition = FormStartPosition.Manual,
                Left = this.Left + 50,
                Top = this.Top + 50
            })
            {
                prompt.ShowDialog();
                return prompt.DialogResult;
            }
        }

        /* Al ingresar un valor en los Labels se checkea si la respuesta es "yes" (en caso de ser "No" no se hace nada)
         * En caso de que sea "yes" se modifica los valores humanamente representativos (Metros, Toneladas, y Porcentaje) utilizando los factores de conversión
         * para traducirlos en cuentas del encoder generalmente 
         * Se utliza el dispositivo o modelo del mismo I: USB 3180STL, II: USB 3182STL III: PC / Modbus III: USB 3180BNO IV: USB 3181BNO
         */
        private void btnTensionAlarm_Click(object sender, EventArgs e)
        {

            if (showMessageBox() == System.Windows.Forms.DialogResult.Yes)
            {
                switch (FormPpal.device)
                {
                    // Only device 1 sends anything; other devices queue nothing. HTA goes out as
                    // 'A' before LTA as '@'. decimal.ToInt16 drops any fraction. The short travels
                    // as 2 bytes in the machine's byte order (little-endian on x86/x64), so 300
                    // becomes 0x2C 0x01.
                    case FormPpal.DEVICE_TYPE_DTR:
                        datoSigned = decimal.ToInt16(numHTA.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_HTA, BitConverter.GetBytes(datoSigned));
                        datoSigned = decimal.ToInt16(numLTA.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_LTA, BitConverter.GetBytes(datoSigned));
                        break;
                }
            }
        }

        //Cuadro de confirmación para los planes de alarma
        private void btnDiffAlarm_Click(object sender, EventArgs e)
        {
            if (showMessageBox() == System.Windows.Forms.DialogResult.Yes)
            {           
                switch (FormPpal.device)
                {
                    case FormPpal.DEVICE_TYPE_DTR:
                        datoSigned = decimal.ToInt16(numHDA.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_HDA, BitConverter.GetBytes(datoSigned));
                        break;
                }
            }
        }

        private void btnDepthAlarm_Click(object sender, EventArgs e)
         {
            byte[] aux1 = new byte[2];
            byte[] aux2 = new byte[2];

            if (showMessageBox() == System.Windows.Forms.DialogResult.Yes)
            {
                switch (FormPpal.device)
                {
                    case FormPpal.DEVICE_TYPE_DTR:
                        datoSigned = decimal.ToInt16(numTDA.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_TDA, BitConverter.GetBytes(datoSigned));
                        datoSigned = decimal.ToInt16(numBDA.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_BDA, BitConverter.GetBytes(datoSigned));
                        break;
                    // Device 2 sends a 4-byte int count instead of a 2-byte value. The count is
                    // meters × encoderFactor / wheelFactor, truncated toward zero by the int cast.
                    // For example, 12.5 m with encoderFactor 1000 and wheelFactor 2 gives 6250.
                    case FormPpal.DEVICE_TYPE_DWMT:
                        // Calculo la cantidad de cuentas correspondientes al número en metros
                        aux1 = BitConverter.GetBytes((int)((float)numTDA.Value * FormPpal.encoderFactor / FormPpal.wheelFactor)); 
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_TDA,aux1);
                        // Calculo la cantidad de cuentas correspondientes al número en metros
                        aux2 = BitConverter.GetBytes((int)((float)numBDA.Value * FormPpal.encoderFactor / FormPpal.wheelFactor)); 
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_BDA, aux2);
                        break;
                }
            }
        }

        //Cuadro de confirmación para los planes de alarma
        private void btnWinchTension_Click(object sender, EventArgs e)
        {
            // There is no device check here. The constructor disables the group holding this
            // button for every device but 1, so only device 1 reaches it. HTW is queued as 'Q'
            // before LTW as 'P'.
            if (showMessageBox() == System.Windows.Forms.DialogResult.Yes)
            {               
                datoSigned = decimal.ToInt16(numHTW.Value);
                FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_HTW,BitConverter.GetBytes(datoSigned));
                datoSigned = decimal.ToInt16(numLTW.Value);
                FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_LTW, BitConverter.GetBytes(datoSigned));

            }
        }

        //Cuadro de confirmación para los planes de alarma
        private void btnWinchDiff_Click(object sender, EventArgs e)
        {
            if (showMessageBox() == System.Windows.Forms.DialogResult.Yes)
            {
                // Only device 1 queues 'T'; for any other device the click sends nothing.
                switch (FormPpal.device)
                {
                    case FormPpal.DEVICE_TYPE_DTR:
                        datoSigned = decimal.ToInt16(numHDW.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_HDW, BitConverter.GetBytes(datoSigned));
                        break;
                }
            }
        }

        //Cuadro de confirmación para los planes de alarma
        private void btnWinchDepth_Click(object sender, EventArgs e)
        {
            if (showMessageBox() == System.Windows.Forms.DialogResult.Yes)
            {
                switch (FormPpal.device)
                {
                    // Only device 1 queues 'R' and then 'S'; for any other device the click sends
                    // nothing.
                    case FormPpal.DEVICE_TYPE_DTR:
                        datoSigned = decimal.ToInt16(numTDW.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_TDW, BitConverter.GetBytes(datoSigned));
                        datoSigned = decimal.ToInt16(numBDW.Value);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_BDW, BitConverter.GetBytes(datoSigned));
                        break;
                }

            }
        }

        /* Se ejecuta cada 300 ms y actualiza los datos de los Labels */
        private void tmr100ms_Tick(object sender, EventArgs e)
        {
            ActualizarLabels();
        }
        /* ActualizarLabels
         * Actualiza todos los labels, comparando el número previo (previo = FormPpal.XXX) con el FormPpal.XXX que se ingreso.
         * Si el número es distinto y está dentro de los rangos aceptables se actualiza.
         */
        private void ActualizarLabels()
        {
            // A control is written only when the device value differs from the last one shown. An
            // operator's unsent edit therefore stays until the device reports a different value.
            // Previo starts at 0, which is the control's default Value, so an initial 0 needs no
            // write.
            if (FormPpal.TDA != TDAprevio)
            {
                // Setting Value outside Minimum..Maximum throws ArgumentOutOfRangeException, hence
                // the check. An out-of-range value leaves previo as it was, so the same value is
                // tested again on every tick.
                if (FormPpal.TDA >= numTDA.Minimum && FormPpal.TDA <= numTDA.Maximum)
                {
                    numTDA.Value = FormPpal.TDA;
                    TDAprevio = FormPpal.TDA;
                }
            }

            if (FormPpal.BDA != BDAprevio)
            {
                if (FormPpal.BDA >= numBDA.Minimum && FormPpal.BDA <= numBDA.Maximum)
                {
                    numBDA.Value = FormPpal.BDA;
                    BDAprevio = FormPpal.BDA;
                }
            }

            if (FormPpal.HTA != HTAprevio)
            {

                if (FormPpal.HTA >= numHTA.Minimum && FormPpal.HTA <= numHTA.Maximum)
                {
                    numHTA.Value = FormPpal.HTA;
                    HTAprevio = FormPpal.HTA;
                }
            }

            if (FormPpal.LTA != LTAprevio)
            {
                if (FormPpal.LTA >= numLTA.Minimum && FormPpal.LTA <= numLTA.Maximum)
                {
                    numLTA.Value = FormPpal.LTA;
                    LTAprevio = FormPpal.LTA;
                }
            }

            if (FormPpal.HDA != HDAprevio)
            {
                if (FormPpal.HDA >= numHDA.Minimum && FormPpal.HDA <= numHDA.Maximum)
                {
                    numHDA.Value = FormPpal.HDA;
                    HDAprevio = FormPpal.HDA;
                }
            }

            // Winch Trigger
            if (FormPpal.TDW != TDWprevio)
            {
                // Same rule for the winch trigger values. numTDA, numBDA, numBDW and numHTW accept
                // down to -999999, numLTW only down to -9999, and the rest down to -99999.
                if (FormPpal.TDW >= numTDW.Minimum && FormPpal.TDW <= numTDW.Maximum)
                {
                    numTDW.Value = FormPpal.TDW;
                    TDWprevio = FormPpal.TDW;
                }
            }

            if (FormPpal.BDW != BDWprevio)
            {
                if (FormPpal.BDW >= numBDW.Minimum && FormPpal.BDW <= numBDW.Maximum)
                {
                    numBDW.Value = FormPpal.BDW;
                    BDWprevio = FormPpal.BDW;
                }
            }

            if (FormPpal.HTW != HTWprevio)
            {
                if (FormPpal.HTW >= numHTW.Minimum && FormPpal.HTW <= numHTW.Maximum)
                {
                    numHTW.Value = FormPpal.HTW;
                    HTWprevio = FormPpal.HTW;
                }
            }

            if (FormPpal.LTW != LTWprevio)
            {
                if (FormPpal.LTW >= numLTW.Minimum && FormPpal.LTW <= numLTW.Maximum)
                {
                    numLTW.Value = FormPpal.LTW;
                    LTWprevio = FormPpal.LTW;
                }
            }

            if (FormPpal.HDW != HDWprevio)
            {
                if (FormPpal.HDW >= numHDW.Minimum && FormPpal.HDW <= numHDW.Maximum)
                {
                    numHDW.Value = FormPpal.HDW;
                    HDWprevio = FormPpal.HDW;
                }
            }

        }
    }
}
