using PrecisionTiming;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using depthMonitorPC.Properties;

namespace depthMonitorPC
{
    public partial class FormMenu : Form
    {
        //Variables de conexion
        private static IntPtr oAux = IntPtr.Zero;

        //Declaracion de variables
        public static int DTRNumber = 20;

        //Variables auxiliares
        static Byte[] datoEntrante = new Byte[1000];
        Queue<uint> bufferDatos = new Queue<uint>();
        Queue<uint> packet = new Queue<uint>();
        uint tiempo_ms;
        PrecisionTimer Timer1msMenu = new PrecisionTimer();
        bool esperandoRespuesta;
        private float firmwarePrevio;
        private string nombrePrevio = "";
        private string nombreActual = "";
        private int firmwareActual;
        private int multiplierPrevio;
        private short dividerPrevio;
        private float gainTensionPrevio;
        private short offsetPrevio;
        private int lastWidth;
        private int lastHeight;

        public FormMenu()
        {
            InitializeComponent();
            this.WindowState = FormWindowState.Normal;

            FormPpal.retryCount = 0; //Reinicia el contador de reintentos
            cbGIST.Checked = FormPpal.flagGISTPresent;
            // The main form's menu button stays disabled until FormMenu_FormClosed enables it
            // again.
            FormPpal.instance.btnMenu.Enabled = false;
            txtboxName.Text = FormPpal.instance.DTRname;
            
            numericDTR.Value = FormPpal.DTRnumber; //Solo se actualiza si FormMenu se creo nuevamente.
            DTRNumber = FormPpal.DTRnumber;

            // The setting is static and affects every control: cross-thread checks stay off, as the
            // reading loop touches the controls from its own thread.
            CheckForIllegalCrossThreadCalls = false;

            switch (FormPpal.device)
            {
                case FormPpal.DEVICE_TYPE_DTR:
                    numMultiplier.DecimalPlaces = 0;
                    numMultiplier.Maximum = 255; //El multiplier del DTR viaja en un solo byte
                    numMultiplier.Minimum = 0;
                    lblMultiplier.Text = "DTR Multiplier";
                    lblDivider.Text = "DTR Divider";

                    
                    // This only queues the requests. The controls are filled later by
                    // detectarCambios, from the FormPpal fields, on the 500 ms tick.
                    pedirDatos2();
                    break;

                case FormPpal.DEVICE_TYPE_DWMT: //DXR
                    numMultiplier.DecimalPlaces = 1;
                    numMultiplier.Maximum = 99999;
                    numMultiplier.Minimum = -99999;
                    lblMultiplier.Text = "Wheel Factor";
                    lblDivider.Text = "Encoder Factor";
                    btnMultiplier.Text = "Send Wheel Factor";
                    btnDivider.Text = "Send Encoder Factor";
                    // The tension section cannot be edited for this device.
                    groupBox2.Enabled = false;

                    FormPpal.setNumericSeguro(numMultiplier, FormPpal.wheelFactor);
                    // Only encoder factors above 0 and below 10000 are shown; anything else shows
                    // as 0.
                    if (FormPpal.encoderFactor > 0 & FormPpal.encoderFactor < 10000)
                    {
                        numDivider.Value = FormPpal.encoderFactor;
                    }
                    else
                    {
                        numDivider.Value = 0;
                    }

                    // The name is requested only when fg_DTRVersionAnterior is false, and
                    // detectarCambios applies the same test before showing it.
                    if (FormPpal.fg_DTRVersionAnterior == false)
                    {
                        getName();
                    }

                    getFirmware();

                    break;

                default:
                    break;
            }

            // Only this serial may send a new instrument number. For any other serial, a DXR also
            // has its factor buttons locked.
            if (FormPpal.serial == "186187")
            {
                btnSaveDTRNumber.Enabled = true;
            }
            else
            {
                btnSaveDTRNumber.Enabled = false;
                if (FormPpal.device == FormPpal.DEVICE_TYPE_DWMT)
                {
                    btnMultiplier.Enabled = false;
                    btnDivider.Enabled = false;
                }
            }

            lastWidth = Width;
            lastHeight = Height;
        }
        /// <summary>
        /// getFirmware always returns true, so this returns true after one call.
        /// </summary>
        private bool pedirFirmware()
        {
            uint reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getFirmware())
                    return true;
            }
            return false;
        }

        private void pedirDatos()
        {
            // Each value gets up to three tries, and a failed value does not stop the next one.
            // getFirmware only queues and returns true, so its loop runs once.
            uint reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getFirmware())
                    break;
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getMultiplier())
                    break;
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getDivider())
                    break;
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getOffset())
                    break;
            }

            reintentos = 3;
            while (reintentos > 0)
            {
                reintentos--;
                if (getGainTension())
                    break;
            }
        }

        private void pedirDatos2()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_NAME); //Pido el nombre del DTR
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_FIRMWARE); //Pido el Firmware
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_MULTIPLIER); //Pido el multiplier
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_DIVIDER); //Pido el divider
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_OFFSET); //Pido el offset
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_GAIN_TENSION); //Pido el GainTension
        }

        /// <summary>
        /// Pide el nombre del DTR.
        /// </summary>
        private void getName()
        {
            //Pidiendo el nombre del DTR.
            Console.WriteLine("Pido el nombre.");
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_NAME);
        }
        /// <summary>
        /// Obtiene el valor del Firmware.
        /// </summary>
        /// <returns></returns>
        private bool getFirmware()
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_FIRMWARE);
            return true;
        }
        /// <summary>
        /// Obtiene el valor del multiplier del DTR y lo muestra en el form.
        /// </summary>
        /// <returns></returns>
        private bool getMultiplier()
        {
            uint bAux;
            uint retries = 3;
            byte[] bufferIn = new byte[20];
            ProtocoloGartato.PA_enviarCMD(ProtocoloGartato.CMD_GET_MULTIPLIER);
            bAux = esperarRespuesta(bufferIn, retries);
            if (bAux > 0)
            {
                // The multiplier is the single byte just before the end-of-frame byte.
                int multiplier = bufferIn[bAux - 2];
                numMultiplier.Value = multiplier;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Obtiene el valor del divider del DTR y lo muestra en el form.
        /// </summary>
        /// <returns></returns>
        private bool getDivider()
        {
            uint bAux;
            uint retries = 3;
            byte[] bufferIn = new byte[20];
            ProtocoloGartato.PA_enviarCMD(ProtocoloGartato.CMD_GET_DIVIDER);
            bAux = esperarRespuesta(bufferIn, retries);
            if (bAux > 0)
            {
                byte[] div = new byte[2];
                // These are the two bytes before the end-of-frame byte, low byte first.
                // BitConverter follows the machine byte order, which is little-endian on Windows
                // PCs.
                div[0] = bufferIn[bAux - 3];
                div[1] = bufferIn[bAux - 2];
                short divider = BitConverter.ToInt16(div, 0);
                numDivider.Value = divider;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Obtiene el valor del offset del DTR y lo muestra en el form.
        /// </summary>
        /// <returns></returns>
        private bool getOffset()
        {
            uint bAux;
            uint retries = 3;
            byte[] bufferIn = new byte[20];
            ProtocoloGartato.PA_enviarCMD(ProtocoloGartato.CMD_GET_OFFSET);
            bAux = esperarRespuesta(bufferIn, retries);
            if (bAux > 0)
            {
                byte[] off = new byte[2];
                // Same layout as the divider: a signed 16-bit value, low byte first, ending one
                // byte before the terminator.
                off[0] = bufferIn[bAux - 3];
                off[1] = bufferIn[bAux - 2];
                short offset = BitConverter.ToInt16(off, 0);
                numOffset.Value = offset;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Obtiene el valor del gainTension. El mismo viene codificado en AN575 y debe decodificarse.
        /// </summary>
        /// <returns></returns>
        private bool getGainTension()
        {
            uint bAux;
            uint retries = 3;
            byte[] bufferIn = new byte[20];
            ProtocoloGartato.PA_enviarCMD(ProtocoloGartato.CMD_GET_GAIN_TENSION);
            bAux = esperarRespuesta(bufferIn, retries);
            if (bAux > 0)
            {
                byte[] gain = new byte[4];
                // The four gain bytes are the ones just before the trailing end-of-frame byte, in
                // the instrument's layout rather than IEEE 754.
                gain[0] = bufferIn[bAux - 5];
                gain[1] = bufferIn[bAux - 4];
                gain[2] = bufferIn[bAux - 3];
                gain[3] = bufferIn[bAux - 2];
                float gainTension = bytesAN575ToFloat(gain);
                // Values of 3E+20 and above show as 0. NaN also fails this comparison and shows as
                // 0.
                if (gainTension < 3E+20)
                {
                    numGainTension.Value = (decimal)gainTension;

                }
                else
                {
                    numGainTension.Value = 0;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Envia la trama de datos al DTR para guardar el nombre del mismo.
        /// El nombre no debe ser null y su longitud menor a 20 caracteres.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveDTRName_Click(object sender, EventArgs e)
        {
            // Only spaces are trimmed; tabs and other whitespace stay.
            string nombre = txtboxName.Text.Trim(' '); //Elimina los espacios delante/detras del nombre ingresado.
            char[] nombreChar = new char[20];
            Byte[] nombreByte = new byte[20];

            nombreChar = nombre.ToCharArray();

            // The payload is always 20 bytes. Each char keeps only its low 8 bits, the rest is
            // zero-padded, and longer names are cut at 20. Example: "AB" gives 41 42 followed by
            // 18 zeros.
            for (int i = 0; i < 20; i++)
            {
                if (i < (nombreChar).Length)
                {
                    nombreByte[i] = (byte)nombreChar[i];
                }
                else
                {
                    nombreByte[i] = 0;
                }
            }
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_NAME, nombreByte);
        }
        /// <summary>
        /// Envia la trama para guardar el numero del DTR.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveDTRNumber_Click(object sender, EventArgs e)
        {
            // Sent as two bytes, low byte first: 300 gives 2C 01. numericDTR allows 0..65535, the
            // full ushort range.
            FormPpal.newDTRnumber = (ushort)numericDTR.Value;
            Byte[] DTRnumber;
            DTRnumber = BitConverter.GetBytes(FormPpal.newDTRnumber);
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_DTR_NUMBER, DTRnumber);
        }
        /// <summary>
        /// Se pide el nombre del DTR
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetName_Click(object sender, EventArgs e)
        {
            FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_GET_NAME);
        }
        /// <summary>
        /// Se pide el firmware del DTR
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetFirmware_Click(object sender, EventArgs e)
        {
            getFirmware();
            Console.WriteLine("Pido el Firmware");
        }

        /// <summary>
        /// Envia el multiplier (DTR) o el wheel factor (DXR).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMultiplier_Click(object sender, EventArgs e)
        {
            if (showMessageBox() == DialogResult.Yes) //Si el operador confirmó la operación
            {
                switch (FormPpal.device) //Si el device es: 
                {
                    case FormPpal.DEVICE_TYPE_DTR:
                        // The DTR multiplier travels as a single byte.
                        byte[] multiplier2 = new byte[1];
                        multiplier2[0] = (byte)numMultiplier.Value;
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_MULTIPLIER, multiplier2);
                        break;

                    case FormPpal.DEVICE_TYPE_DWMT: //DXR
                        // The wheel factor goes as a plain IEEE 754 float, four bytes, low byte
                        // first. It does not get the conversion used for the gain.
                        float aux = (float)numMultiplier.Value;
                        byte[] multiplier = new byte[4];
                        multiplier = BitConverter.GetBytes(aux);
                        FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_WHEEL_FACTOR, multiplier);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Envia el divider al DTR.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDivider_Click(object sender, EventArgs e)
        {
            if (showMessageBox() == DialogResult.Yes) //Si el operador confirmó la operación
            {
                byte[] divider = new byte[2];
                // numDivider's range, -32768..32767, matches short.
                divider = BitConverter.GetBytes((short)numDivider.Value);
                FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_DIVIDER, divider);
            }
        }
        /// <summary>
        /// Envia el nuevo valor de gainTension. Debe tranformarse de float Little Endian a float codificado en AN575.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGainTension_Click(object sender, EventArgs e)
        {
            byte[] gainTension = new byte[4];
            float aux = (float)numGainTension.Value;
            gainTension = BitConverter.GetBytes(aux);
            // The value is converted before confirmation; answering "No" discards the bytes.
            FloatIEEE754ToAN575(gainTension);
            if (showMessageBox() == DialogResult.Yes) //Si el operador confirmó la operación
            {
                FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_GAIN_TENSION, gainTension);
            }
        }
        /// <summary>
        /// Envia el nuevo valor de offset al DTR.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOffset_Click(object sender, EventArgs e)
        {
            byte[] offset = new byte[2];
            offset = BitConverter.GetBytes((short)numOffset.Value);
            if (showMessageBox() == DialogResult.Yes) //Si el operador confirmó la operación
            {
                FormPpal.AddCommandToQueue(ProtocoloGartato.CMD_SET_OFFSET, offset);
            }
        }

        /// <summary>
        /// La variable gainTension del DTR debe guardarse en formato AN575 antes de enviarse por USB, por lo tanto
        /// debe codificarse en el formato correcto.
        /// </summary>
        /// <param name="byteNumero"></param>
        private void FloatIEEE754ToAN575(byte[] byteNumero)
        {
            // Rearranges IEEE 754 little-endian bytes into the layout the instrument stores: the
            // top byte becomes the whole 8-bit exponent and the sign moves to the top bit of byte
            // 2. The array is changed in place. Example: 1.0f is 00 00 80 3F and becomes 00 00 00
            // 7F.
            bool signo = false;

            if (byteNumero[3] > 127) //Si el MSB es 1
                signo = true;

            // Drops the sign and moves the exponent's upper seven bits up one place; the
            // exponent's lowest bit is taken from byte 2 next.
            byteNumero[3] = (byte)(byteNumero[3] << 1);

            if ((byteNumero[2] & 0x80) == 0) //Si el MSB es 0
                byteNumero[3] &= 0xFE;        //limpio el bit
            else
                byteNumero[3] |= 0x01;        //Seteo el bit

            if (signo)
                byteNumero[2] |= 0x80;  //Seteo el bit
            else
                byteNumero[2] &= 0x7F;  //limpio el bit
        }

        /// <summary>
        /// Los numeros encodificados en AN575 deben decodificarse debido a que el DTR los devuelve en este formato.
        /// </summary>
        /// <param name="numAN575"></param>
        /// <returns></returns>
        private Single bytesAN575ToFloat(Byte[] numAN575)
        {

            // Reverse of FloatIEEE754ToAN575, also done in place on the caller's array: 00 00 00
            // 7F gives back 00 00 80 3F, which is 1.0f.
            Single floatNum;

            bool signo = false;

            // The sign must be read before byte 2's top bit is overwritten with the exponent's
            // lowest bit.
            if (numAN575[2] > 127) //Si el MSB es 1
                signo = true;

            if ((numAN575[3] & 1) == 0) //Si el LSB es 0
                numAN575[2] &= 0x7F;        //limpio el bit
            else
                numAN575[2] |= 0x80;        //Seteo el bit

            // Shifting right leaves the top bit clear, so a positive sign needs no step below.
            numAN575[3] = (byte)(numAN575[3] >> 1);

            if (signo)
                numAN575[3] |= 0x80;  //Seteo el bit

            floatNum = BitConverter.ToSingle(numAN575, 0);

            return floatNum;
        }

        /// <summary>
        /// Metodo bloqueante para recibir la respuesta del DTR.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="intentos"></param>
        /// <returns></returns>
        public uint esperarRespuesta(Byte[] buffer, uint intentos)
        {
            uint bR1 = 0, rxC = 0, rBytes = 0;

            tiempo_ms = 0;

            // Every poll uses up an attempt; an empty receive queue gets 100 ms before the next
            // poll.
            while (intentos > 0)
            {
                SIUSBXP.SI_CheckRXQueue(FormPpal.m_hUSBDevice, ref bR1, ref rxC);
                intentos--;
                if (bR1 > 0)
                {
                    SIUSBXP.SI_Read(FormPpal.m_hUSBDevice, buffer, Math.Min(bR1, (uint)buffer.Length), ref rBytes, oAux); //Leo el COM
                    // Reads of 0, 1 or 18 bytes are skipped but still use up an attempt. When more
                    // bytes wait than the buffer holds, the queues are flushed and the loop goes on.
                    if ((rBytes != 18) && (rBytes != 0x00) && (rBytes >= 2))
                    {
                        if (buffer.Length < bR1)
                        {
                            SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
                        }
                        else if (buffer[rBytes - 1] == ProtocoloGartato.ACK) //si se recibio final de trama algo recibi
                        {
                            SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
                            return rBytes;
                        }
                    }
                }
                else
                    System.Threading.Thread.Sleep(100);
            }
            // After the last attempt, the driver queues are cleared so the next command starts
            // from an empty buffer.
            SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1); //No recibio el dato. asi que borro todo.
            return 0;
        }
        public uint esperarRespuesta(Byte[] buffer)
        {
            uint bR1 = 0, rxC = 0, rBytes = 0;

            SIUSBXP.SI_CheckRXQueue(FormPpal.m_hUSBDevice, ref bR1, ref rxC);

            if (bR1 > 0)
            {
                Console.WriteLine("Bytes en la respuesta:" + bR1);
                SIUSBXP.SI_Read(FormPpal.m_hUSBDevice, buffer, Math.Min(bR1, (uint)buffer.Length), ref rBytes, oAux); //Leo el COM

                // Unlike the retrying overload, this one also skips a 23-byte read. A lone
                // end-of-frame byte returns 1 instead of 0.
                if ((rBytes != 18) && (rBytes != 0x00) && (rBytes !=0x17) && (rBytes >= 2))
                {
                    if (buffer.Length < bR1)
                    {
                        SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
                    }
                    else if (buffer[rBytes - 1] == ProtocoloGartato.ACK) //si se recibio final de trama
                    {
                        SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
                        return rBytes;
                    }
                }
                if ((rBytes == 1) && (buffer[0] == ProtocoloGartato.ACK)) //si se recibio final de trama algo recibi
                {
                    return 1;
                }
            }
            return 0;
        }
        public DialogResult showMessageBox()
        {
            using (FormMessageBox message = new FormMessageBox("Confirm Operation?", "Yes", "No", 22)
            {
                StartPosition = FormStartPosition.Manual,
                Left = this.Left + 50,
                Top = this.Top + 50
            })
            {
                message.ShowDialog();
                return message.DialogResult;
            }
        }
        private byte BuscarNumeroDTR()
        {
            byte numero = 0;
            uint[] frame = packet.ToArray();

            // A valid frame starts with 0xAA and ends with 0xBB. Byte 1 gives the count of bytes
            // beyond the five framing bytes, and byte 2 is its complement to 0xFF. Example: byte 1
            // = 10 needs byte 2 = 245, 15 bytes in all and 0xBB at index 14.
            if ((frame[0] == 0xAA) && (frame[1] + frame[2] == 0xFF) && (frame.Length == frame[1] + 5) && (frame[frame[1] + 4] == 0xBB))
            {
                // The command byte decides where the number sits in the frame. Unknown commands
                // return 0, as do invalid frames.
                switch (frame[3])
                {
                    case 48:
                    case 49:
                        numero = (byte)frame[15];
                        break;

                    case 128:
                        numero = (byte)frame[13];
                        break;

                    case 129:
                        numero = (byte)frame[21];
                        break;

                    default:
                        break;
                }
            }
            else
                return 0;

            return numero;

        }
        public static uint bytesInRxBuf()
        {
            uint bR1 = 1, rxC = 0;
            // Here the first ref receives the queued byte count and the second the queue status.
            // Any status other than 0 or 2 flushes the queues, and the method returns 0.
            int status = SIUSBXP.SI_CheckRXQueue(FormPpal.m_hUSBDevice, ref rxC, ref bR1);

            if (status == SIUSBXP.SI_SUCCESS)
            {
                if (bR1 != 0 && bR1 != 2) //Ni vacio ni listo
                {
                    SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
                }
                else
                {
                    return rxC;
                }
            }
            return 0;
        }
        /// <summary>
        /// Lee el puerto COM para recibir la respuesta.
        /// </summary>
        /// <returns></returns>
        private static uint ReadCOM(uint numBytes)
        {
            uint rB = 0;
            int status = 0;

            // Reads into the shared 1000-byte datoEntrante. A result of 0 means either nothing was
            // read or the call failed.
            status = SIUSBXP.SI_Read(FormPpal.m_hUSBDevice, datoEntrante, Math.Min(numBytes, (uint)datoEntrante.Length), ref rB, oAux);

            if (status == SIUSBXP.SI_SUCCESS)
                return rB;
            else
                return 0;
        }
        /// <summary>
        /// Restores the main form's timers and menu button.
        /// </summary>
        private void FormMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            Timer1msMenu.Stop();
            FormPpal.instance.btnMenu.Enabled = true;
            FormPpal.instance.tmr100ms.Enabled = true;
            FormPpal.instance.tim200ms.Enabled = true;
            FormPpal.Timer1ms.Start();
        }
        private void tmr500ms_Tick(object sender, EventArgs e)
        {
            detectarCambios();
            if (this.Width != lastWidth || this.Height != lastHeight)
            {
                lastWidth = this.Width;
                lastHeight = this.Height;
                resizeMenu();
            }
        }

        private void detectarCambios()
        {
            // Each value is copied to its control only when FormPpal's value differs from the last
            // one seen, so an operator's edit stays until the instrument reports something new.
            // The previous values start at 0 or empty, so a reported 0 or empty name is never
            // copied in.
            if (FormPpal.instance.firmware != firmwarePrevio)
            {
                firmwarePrevio = FormPpal.instance.firmware;
                lblFirmware.Text = firmwarePrevio.ToString();
                Console.WriteLine("Cambio el firmware.");      //debugLog
            }
            if (FormPpal.fg_DTRVersionAnterior == false)
            {
                if (FormPpal.instance.DTRname != nombrePrevio)
                {
                    nombrePrevio = FormPpal.instance.DTRname;
                    txtboxName.Text = nombrePrevio;
                    Console.WriteLine("Cambio el nombre.");
                }
            }
            if (FormPpal.instance.multiplier != multiplierPrevio)
            {
                multiplierPrevio = FormPpal.instance.multiplier;
                numMultiplier.Value = multiplierPrevio;
                Console.WriteLine("Cambio el multiplier");
            }
            if (FormPpal.instance.divider != dividerPrevio)
            {
                dividerPrevio = FormPpal.instance.divider;
                numDivider.Value = dividerPrevio;
                Console.WriteLine("Cambio el divider");
            }
            if (FormPpal.instance.offset != offsetPrevio)
            {
                offsetPrevio = FormPpal.instance.offset;
                numOffset.Value = offsetPrevio;
                Console.WriteLine("Cambio el offset");
            }
            if (FormPpal.instance.gainTension != gainTensionPrevio)
            {
                gainTensionPrevio = FormPpal.instance.gainTension;
                numGainTension.Value = (decimal)gainTensionPrevio;
                Console.WriteLine("Cambio el gainTension");
            }           
        }

        private void resizeMenu()
        {
            Console.WriteLine("entre a resize del menu");
        }

        private void cbGIST_CheckedChanged(object sender, EventArgs e)
        {
            // The flag is written to user settings on every change. This also fires from the
            // constructor when the stored flag is true, saving the same value again.
            FormPpal.flagGISTPresent = cbGIST.Checked;
            Settings.Default.GIST = FormPpal.flagGISTPresent;
            Settings.Default.Save();
        }
    }
}
