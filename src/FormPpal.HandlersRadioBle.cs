/*
 * Part of the main form that handles the button clicks and the two radio links to the depth units.
 * Most buttons check that a unit is selected and then either open a child form or put a command on
 * the static commandQueue, which other code drains and sends. checkByteStatus and archivoPC read
 * the status bytes and decide when PC logging starts and stops. The serial radio module is set up
 * with AT commands over the USB handle. The BLE side keeps ListaDepthDevices up to date from
 * scanner adverts, connects or disconnects one unit, and splits its notification stream into
 * framed packets or command-response bytes. Scanning is stopped while a unit is connected and
 * started again once the link is gone, and OnFormClosing shuts down the timers, the USB handle and
 * the BLE link in order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using InTheHand.Bluetooth;
using System.Linq;

namespace depthMonitorPC
{
    public partial class FormPpal : Form
    {
        /// <summary>
        /// Scales every gauge radius from the single value radio, then sizes the control around it
        /// with integer arithmetic. For radio = 90 it gives a minor inner radius of 84, inter and
        /// major inner radii of 79, and a numbers radius of 90*11/9 = 110. box_radio is
        /// (int)(90*1.4) = 126 and box_size is (int)(126*2.1) = 264, so the gauge is centred at
        /// (126,126) in a 264x264 control.
        /// </summary>
        private void setGaugeTensionSize(AGauge gauge, int radio)
        {
            gauge.ScaleLinesMinorInnerRadius = radio - 6;
            gauge.ScaleLinesMinorOuterRadius = radio;
            gauge.ScaleLinesInterInnerRadius = radio - 11;
            gauge.ScaleLinesInterOuterRadius = radio;
            gauge.ScaleLinesMajorInnerRadius = radio - 11;
            gauge.ScaleLinesMajorOuterRadius = radio;
            gauge.BaseArcRadius = radio;
            // The multiply comes before the divide so that the truncation happens only once;
            // radio*11/9 is integer division.
            gauge.ScaleNumbersRadius = radio * 11 / 9;
            gauge.NeedleRadius = radio;

            int box_radio = (int)(radio * 1.4);
            int box_size = (int)(box_radio * 2.1);

            // The centre is placed at box_radio on both axes, which leaves room beyond the arc for
            // the scale numbers drawn at radio*11/9.
            gauge.Center = new Point(box_radio, box_radio);
            gauge.Size = new Size(box_size, box_size);
        }

        /// <summary>
        /// alarmChangedByCode lets code set cbEnableAlarm.Checked without sending a command to the
        /// unit. That one event is swallowed and the flag is cleared, so the next change made by
        /// the user sends a command again.
        /// </summary>
        private void cbEnableAlarm_CheckedChanged(object sender, EventArgs e)
        {
            if (!alarmChangedByCode)
            {
                if (cbEnableAlarm.Checked)
                {
                    System.Console.WriteLine("Mando Comando Habilitacion.");
                    AddCommandToQueue(ProtocoloGartato.CMD_ENABLE_ALARM);
                    // Enabling the alarm also clears flagCartelAlarma. Both branches set
                    // delay_1seg_ALARMAS to 10.
                    flagCartelAlarma = false;
                    delay_1seg_ALARMAS = 10;
                }
                else
                {
                    System.Console.WriteLine("Mando Comando Inhabilitacion.");
                    AddCommandToQueue(ProtocoloGartato.CMD_DISABLE_ALARM);
                    delay_1seg_ALARMAS = 10;
                }
            }
            else
            {
                alarmChangedByCode = false;
            }
        }

        private void btnMenuAlarmas_Click(object sender, EventArgs e)
        {
            // A DTRnumber of 0 means that no unit is selected. Every handler that talks to a unit
            // stops here with the same message.
            if (DTRnumber == 0)
            {
                MessageBox.Show("There is no DTR selected.", "ERROR");
                return;
            }
            
            Form alarmasDepth = new FormMenuAlarmas();
            alarmasDepth.StartPosition = FormStartPosition.Manual;
            int posicionX = this.Left + 150;
            int posicionY = this.Top + 50;
            alarmasDepth.Left = posicionX;
            alarmasDepth.Top = posicionY;
            // ShowDialog blocks this handler until the alarm menu is closed, unlike the non-modal
            // FormMenu below.
            alarmasDepth.ShowDialog();
        }

        private void btnMenu_Click(object sender, EventArgs e)
        {
            if (DTRnumber == 0)
            {
                MessageBox.Show("There is no DTR selected.", "ERROR");
                return;
            }

            // Not modal, so the 1 ms loop keeps answering the menu's requests; FormMenu disables
            // btnMenu itself and enables it again when it closes.
            Form menu = new FormMenu();
            menu.StartPosition = FormStartPosition.Manual;
            menu.Left = this.Left + 150;
            menu.Top = this.Top + 50;
            menu.Show();
        }

        private void btnDepthZero_Click(object sender, EventArgs e)
        {
            if (DTRnumber == 0)
            {
                MessageBox.Show("There is no DTR selected.", "ERROR");
                return;
            }

            // The depth form is modal and is placed at the same offset from this window as the
            // other menus.
            Form sendDepth = new FormSendDepth();
            sendDepth.StartPosition = FormStartPosition.Manual;
            sendDepth.Left = this.Left + 150;
            sendDepth.Top = this.Top + 50;
            sendDepth.ShowDialog();
        }

        private void btnRelay_Click(object sender, EventArgs e)
        {
            // Resetting retryCount gives this command a fresh budget of timeout resends in
            // Characteristic_CharacteristicValueChanged.
            retryCount = 0;
            AddCommandToQueue(ProtocoloGartato.CMD_CLOSE_RELE);            //LE--MANDO LOS COMANDOS PARA CTRL DEL RELE
        }

        private void btnSendtime_Click(object sender, EventArgs e)
        {
            // Same layout FormSyncGist sends the GIST: second, minute, hour, day, month, year - 2000.
            DateTime ahora = DateTime.Now;
            // Each field is cast to a byte. The year field (Year - 2000) only fits for years 2000
            // to 2255.
            byte[] hora = new byte[] { (byte)ahora.Second, (byte)ahora.Minute, (byte)ahora.Hour, (byte)ahora.Day, (byte)ahora.Month, (byte)(ahora.Year - 2000) };
            AddCommandToQueue(ProtocoloGartato.CMD_SET_TIME, hora);
        }

        /// <summary>
        /// Decodes status1 according to the device type. For a DTR, bit 0 is the SD logging flag,
        /// bits 1 to 3 select the units and bits 4 to 7 carry one SD or battery code. For a DWMT,
        /// only bit 0 is used, as low battery.
        /// </summary>
        private void checkByteStatus()
        {
            string textAux;
            switch (device)
            {
                case DEVICE_TYPE_DTR:
                    if ((status1 & 1) == 1)
                        loggingDTR = true;
                    else
                    {
                        // When SD logging stops, PC logging that follows the SD file stops too and
                        // the file number is asked for again, so the next session follows the new
                        // SD file. A PC file without file number (no SD card) goes on until Stop.
                        loggingDTR = false;
                        if (!fileWithoutFileNumber)
                            loggingPC = false;
                        lblLoggingSD.Text = "SD: Not Logging";
                        flagPedirFilenumber = true;
                        filenumber = 0;
                    }

                    // Only the values 0x00, 0x02 and 0x04 are handled. Any other unit code leaves
                    // the labels as they were.
                    switch (status1 & 0x0E)
                    {
                        case 0x00:
                            lblSpeedUnit.Text = "Line Speed [m/min]";
                            lblDepthUnit.Text = "Depth [m]";
                            break;
                        case 0x02:
                            lblSpeedUnit.Text = "Line Speed [ft/min]";
                            lblDepthUnit.Text = "Depth [ft]";
                            break;
                        case 0x04:
                            lblSpeedUnit.Text = "Line Speed [ft/hr]";
                            lblDepthUnit.Text = "Depth [ft]";
                            break;
                    };

                    // textAux is built for each code but is not shown anywhere in this method.
                    textAux = "";
                    switch (status1 & (0xF0))
                    {
                        case 0x00: //No error
                            break;
                        case 0x10:
                            textAux += "- SD Detected";
                            break;
                        case 0x20:      //SD no detectada
                            textAux += "- SD Not Present";
                            // SD_Ready is changed only by codes 0x20, 0x30 and 0x40. Every other
                            // code leaves its last value, and archivoPC reads that value to decide
                            // whether to offer PC-only logging.
                            SD_Ready = false;
                            break;
                        case 0x30://SD Init
                            textAux += "- SD Init";
                            SD_Ready = true;
                            break;
                        case 0x40:
                            textAux += "- SD Not Init";
                            SD_Ready = false;
                            break;
                        case 0x50://File Not Create
                            textAux += "- File Not Created";
                            break;
                        case 0x60://Al ¿escribir? en la SD hubo un error
                            textAux += "- 0x60";
                            break;
                        case 0x70://Err al grabar archivo
                            textAux += "- 0x70";
                            break;
                        case 0x80://ERROR DE BATERIA BAJA
                            // Each low-battery status restarts delayLowBattery_ms at 5000, so the
                            // warning stays up for as long as the status keeps arriving.
                            delayLowBattery_ms = 5000;
                            flag_LowBattery = true;
                            textAux += "Low Battery";
                            break;
                    };
                    break;

                case DEVICE_TYPE_DWMT://Memphis
                    // Unlike the DTR branch, this branch sets flag_LowBattery to false when bit 0
                    // is clear.
                    flag_LowBattery = ((status1 & 0x01) != 0);
                    if (flag_LowBattery)
                        delayLowBattery_ms = 5000;
                    break;
            };
        }

        private void btnMute_Click(object sender, EventArgs e)
        {
            int aux = 0;
            retryCount = 0;
            if (aux == 0)   //mute sonido
            {
                // DWMT units are sent no pause command; for them only the local player is stopped.
                if (device != DEVICE_TYPE_DWMT)
                    AddCommandToQueue(ProtocoloGartato.CMD_PAUSE_ALARM);
                player.Stop();
            }
            else        //Unmute sonido
                AddCommandToQueue(ProtocoloGartato.CMD_RESUME_ALARM);
        }

        /// <summary>
        /// Sends "+++" over the USB handle and waits just over a second before reading the reply.
        /// It returns true only when exactly three bytes are waiting and they contain "OK". Any
        /// other count, including a longer or late reply, counts as a failure, and inicializarXbee
        /// retries it.
        /// </summary>
        public bool enterATmode()
        {
            uint i;
            String auxStr = "";
            String strRX = "";
            // The buffers are flushed first, so that leftover bytes cannot be counted as part of
            // the three-byte reply.
            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
            byte[] commandBytes1 = new byte[3];
            commandBytes1[0] = 0x2b;    //Comienzo a enviar el comando de pasar a AT MODE '+++'
            commandBytes1[1] = 0x2b;
            commandBytes1[2] = 0x2b;
            SIUSBXP.SI_Write(m_hUSBDevice, commandBytes1, 3, ref bytesWritten, oAux);           //Mando 3 comandos ++

            Thread.Sleep(1100);

            uint bytesInQueue = bytesInRxBuf();
            if (bytesInQueue == 3)
            {
                i = ReadCOM(bytesInQueue);
                strRX = "";
                for (i = 0; i < 3; i++)
                {
                    auxStr = strRX;
                    strRX = auxStr + (char)dato[i];
                }
                if (strRX.Contains("OK"))       //Si RX es OK es porque entro en el modo AT
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Sends one AT command ended by a carriage return, waits 500 ms and looks for "OK" in the
        /// first six bytes that ReadCOM leaves in dato. Each char is cast to a byte, so only its
        /// low byte is sent.
        /// </summary>
        public bool sendCommand(string comandoAT)
        {
            string cmdAT = comandoAT;
            string auxStr;
            string strRX;
            // The trailing "\r" is needed: the command's own comment says that without it the text
            // echoes back but no OK arrives.
            cmdAT += "\r";     //Si me falta el enter y lo mando manual aparece lo que mande pero no la respuesta OK.
            byte[] cmdBytes = new byte[cmdAT.Length];
            for (int i = 0; i < cmdAT.Length; i++)
            {
                cmdBytes[i] = (byte)cmdAT[i];
            }
            SIUSBXP.SI_Write(m_hUSBDevice, cmdBytes, (uint)cmdAT.Length, ref bytesWritten, oAux);
            Thread.Sleep(500);

            uint bytesInQueue = bytesInRxBuf();
            if (bytesInQueue >= 1)
            {
                uint j = ReadCOM(bytesInQueue);
                strRX = "";
                for (j = 0; j < 6; j++)
                {
                    auxStr = strRX;
                    strRX = auxStr + (char)dato[j];
                }
                if (strRX.Contains("OK"))
                {
                    System.Console.WriteLine("LLego el OK del comando: " + cmdAT);
                    return true;
                }
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Runs the setup sequence in a fixed order: enter AT mode, then the commands for My
        /// Address, Destination Address and Channel, then the exit command. Each step gets five
        /// tries and the first step that runs out aborts with false. This local retryCount hides
        /// the field of the same name, so the BLE resend counter is not touched here.
        /// </summary>
        private bool inicializarXbee()
        {
            int retryCount = 5;
            // If the fifth try succeeds, retryCount is still 1 when the loop ends, so the check
            // below only fails after five real failures.
            while(retryCount > 0 && !enterATmode())
            {
                retryCount--;
                // Only this step pauses between tries. The command steps rely on the 500 ms wait
                // inside sendCommand.
                Thread.Sleep(100);
            }
            if (retryCount == 0)
            {
                System.Console.WriteLine("Falla al entrar en modo AT.");
                return false;
            }

            retryCount = 5;
            while(retryCount > 0 && !sendCommand("ATMYFFE0"))
            {
                retryCount--;
            }
            if (retryCount == 0)
            {
                System.Console.WriteLine("Falla al setear My Address.");
                return false;
            }

            retryCount = 5;
            while(retryCount > 0 && !sendCommand("ATDLFFF0"))
            {
                retryCount--;
            }
            if (retryCount == 0)
            {
                System.Console.WriteLine("Falla al setear Destination Address.");
                return false;
            }

            retryCount = 5;
            while(retryCount > 0 && !sendCommand("ATCH13"))
            {
                retryCount--;
            }
            if (retryCount == 0)
            {
                System.Console.WriteLine("Falla al setear Channel.");
                return false;
            }

            retryCount = 5;
            // ATCN is sent last because its step is the one logged as leaving AT mode; the earlier
            // commands need the module to still be in AT mode.
            while(retryCount > 0 && !sendCommand("ATCN"))
            {
                retryCount--;
            }
            if (retryCount == 0)
            {
                System.Console.WriteLine("Falla al salir modo AT.");
                return false;
            }
            System.Console.WriteLine("Comandos enviados con Exito.");
            return true;
        }

        /// <summary>
        /// Decides each time it runs whether a PC log file should start, refreshes both logging
        /// labels, and appends a row when new data is pending. A file only starts once getFirmware
        /// has left a nonzero firmware. For a DTR that follows the SD file, it also needs a nonzero
        /// filenumber.
        /// </summary>
        private void archivoPC()
        {
            if (loggingDTR)
            {
                // While the DTR logs to SD, the file number is fetched every time so that the SD
                // label can show which file is in use.
                getFilenumber();        
                if (filenumber != 0)   //Necesito el filenumber del archivo
                {
                    lblLoggingSD.Text = "SD: Logging in DEPT-" + filenumber.ToString("000") + ".LAS";
                    //Si todavia no conoci el firmware, pido
                    if (!loggingPC && retardoCerrarArchivo == 0)
                    {
                        getFirmware();
                        if(firmware != 0)
                        {
                            primerDato = true;
                            loggingPC = true;
                            crearNuevoArchivo();

                            // A graph is created together with the file when status2 is odd or the
                            // firmware is exactly 2.3. The same test is repeated in both DTR start
                            // branches below.
                            if ((status2 % 2) == 1 || firmware == 2.3F)
                                crearNuevoGrafico();
                        }
                    }
                }
            }
            if(loggingPC)
            {
                // Only the part of the path from "\Documents\" onward is shown. If that folder is
                // not in the path, just the file name appears.
                int idx = filePath.IndexOf("\\Documents\\");
                string shortPath = "";
                if (idx != -1)
                    shortPath = filePath.Substring(idx);
                lblLoggingPC.Text = "PC: Logging in " + shortPath + "\n" + fileName;
            }
            else
                lblLoggingPC.Text = "PC: Not Logging";


            switch (device)
            {
                case DEVICE_TYPE_DTR:
                    // This starts PC logging when the SD is not logging. It waits for delaySD_ms
                    // to reach 0 and needs intentoArchivoSD to be set.
                    if (!loggingPC && !loggingDTR      && intentoArchivoSD && delaySD_ms == 0)
                    {
                        // intentoArchivoSD is cleared before anything else, so the user is asked
                        // at most once for each attempt even when starting fails further on.
                        intentoArchivoSD = false;
                        if (SD_Ready == false)      //El DTR no tiene SD
                        {
                            DialogResult result = showMessageBox("The DTR device does not have an SD Card. Would you like to log data to the PC?", 14f);
                            // A No answer, or a None result from the dialog, leaves the switch via
                            // break without starting a file.
                            if (result == DialogResult.No || result == DialogResult.None)
                                break;
                            // The file is marked as having no file number, so checkByteStatus lets
                            // it keep going after SD logging stops, until the user stops it.
                            fileWithoutFileNumber = true;
                        }
                        getFirmware();
                        if (firmware != 0)
                        {
                            if (!fileWithoutFileNumber)
                            {
                                getFilenumber();
                                if (filenumber != 0)   //Necesito el filenumber del archivo
                                {
                                    primerDato = true;
                                    loggingPC = true;
                                    crearNuevoArchivo();
                                    if ((status2 % 2) == 1 || firmware == 2.3F)
                                        crearNuevoGrafico();
                                }
                            }
                            else
                            {
                                primerDato = true;
                                loggingPC = true;
                                crearNuevoArchivo();

                                if ((status2 % 2) == 1 || firmware == 2.3F)
                                    crearNuevoGrafico();
                            }
                        }
                    }
                    break;

                case DEVICE_TYPE_DWMT: //Memphis
                    // A DWMT has no SD path here. Unlike the DTR branch, intentoArchivoSD is
                    // cleared only once the file has started, so a missing firmware is asked for
                    // again on the next call.
                    if (!loggingPC && intentoArchivoSD)
                    {
                        getFirmware();
                        if (firmware != 0)
                        {
                            primerDato = true;
                            loggingPC = true;
                            intentoArchivoSD = false;
                            crearNuevoArchivo();
                        }
                    }
                    break;
            };

            // nuevoDatoARegistrar is cleared before the write, so each new reading is appended
            // once.
            if (loggingPC && nuevoDatoARegistrar)
            {
                nuevoDatoARegistrar = false;
                agregarDatosAlArchivo();
            }
        }

        /// <summary>
        /// Disables the tension group and greys both gauges. Scale colours, needle and arc of the
        /// differential gauge all go grey.
        /// </summary>
        private void deshabilitarFunciones()
        {
            gbTension.Enabled = false;

            gaugeTension.ScaleLinesInterColor = System.Drawing.Color.Gray;
            gaugeTension.ScaleLinesMajorColor = System.Drawing.Color.Gray;
            gaugeTension.ScaleNumbersColor = System.Drawing.Color.Gray;

            gaugeDiferencial.ScaleLinesInterColor = System.Drawing.Color.Gray;
            gaugeDiferencial.ScaleLinesMajorColor = System.Drawing.Color.Gray;
            gaugeDiferencial.ScaleNumbersColor = System.Drawing.Color.Gray;
            gaugeDiferencial.ScaleLinesInterColor = System.Drawing.Color.Gray;
            gaugeDiferencial.NeedleColor1 = AGaugeNeedleColor.Gray;
            gaugeDiferencial.NeedleColor2 = System.Drawing.Color.Gray;
            gaugeDiferencial.BaseArcColor = System.Drawing.Color.Gray;

        }

        /// <summary>
        /// Restores the colours that deshabilitarFunciones greyed out and enables the send-time
        /// button.
        /// </summary>
        private void habilitarFunciones()
        {
            gbTension.Enabled = true;
            btnSendTime.Enabled = true;

            gaugeTension.ScaleLinesInterColor = System.Drawing.Color.Black;
            gaugeTension.ScaleLinesMajorColor = System.Drawing.Color.Black;
            gaugeTension.ScaleNumbersColor = System.Drawing.Color.Black;

            gaugeDiferencial.ScaleLinesInterColor = System.Drawing.Color.Gray;
            gaugeDiferencial.ScaleLinesMajorColor = System.Drawing.Color.Gray;
            gaugeDiferencial.ScaleNumbersColor = System.Drawing.Color.Black;
            gaugeDiferencial.ScaleLinesInterColor = System.Drawing.Color.IndianRed;
            gaugeDiferencial.NeedleColor1 = AGaugeNeedleColor.Red;
            gaugeDiferencial.NeedleColor2 = System.Drawing.Color.Red;
            gaugeDiferencial.BaseArcColor = System.Drawing.Color.IndianRed;
        }

        /// <summary>
        /// Queues a command with a copy of its length. The queue is static, so other forms can call
        /// this too. data must not be null, because its Length is read; commands without a payload
        /// use the overload below.
        /// </summary>
        public static void AddCommandToQueue(byte cmd, byte[] data)
        {
            commandQueue.Enqueue((cmd, data, (uint)data.Length));
        }

        public static void AddCommandToQueue(byte cmd)
        {
            commandQueue.Enqueue((cmd, null, 0));
        }

        /// <summary>
        /// Sets the value kept within the control's minimum and maximum.
        /// </summary>
        public static void setNumericSeguro(NumericUpDown control, float valor)
        {
            // The float is first cast to decimal. NaN or infinity makes that cast throw
            // OverflowException before any clamping happens.
            control.Value = Math.Min(Math.Max((decimal)valor, control.Minimum), control.Maximum);
        }

        /// <summary>
        /// Rearranges the bits of a four-byte value in place and then reads it as a .NET float. The
        /// low bit of byte 3 becomes the top bit of byte 2, byte 3 shifts right by one, and the old
        /// top bit of byte 2 becomes the top bit of byte 3. For example, {00,00,00,7F} becomes
        /// {00,00,80,3F}, which reads as 1.0 on a little-endian machine. The caller's array is
        /// changed.
        /// </summary>
        private float bytesAN575ToFloat(byte[] numAN575)
        {
            bool complement = false;
            // The top bit of byte 2 has to be saved first, because the next step overwrites it.
            if ((numAN575[2] & 0x80) != 0)
                complement = true;

            if ((numAN575[3] & 0x01) == 0)
                numAN575[2] &= 0x7F;
            else
                numAN575[2] |= 0x80;

            numAN575[3] >>= 1;
            if (complement)
                numAN575[3] |= 0x80;

            return BitConverter.ToSingle(numAN575, 0);
        }

        /// <summary>
        /// Gives a moving average of the last ten readings once ten have been collected. Until then
        /// it returns the reading unchanged, so the first nine calls echo their input and the tenth
        /// returns the mean of all ten. After averaging, the oldest value is dropped, which leaves
        /// nine in the queue, ready for the next reading to make ten again.
        /// </summary>
        private float promediarBatteryVoltage(float voltage)
        {
            batteryVoltageQueue.Enqueue(voltage);
            const uint MAX_CANT_VALUES = 10;
            float result;

            if (batteryVoltageQueue.Count >= MAX_CANT_VALUES)    //Si ya tengo una cantidad de datos necesarios para promediar
            {
                //Saco los datos hasta tener solamente la canitdad de mediciones deseada
                while (batteryVoltageQueue.Count > MAX_CANT_VALUES)
                    batteryVoltageQueue.Dequeue();

                result = 0;
                float[] valorVoltageArray = batteryVoltageQueue.ToArray();
                for (int i = 0; i < MAX_CANT_VALUES; i++)
                    result += valorVoltageArray[i];

                result /= MAX_CANT_VALUES;
                // The dequeue after averaging keeps the window at ten readings on the next call.
                batteryVoltageQueue.Dequeue();
                return result;
            }
            else
                return voltage;
        }

        /// <summary>
        /// Maps the voltage linearly onto 0 to 100 between the device's limits and clamps values
        /// outside them. For a DTR, 6.85 V gives (6.85 - 5.9) / 1.9 * 100 = 50. For any other
        /// device type both limits stay 0, so any positive voltage gives 100.
        /// </summary>
        private float porcentajeBateria(float voltage)
        {
            float porcentaje = 0;
            float voltMax = 0, voltMin = 0;
            switch (device)
            {
                case DEVICE_TYPE_DTR:
                    voltMax = 7.8f;  //Son 7.8, 2 bateterias 3.9 c/u
                    voltMin = 5.9f;  //Son 5.9, 2 baterias 2.95 c/u
                    break;

                case DEVICE_TYPE_DWMT: //Memphis
                    voltMax = 4.2f;
                    voltMin = 3.2f;
                    break;
            };
            if (voltage > voltMax)
                porcentaje = 100;
            else
                if (voltage < voltMin)
                    porcentaje = 0;
                else
                    porcentaje = (float)((voltage - voltMin) / (voltMax - voltMin) * 100);
            return porcentaje;
        }

        /// <summary>
        /// Runs only while the watcher is scanning. It drops BLE entries that have not advertised
        /// within BLE_TIEMPO_SIN_ANUNCIO_SEG seconds. The selected unit (DTRnumber) is never
        /// dropped, because a connected unit stops advertising.
        /// </summary>
        private void timerBLE_Tick(object sender, EventArgs e)
        {
            if (bleWatcher == null || bleWatcher.Status != Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcherStatus.Started)
                return;

            var limite = DateTime.Now.AddSeconds(-BLE_TIEMPO_SIN_ANUNCIO_SEG);

            int removed = ListaDepthDevices.RemoveAll(d => d.IsBLE && d.Id != DTRnumber && d.LastSeen < limite);
            if (removed > 0)
            {
                System.Console.WriteLine($"Se sacaron {removed} dispositivos BLE que no se anuncian.");
                // The list control is rebuilt only when something was actually removed.
                actualizarListaDTR();
            }
        }

        /// <summary>
        /// Creates the watcher once, with active scanning and both handlers attached, and then
        /// starts it if it is not already running. That makes repeated calls harmless. Errors are
        /// logged, not thrown, so callers carry on without scanning.
        /// </summary>
        private void iniciarEscaneoBLE()
        {
            if (!bluetoothEnabled)
                return;

            try
            {
                if (bleWatcher == null)
                {
                    bleWatcher = new Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher();
                    bleWatcher.ScanningMode = Windows.Devices.Bluetooth.Advertisement.BluetoothLEScanningMode.Active;
                    bleWatcher.Received += BleWatcher_Received;
                    bleWatcher.Stopped += BleWatcher_Stopped;
                }

                if (bleWatcher.Status != Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcherStatus.Started)
                {
                    bleWatcher.Start();
                    System.Console.WriteLine("Escaneo BLE iniciado.");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("No se pudo iniciar el escaneo BLE: " + ex.Message);
            }
        }

        private void detenerEscaneoBLE()
        {
            try
            {
                if (bleWatcher != null && bleWatcher.Status == Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcherStatus.Started)
                {
                    bleWatcher.Stop();
                    System.Console.WriteLine("Escaneo BLE detenido.");
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("No se pudo detener el escaneo BLE: " + ex.Message);
            }
        }

        private void BleWatcher_Stopped(Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher sender, Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcherStoppedEventArgs args)
        {
            // A normal stop reports Success, so only abnormal stops are logged.
            if (args.Error != Windows.Devices.Bluetooth.BluetoothError.Success)
                System.Console.WriteLine("El escaneo BLE se detuvo con error: " + args.Error.ToString());
        }

        /// <summary>
        /// Accepts only adverts whose local name starts with DTR or EW and has a number after the
        /// first dash. "DTR-12" gives 12 and "EW-5" gives 5, while "DTR12" or "DTR-x" are ignored.
        /// No offset is added for either prefix.
        /// </summary>
        private void BleWatcher_Received(Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher sender, Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementReceivedEventArgs args)
        {
            string localName = args.Advertisement.LocalName;
            if (string.IsNullOrEmpty(localName))
                return;

            bool esDTR = localName.StartsWith("DTR", StringComparison.OrdinalIgnoreCase);
            bool esEW = localName.StartsWith("EW", StringComparison.OrdinalIgnoreCase);
            if (!esDTR && !esEW)
                return;

            string[] parts = localName.Split('-');
            if (parts.Length < 2 || !int.TryParse(parts[1], out int parsedNumber))
                return;

            ulong address = args.BluetoothAddress;

            try
            {
                // The event can arrive off the UI thread, so the list update is posted to the
                // form's thread. Nothing is posted once the form handle is gone.
                if (IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        registrarAnuncioBLE(parsedNumber, address);
                    }));
                }
            }
            catch (InvalidOperationException)
            {
                // El form se está cerrando — ignorar
            }
        }

        /// <summary>
        /// Adds an unknown id as a new entry and refreshes the list. For a known BLE entry it only
        /// updates the address and the last-seen time. A non-BLE entry with the same id is left as
        /// it is.
        /// </summary>
        private void registrarAnuncioBLE(int id, ulong address)
        {
            DepthDevice device = ListaDepthDevices.FirstOrDefault(d => d != null && d.Id == id);

            if (device == null)
            {
                device = new DepthDevice(id, true, null);
                device.BluetoothAddress = address;
                device.LastSeen = DateTime.Now;
                ListaDepthDevices.Add(device);
                System.Console.WriteLine($"Device with ID {id} added.");
                actualizarListaDTR();
                return;
            }

            if (device.IsBLE)
            {
                device.BluetoothAddress = address;
                device.LastSeen = DateTime.Now;
            }
        }

        private void resetXBEEDevices()
        {
            // Keeps only the BLE entries.
            ListaDepthDevices.RemoveAll(device => !device.IsBLE);
        }

        private void removeBLEDevice(int numero)
        {
            // Removes every entry with that id, whether it is BLE or not.
            ListaDepthDevices.RemoveAll(device => device.Id == numero);
        }

        /// <summary>
        /// Tears the link down in order: stop notifications, unhook the handler, then disconnect
        /// GATT. The method is async void, so callers return before this finishes. Scanning resumes
        /// at the end even if a step threw, because that call sits outside the try.
        /// </summary>
        private async void desconectarBLE()
        {
            try
            {
                // 1. Stop notifications and unsubscribe
                if (characteristicUsed != null)
                {
                    Console.WriteLine("Deteniendo las notificaciones...");
                    await characteristicUsed.StopNotificationsAsync();

                    Console.WriteLine("Desuscribiendo del evento de cambio de valor...");
                    characteristicUsed.CharacteristicValueChanged -= Characteristic_CharacteristicValueChanged;

                    // The field is cleared as soon as the handler is unhooked, so other code sees
                    // no active characteristic.
                    characteristicUsed = null;

                    Console.WriteLine("Notificaciones detenidas y evento desuscrito.");
                }

                // 2. Disconnect GATT
                if (gattUsed != null)
                {
                    Console.WriteLine("Disconnecting GATT...");
                    try
                    {
                        gattUsed.Disconnect();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error during GATT disconnect: " + ex.Message);
                    }

                    //Give Windows time to drop the link and free the adapter
                    await Task.Delay(2000);

                    gattUsed = null;

                    Console.WriteLine("GATT disconnected and resources released.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error during BLE disconnect: " + ex.Message);
            }

            // Only resume scan after the link is fully gone
            iniciarEscaneoBLE();
        }

        /// <summary>
        /// Scanning stops while the unit is linked: its GATT server is connected, the serial
        /// characteristic subscribed and its notifications started. On failure scanning resumes.
        /// </summary>
        private async void conectarBLE(int id)
        {
            // Scanning is stopped before connecting. conectarBLE's catch starts it again if
            // anything fails.
            detenerEscaneoBLE();
            try
            {
                // First throws if the id is not in the list, and the catch below turns that into
                // the same connection-failed message.
                DepthDevice dispositivo = ListaDepthDevices.First(d => d.Id == id);
                // The address is formatted as twelve upper-case hex digits, for example
                // 0x001A7DDA7113 becomes "001A7DDA7113".
                BluetoothDevice bleDevice = await BluetoothDevice.FromIdAsync(dispositivo.BluetoothAddress.ToString("X12"));
                gattUsed = bleDevice.Gatt;
                await gattUsed.ConnectAsync();
                GattService servicio = await gattUsed.GetPrimaryServiceAsync(BluetoothUuid.FromShortId(0xFFE0));
                characteristicUsed = await servicio.GetCharacteristicAsync(BluetoothUuid.FromShortId(0xFFE1));
                // The handler is attached before notifications start, so the first notification is
                // not missed.
                characteristicUsed.CharacteristicValueChanged += Characteristic_CharacteristicValueChanged;
                await characteristicUsed.StartNotificationsAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not connect to the BLE device: " + ex.Message, "BLE");
                iniciarEscaneoBLE();
            }
        }

        /// <summary>
        /// Turns the selected list text into a device id. "DTR-25" gives 25 and "DWMT-25" gives
        /// 10025. No selection, no dash or a non-numeric part gives 0, which other handlers treat
        /// as no unit selected.
        /// </summary>
        private int getIDfromDTRList()
        {
            int aux = 0;
            string s = string.Empty;
            if (cbDTRList.SelectedItem != null)
                s = cbDTRList.SelectedItem.ToString();
            else
                return 0;

            string[] firstSplit = s.Split('-');

            string numeroStr = firstSplit.Length > 1 ? firstSplit[1] : string.Empty;
            string textoStr = firstSplit[0];

            if (int.TryParse(numeroStr, out int numeroSinGuion))
            {
                if (textoStr == "DWMT")
                    aux = numeroSinGuion + 10000;
                else
                    aux = numeroSinGuion;
            }

            return aux;
        }

        /// <summary>
        /// Handles each BLE notification. First it checks whether the pending command has timed
        /// out, then feeds every byte through the framing state machine in packetBLEStatus. A frame
        /// is 0xAA, a length L, then a byte that must make L plus it equal 255, and ends when L+5
        /// bytes are held and the last one is 0xBB. Bytes outside a frame, and the bytes of a
        /// rejected frame, go to the command-response buffer instead.
        /// </summary>
        private void Characteristic_CharacteristicValueChanged(object sender, GattCharacteristicValueChangedEventArgs args)
        {
            byte[] bytes = args.Value.ToArray();

            if (esperandoRespuestaBLE)
            {//Le devuelvo la respuesta a la tarea que envio el comando de e yo leo aca
                // The timeout is only checked here, when a notification arrives. retryCount goes 0
                // to 1 and 1 to 2 with a resend each time, and at 3 the command is dropped and the
                // counter reset, so a command is sent at most three times.
                if (contador1ms >= BLE_TIMEOUT_RESPUESTA_MS)
                {
                    System.Console.WriteLine("Salio por timeout, intento reenviar el comando. Lo pongo devuelta en cola.");
                    retryCount++;
                    if (retryCount >= 3)
                    {
                        System.Console.WriteLine("no se que era pero no intento mas mandarlo.");
                        retryCount = 0;
                    }
                    else
                    {
                        if (bytesDatoEnviado > 0)
                        {
                            // The payload is copied into a new array, so the queued entry does not
                            // share the datoEnviado buffer.
                            byte[] tempArray = new byte[bytesDatoEnviado];
                            Array.Copy(datoEnviado, 0, tempArray, 0, bytesDatoEnviado);
                            AddCommandToQueue(cmdEnviado, tempArray);
                        }
                        else
                        {
                            AddCommandToQueue(cmdEnviado);
                        }
                    }
                    esperandoRespuestaBLE = false;
                    SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                }
            }

            foreach (byte datoAux in bytes)
            {
                switch (packetBLEStatus)
                {
                    case 0:     //Buscaba el comienzo 0xAA
                        if (datoAux == 0xAA)
                        {
                            packetBLE.Clear();
                            packetBLE.Enqueue(datoAux);
                            packetBLEStatus = 1;
                        }
                        else
                        {
                            agregarByteRespuestaBLE(datoAux);
                        }
                        break;
                    case 1:     //Busco el length
                        packetBLELength = datoAux;
                        packetBLE.Enqueue(datoAux);
                        packetBLEStatus = 2;
                        break;
                    case 2:     //Busco el ~length
                        packetBLE.Enqueue(datoAux);
                        // With L = 4 the check byte must be 251. A mismatch replays the three
                        // bytes held so far as response bytes.
                        if (packetBLELength + datoAux == 255)
                        {
                            packetBLEStatus = 3;
                        }
                        else
                        {
                            descartarTramaBLE();
                        }
                        break;
                    case 3:     //Busco el stop
                        packetBLE.Enqueue(datoAux);
                        // For L = 4 the frame is complete at its ninth byte. If that byte is not
                        // 0xBB, the whole frame is treated as response data.
                        if (packetBLE.Count == packetBLELength + 5)
                        {
                            if (datoAux == 0xBB)
                            {
                                ProcesarPaquete(packetBLE, true);
                                packetBLE.Clear();
                                packetBLEStatus = 0;
                            }
                            else
                            {
                                descartarTramaBLE();
                            }
                        }
                        break;
                    default:
                        packetBLEStatus = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Collects response bytes only while a command is waiting. Once datoRespuesta is full,
        /// further bytes are dropped and the wait stays open. The end marker 0xAB is stored too,
        /// and then the wait ends and flagRespuestaRecibida is set.
        /// </summary>
        private void agregarByteRespuestaBLE(byte dato)
        {
            if (!esperandoRespuestaBLE)
            {
                return;
            }

            if (lengthRespuesta >= datoRespuesta.Length)
            {//Memoria llena, descarto todo
                return;
            }

            datoRespuesta[lengthRespuesta++] = dato;
            if (dato == 0xAB)
            {
                esperandoRespuestaBLE = false;
                flagRespuestaRecibida = true;
            }
        }

        private void descartarTramaBLE()
        {
            // The held bytes are copied before the reset, because the reset empties packetBLE.
            // When they are replayed, an 0xAA among them is not looked at again as a frame start.
            uint[] backup = packetBLE.ToArray();

            packetBLE.Clear();
            packetBLEStatus = 0;
            packetBLELength = 0;

            foreach (uint b in backup)
            {
                agregarByteRespuestaBLE((byte)b);
            }
        }



        /// <summary>
        /// Opens a new non-modal simulation form on every click, whereas the menu item below reuses
        /// a single instance.
        /// </summary>
        private void btnSimulation_Click(object sender, EventArgs e)
        {
            if (DTRnumber == 0)
            {
                MessageBox.Show("There is no DTR selected.", "ERROR");
                return;
            }

            Form simulacion = new FormSimulation();
            simulacion.StartPosition = FormStartPosition.Manual;
            int posicionX = this.Left + 300;
            int posicionY = this.Top + 200;
            simulacion.Left = posicionX;
            simulacion.Top = posicionY;
            simulacion.Show();
        }

        private void simulateDepthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DTRnumber == 0)
            {
                MessageBox.Show("There is no DTR selected.", "ERROR");
                return;
            }

            // A disposed instance counts as closed, so a new form is made. Otherwise the open one
            // is brought forward.
            if (formSimulation == null || formSimulation.IsDisposed)
            {
                formSimulation = new FormSimulation();
                formSimulation.StartPosition = FormStartPosition.Manual;
                formSimulation.Left = this.Left + 300;
                formSimulation.Top = this.Top + 200;
                // Setting the owner keeps the simulation window above this form.
                formSimulation.Owner = this;
                formSimulation.Show();
            }
            else
            {
                formSimulation.BringToFront();
                formSimulation.Focus();
            }
        }

        /// <summary>
        /// Shows a modal message with no close box, which its timer closes after durationMs. The
        /// Tick runs on the UI thread inside the dialog's message loop. durationMs must be
        /// positive, because Timer.Interval rejects 0 or less.
        /// </summary>
        public void ShowBlockingMessage(string message, string title, int durationMs)
        {
            using (Form form = new Form())
            {
                form.Text = title;
                form.Size = new Size(300, 150);
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.ControlBox = false;
                form.TopMost = true;

                Label label = new Label()
                {
                    Text = message,
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter
                };
                form.Controls.Add(label);

                var timer = new System.Windows.Forms.Timer { Interval = durationMs };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    form.Close();
                };
                timer.Start();

                form.ShowDialog();
            }
        }

        /// <summary>
        /// Unlike the other simulation entries, this one works without a selected unit.
        /// </summary>
        private void simulateDepthOnPCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (formSimulationPC == null || formSimulationPC.IsDisposed)
            {
                formSimulationPC = new FormSimulacionPC();
                formSimulationPC.StartPosition = FormStartPosition.Manual;
                formSimulationPC.Left = this.Left + 300;
                formSimulationPC.Top = this.Top + 200;
                formSimulationPC.Owner = this;
                formSimulationPC.Show();
            }
            else
            {
                formSimulationPC.BringToFront();
                formSimulationPC.Focus();
            }
        }

        /// <summary>
        /// Stops the timers first, so that no tick can use the USB handle or the BLE link while
        /// they are being closed. The USB handle is set to IntPtr.Zero after closing, so any later
        /// close attempt is skipped. Errors while the BLE link shuts down are swallowed, so closing
        /// always reaches base.OnFormClosing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            tmr100ms?.Stop();
            tim200ms?.Stop();
            Timer1ms.Stop();
            OpenedUSB = false;
            if (m_hUSBDevice != IntPtr.Zero)
            {
                SIUSBXP.SI_Close(m_hUSBDevice);
                m_hUSBDevice = IntPtr.Zero;
            }
            detenerEscaneoBLE();

            if (characteristicUsed != null)
            {
                // The field is cleared before unhooking, so a notification arriving now finds no
                // active characteristic.
                var characteristic = characteristicUsed;
                characteristicUsed = null;
                try
                {
                    characteristic.CharacteristicValueChanged -= Characteristic_CharacteristicValueChanged;
                    // Stopping notifications runs on the thread pool with a one-second limit, so a
                    // slow device cannot hold the closing form indefinitely.
                    System.Threading.Tasks.Task.Run(() => characteristic.StopNotificationsAsync()).Wait(1000);
                }
                catch { }
            }

            if (gattUsed != null)
            {
                try { gattUsed.Disconnect(); } catch { }
                gattUsed = null;
            }

            base.OnFormClosing(e);
        }

        private void FormPpal_FormClosed(object sender, FormClosedEventArgs e)
        {
            // OnFormClosing already stops the timers and closes the USB and BLE links.
        }

        private void setOutputPathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A modal dialog placed at a fixed offset from this window; this handler waits until
            // it closes.
            Form PathForm = new FormSetOutputPath();
            PathForm.StartPosition = FormStartPosition.Manual;
            int posicionX = this.Left + 150;
            int posicionY = this.Top + 100;
            PathForm.Left = posicionX;
            PathForm.Top = posicionY;
            PathForm.ShowDialog();

            return;
        }

        /// <summary>
        /// Standard designer dispose: it frees the components container when disposing is true, and
        /// then lets the base class dispose the form.
        /// </summary>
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
