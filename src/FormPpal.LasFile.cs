/*
 * Builds the LAS depth-log file for the connected device, appends one data row per sample, and
 * exchanges framed commands with the device over USB. crearNuevoArchivo must run before
 * agregarDatosAlArchivo: it sets filePath and fileName, writes the header, and sets primerDato,
 * sincronizarTiempo and tiempoInicial. agregarDatosAlArchivo reads those fields to turn the
 * device's time counter into elapsed seconds. Each command is framed as start byte 0xAA, length,
 * its complement, payload, checksum, then 0xBB. The methods that expect a reply poll the receive
 * queue while tiempo_ms stays below 500 and accept a reply that ends in 0xAB.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace depthMonitorPC
{
    public partial class FormPpal : Form
    {
        // Crea un nuevo archivo donde guardar los datos
        private void crearNuevoArchivo()
        {
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int day = DateTime.Now.Day;
            int hour = DateTime.Now.Hour;
            int minute = DateTime.Now.Minute;
            int second = DateTime.Now.Second;
            // newDay is used only to format the month abbreviation with enEN, so the file name
            // gets an English month name whatever the system culture is.
            DateTime newDay = new DateTime(year, month, day);

            // The key path includes SoftwareVersion, so each program version reads and writes its
            // own settings.
            string registrysPath = "SOFTWARE\\Gartato Technologies\\DepthMonitorPC V" + SoftwareVersion + "\\Program Folders";
            RegistryKey key = Registry.CurrentUser.OpenSubKey(registrysPath);

            // Set before anything else so that the next sample written by agregarDatosAlArchivo
            // becomes time zero, unless the resume branch further down clears it again.
            primerDato = true;
            // Check if key is present in registry and exists
            if (key != null)
            {
                object registryValue = key.GetValue("Output");
                // The read-only key is closed straight away; saving the well name later reopens it
                // as writable with CreateSubKey.
                key.Close();
                if (registryValue != null)
                {
                    // If key is there and there is no null value in it then copy it
                    filePath = registryValue.ToString();
                }
                else
                {
                    // If null then copy dirpath string as is without value in current path
                    filePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // Fallback output folder under the user's Documents, used when the key exists
                    // but has no Output value.
                    filePath += @"\Gartato Technologies\DepthMonitor\";
                }
            }
            else
            {
                // If no key is found copy string as is in the current path
                filePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                filePath += @"\Gartato Technologies\DepthMonitor\";
            }

            // A separator is added before the optional well-name subfolder and the file name.
            filePath += "\\";

            string wellName = tbWellName.Text.Trim();
            if (!string.IsNullOrEmpty(wellName))
            {
                // Eliminar caracteres inválidos de nombre de archivo
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    // Strips every character Windows forbids in file names, so "Well:A/1" becomes
                    // "WellA1".
                    wellName = wellName.Replace(c.ToString(), "");
                }
                
                // Si después de eliminar caracteres inválidos aún hay texto, agregar subcarpeta
                if (!string.IsNullOrEmpty(wellName))
                {
                    // If the name consisted only of forbidden characters, nothing is left and no
                    // subfolder is added.
                    filePath += wellName + "\\";
                }
            }

            // Guardar well name en registro si fue ingresado
            try
            {
                // CreateSubKey opens the key for writing or creates it. A failure here only shows
                // a message box, and file creation goes on.
                RegistryKey regKey = Registry.CurrentUser.CreateSubKey(registrysPath);
                if (!string.IsNullOrEmpty(wellName))
                {
                    regKey.SetValue("WellName", wellName);
                }
                else
                {
                    // Si está vacío, eliminar el valor del registro
                    regKey.DeleteValue("WellName", false);
                }
                regKey.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error saving well name: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (!Directory.Exists(filePath))
            {
                // CreateDirectory also creates any missing parent folders, such as the well-name
                // subfolder.
                Directory.CreateDirectory(filePath);
            }

            // The file name depends on the device type. If device matches none of the branches,
            // fileName keeps whatever value it already had.
            if (device == DEVICE_TYPE_DWMT)   //ENCODER WIRELESS
            {
                fileName = "ENCODER_";
                fileName += DTRnumber.ToString();
                // Encoder names carry the date and time down to the minute, so two files started
                // within the same minute get the same name and take the existing-file branch.
                fileName = fileName + "-" + day.ToString("00") + "-" + newDay.ToString("MMM",enEN) + "-" + year.ToString() + "_" + hour.ToString("00") + "H" + minute.ToString("00") + "M.LAS";
            }



            else if (device == DEVICE_TYPE_DTR && (!fileWithoutFileNumber))   //DEPTHLOGGER
            {
                fileName = "DTR_";
                fileName += DTRnumber.ToString("000");
                // For DTRnumber 7 and filenumber 12 this gives "DTR_007-Job012.LAS". Restarting
                // the same job therefore reopens the same file, which is what the resume branch
                // relies on.
                fileName = fileName + "-Job" + filenumber.ToString("000") + ".LAS";
            }
            else if (device == DEVICE_TYPE_DTR && fileWithoutFileNumber)   //DEPTHLOGGER - USING DATE AS NAME
            {
                fileName = "DTR_";
                fileName += DTRnumber.ToString("000");
                fileName = fileName + "_" + day.ToString("00") + "-" + newDay.ToString("MMM", enEN) + "-" + year.ToString() + "_" + hour.ToString("00") + "H" + minute.ToString("00") + "M.LAS";
            }


            // The header is written only for a new file. An existing file is left as it is, and
            // later rows are appended to it.
            if (!File.Exists(filePath + fileName))
            {
                using (StreamWriter sw = File.CreateText(filePath + fileName))
                {
                    sw.WriteLine("~Version Information\r\n");
                    if (device == DEVICE_TYPE_DTR)
                    {
                        // Formatting with enEN and "0.0" always writes the firmware with a dot
                        // decimal, for example 3.1.
                        sw.WriteLine("PROG. Depthlogger " + firmware.ToString("0.0", enEN) + "\t\t:LAS Program name and version");
                    }
                    else
                    {
                        sw.WriteLine("PROG. EncoderWireless " + firmware.ToString("0.0", enEN) + "\t\t:LAS Program name and version");
                    }
                    sw.WriteLine("SOURCE. " + fileName + "\t:WSS Data File Name");
                    // Written as MM/dd/yyyy HH:mm:ss, which is exactly the layout the resume
                    // branch parses back with ParseExact.
                    sw.WriteLine("DATE. " + month.ToString("00") + "/" + day.ToString("00") + "/" + year.ToString() + " " + hour.ToString("00") + ":" + minute.ToString("00") + ":" +  second.ToString("00"));

                    sw.WriteLine("\r\n# Initial Sampling Rate 5Hz.");
                    // Removes trailing '\0' padding characters from the name before it is written.
                    var trimmedDTRName = DTRname.TrimEnd('\0');

                    sw.WriteLine("# Truck Unit: " + trimmedDTRName);
                    sw.WriteLine("# DTR Number: " + DTRnumber.ToString());
                    sw.WriteLine("\r\n~Curve Information Section\r\n\r\n");
                    sw.WriteLine("ELTIM.sec                 :Elapsed Time");

                    // The unit code sits in different bits of status1 depending on firmware.
                    if (firmware > 2)
                    {
                        int typeOfUnit;
                        // Bits 2–3 are shifted down. For example, status1 = 0x06 gives (6 & 12) >>
                        // 2 = 1, which means feet and ft/min. A result of 3 matches no case, so no
                        // depth or speed curve lines are written.
                        typeOfUnit = (status1 & 12) >> 2;
                        switch (typeOfUnit)
                        {
                            case 0:
                                sw.WriteLine("DEPT.mt                   :Depth mts\r\nSPEED.m/m                 :Speed mts/min");
                                break;
                            case 1:
                                sw.WriteLine("DEPT.ft                   :Depth fts\r\nSPEED.f/m                 :Speed fts/min");

                                break;
                            case 2:
                                sw.WriteLine("DEPT.ft                   :Depth fts\r\nSPEED.f/hr                 :Speed fts/hr");
                                break;
                        }
                    }
                    else
                    {
                        int typeOfUnit;
                        // Older firmware uses bits 1–3 unshifted. For example, status1 = 0x05
                        // gives 5 & 14 = 4, which means ft/hr. Values such as 6 or 8 match no
                        // case.
                        typeOfUnit = status1 & 14;
                        switch (typeOfUnit)
                        {
                            case 0:
                                sw.WriteLine("DEPT.mt                   :Depth mts\r\nSPEED.m/m                 :Speed mts/min");
                                break;
                            case 2:
                                sw.WriteLine("DEPT.ft                   :Depth fts\r\nSPEED.f/m                 :Speed fts/min");

                                break;
                            case 4:
                                sw.WriteLine("DEPT.ft                   :Depth fts\r\nSPEED.f/hr                 :Speed fts/hr");
                                break;
                        }
                    }
                    // Ends the curve section and opens the ~A data section. All later rows are
                    // appended under this line.
                    sw.WriteLine("Tension.Lbs               :Tension Lbs\r\n\r\n~A\tTime\t  Depth\t   Speed    Tension");

                }
            }
            else
            {
                // Si el archivo ya existia, es porque volvio a comenzar la herramienta, sin cortar el cable. Entonces tomo la fecha del archivo.

                if (device == DEVICE_TYPE_DTR)
                {

                    // Only DTR files are resumed. The existing header supplies the original start
                    // time, so elapsed times continue from the file's DATE line instead of
                    // restarting at zero.
                    using (StreamReader sr = new StreamReader(filePath + fileName))
                    {
           
                        string line = "";
                        int i = 0;
                      
                        // The search stops after ten lines or at the first line containing "DATE".
                        while ((line = sr.ReadLine()) != null && i < 10)
                        {
                            Console.WriteLine(line);

                            if (line.Contains("DATE"))
                            {
                                // Substring(5) drops the "DATE." prefix before the timestamp is
                                // parsed in the layout written at creation.
                                DateTime reloj = DateTime.ParseExact(line.Substring(5).Trim(), "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                TimeSpan reloj2 = DateTime.Now - reloj;

                                Console.WriteLine("TIEMPO OBTENIDO");
                                Console.WriteLine(reloj2.TotalSeconds);
                                Console.WriteLine(reloj2.TotalMilliseconds);
                                // Elapsed time since the file's DATE, converted to hundredths of a
                                // second. A file dated 90 s ago gives 90000 ms and a value of
                                // 9000.
                                tiempoInicial = (uint)reloj2.TotalMilliseconds / 10;
                                primerDato = false;
                                // primerDato is cleared so the next sample is not taken as time
                                // zero. sincronizarTiempo tells agregarDatosAlArchivo to convert
                                // this elapsed count into a counter origin.
                                sincronizarTiempo = true;

                                Console.WriteLine("Tiempo Inicial calculado a partir del archivo: " + tiempoInicial.ToString());

                                break;
                            }

                            i++;
                        }
                    }
            
                }

            }
        }

        private void crearNuevoGrafico()
        {
            FormGraficoTension graficoTension = new FormGraficoTension();

            graficoTension.StartPosition = FormStartPosition.Manual;
            // The graph window opens 300 px to the right of and 100 px below the main form's
            // top-left corner.
            graficoTension.Left = this.Left + 300;
            graficoTension.Top = this.Top + 100;

            graficoTension.Show();
        }

        // Cada vez que llegan datos, se guardan en el archivo
        private void agregarDatosAlArchivo()
        {
            // Rows are written only if the file exists. It is opened in append mode and closed
            // again for every sample.
            if (File.Exists(filePath + fileName))
            {
                using (StreamWriter sw = new StreamWriter(filePath + fileName, true))
                {
                    // Si es el primer dato no calculo diferencia de tiempo
                    if (primerDato)
                    {
                        primerDato = false;

                        // The four counter bytes are little-endian. For example, {0x10, 0x27, 0,
                        // 0} gives 0x2710 = 10000, and that value becomes the origin.
                        tiempoInicial = (time4b[3] * 16777216) + (time4b[2] * 65536) + (time4b[1] * 256) + time4b[0];
                        Console.WriteLine("Tiempo Inicial: " + tiempoInicial.ToString());

                        // The first row always shows elapsed time 0.00. Columns are right-aligned
                        // with widths 11, 11, 9 and 11, using the enEN culture.
                        sw.WriteLine(" " + String.Format(enEN, "{0,11:0.00}", 0) + String.Format(enEN, "{0,11:0.00}", depth) + String.Format(enEN, "{0,9:0.0}", speed) + String.Format(enEN, "{0,11}", tension));
                    }
                    else
                    {
                        long tiempoSistema;

                        tiempoSistema = (time4b[3] * 16777216) + (time4b[2] * 65536) + (time4b[1] * 256) + time4b[0];
                        if (sincronizarTiempo)
                        {
                            sincronizarTiempo = false;
                            // On resume, tiempoInicial held elapsed hundredths. Subtracting it
                            // from the current counter gives the counter value at the file's DATE.
                            tiempoInicial = (tiempoSistema - tiempoInicial);
                            // Rounds to the nearest multiple of 20 hundredths (0.2 s, one period
                            // at the 5 Hz rate in the header). For example, 12345 becomes 12340
                            // and 12350 becomes 12360.
                            tiempoInicial = ((tiempoInicial + 10) / 20) * 20;

                        }

                        tiempoActual = (tiempoSistema - tiempoInicial);
                        // The counter runs in hundredths of a second, so a difference of 1234 is
                        // written as 12.34 s.
                        double elt = (double)tiempoActual / 100;
                        if(elt < 0)
                        {
                            // A negative elapsed time is only logged; the row is still written
                            // with the negative value.
                            Console.WriteLine("Tiempo actual negativo: " + elt.ToString());
                        }

                        sw.WriteLine(" " + String.Format(enEN, "{0,11:0.00}", elt) + String.Format(enEN, "{0,11:0.00}", depth) + String.Format(enEN, "{0,9:0.0}", speed) + String.Format(enEN, "{0,11}", tension));
                    }
                }
            }
        }

        // Envia el comando 0x28 para actualizar el filenumber del archivo
        public void actualizarArchivo()
        {
            Byte lenghtBytes = 1;
            UInt32 bytesWritten = 0;
            byte aux = 0;
            // For a one-byte payload the frame is 6 bytes long, indices 0 to 5.
            byte[] nComando = new byte[5 + lenghtBytes];// 5 bytes son Start(1B),Length(1B),Length'(1B),Checksum(1B),End(1B)

            nComando[0] = 0XAA;
            nComando[1] = lenghtBytes;
            // The complement of the length lets the receiver check the length byte. A length of 1
            // gives 254.
            nComando[2] = (byte)(255 - lenghtBytes);
            nComando[3] = ProtocoloGartato.CMD_EDIT_FILE; //Comando para actualizar el filenumber del archivo

            // The checksum starts at 0xFF and adds each payload byte with byte wraparound. The
            // checksum byte then brings 0xFF + payload + checksum to 0 mod 256. For a payload byte
            // of 0x28: aux is 0x27, the checksum is 0xD9, and 0xFF + 0x28 + 0xD9 = 0x200.
            aux = 0xFF;
            for (int i = 3; i < (3 + lenghtBytes); i++)
            {
                aux += nComando[i];
            }
            nComando[4] = (byte)(255 - aux + 1);
            nComando[5] = 0xBB;

            // The write result is only logged. No reply is read here.
            if (SIUSBXP.SI_Write(m_hUSBDevice, nComando, lenghtBytes + (uint)5, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
            {
                Console.WriteLine("Comando 0x28 enviado con exito.");
            }

        }

        public void getFirmware()
        {
            // The request is queued only while the firmware is still unknown. Setting
            // delayComandoFirmware holds off further requests until it returns to zero.
            if (firmware == 0 && delayComandoFirmware == 0)
            {
                Console.WriteLine("Comando para pedir firmware.");
                AddCommandToQueue(ProtocoloGartato.CMD_GET_FIRMWARE);
                delayComandoFirmware = 500;
            }

        }

        public void getName()
        {
            Console.WriteLine("Comando para pedir Name."); 
            // There is no throttle here, so each call queues another name request.
            AddCommandToQueue(ProtocoloGartato.CMD_GET_NAME);
        }

        public void getFilenumber()
        {
            // Requests are queued only while flagPedirFilenumber is set and the delay counter is
            // back at zero.
            if (flagPedirFilenumber && delayComandoFilenumber == 0)
            {
                Console.WriteLine("Comando para pedir filenumber.");
                AddCommandToQueue(ProtocoloGartato.CMD_GET_FILENUMBER);
                delayComandoFilenumber = 500;
            }
        }

        public void pedirRTC_Time()
        {
 
            // Reads are capped at this 40-byte buffer, so a longer pending reply is read only in
            // part.
            byte[] RtcTime_Bytes=new byte[40];

            Byte lenghtBytes_RTC = 1;
            UInt32 BytesWritten_RTC = 0;

            byte aux2 = 0;
            byte[] nComando2 = new byte[5 + lenghtBytes_RTC];// 5 bytes son Start(1B),Length(1B),Length'(1B),Checksum(1B),End(1B)
            nComando2[0] = 0XAA;
            nComando2[1] = lenghtBytes_RTC;
            nComando2[2] = (byte)(255 - lenghtBytes_RTC);
            nComando2[3] = ProtocoloGartato.CMD_GET_RTC_TIME; //Comando para pedir la hora del RTC

            aux2 = 0xFF;
            for (int i = 3; i < (3 + lenghtBytes_RTC); i++)
            {
                aux2 += nComando2[i];
            }
            nComando2[4] = (byte)(255 - aux2 + 1);
            nComando2[5] = 0xBB;

            if (SIUSBXP.SI_Write(m_hUSBDevice, nComando2, lenghtBytes_RTC + (uint)5, ref BytesWritten_RTC, oAux) == SIUSBXP.SI_SUCCESS)
            {
                Console.WriteLine("Comando 0x30 (RTC) enviado con exito.");
            }

            // The loop ends when a valid reply arrives or when tiempo_ms reaches 500. Nothing in
            // this method advances tiempo_ms.
            tiempo_ms = 0;

            while (tiempo_ms < 500) 
            {
                uint NoOfBytesInRx_RTC = 0;
                uint flagError_RTC = 1;

                SIUSBXP.SI_CheckRXQueue(m_hUSBDevice, ref NoOfBytesInRx_RTC, ref flagError_RTC);
                if (NoOfBytesInRx_RTC > 0)
                {
                    uint NoOfBytesRead_RTC = 0;
                    SIUSBXP.SI_Read(m_hUSBDevice, RtcTime_Bytes, Math.Min(NoOfBytesInRx_RTC, (uint)RtcTime_Bytes.Length), ref NoOfBytesRead_RTC, oAux);


                    // A reply is accepted only if it has more than 2 bytes, is not exactly 18
                    // bytes, and ends in 0xAB. The six bytes before that terminator are year−2000,
                    // month, day, hour, minute and second; in a 10-byte read they sit at indices 3
                    // to 8.
                    if (NoOfBytesRead_RTC > 2 && NoOfBytesRead_RTC != 18 && RtcTime_Bytes[NoOfBytesRead_RTC - 1] == 0xAB)
                    {
                        // Hora obtenida del RTC
                        int anio = RtcTime_Bytes[NoOfBytesRead_RTC - 7];
                        int mes = RtcTime_Bytes[NoOfBytesRead_RTC - 6];
                        int dia = RtcTime_Bytes[NoOfBytesRead_RTC - 5];
                        int hora = RtcTime_Bytes[NoOfBytesRead_RTC - 4];
                        int minutos = RtcTime_Bytes[NoOfBytesRead_RTC - 3];
                        int segundos = RtcTime_Bytes[NoOfBytesRead_RTC - 2];

                        // A year byte n becomes 2000+n. Out-of-range fields make the DateTime
                        // constructor throw ArgumentOutOfRangeException.
                        DateTime horaRTC = new DateTime(anio + 2000, mes, dia, hora, minutos, segundos);

                        // Hora obtenida de la PC
                        datePC = DateTime.Now;

                        // Diferencia de tiempo, para pasar de la hora local a la del RTC   
                        horaRTC.Subtract(datePC);

                        break;
                    }

                }
            }

            // The device buffers are flushed so that leftover bytes do not mix into the next read.
            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);

        }

        public void pedirFileTime()
        {
          
            byte[] FileTime_Bytes = new byte[40];

            // The payload is two bytes, the command followed by 0x00, so the checksum sits at
            // index 5 and the end byte at index 6.
            Byte lenghtBytes_Filetime = 2;
            UInt32 BytesWritten_Filetime = 0;

            byte aux4 = 0;
            byte[] nComando4 = new byte[5 + lenghtBytes_Filetime];// 5 bytes son Start(1B),Length(1B),Length'(1B),Checksum(1B),End(1B)

            nComando4[0] = 0XAA;
            nComando4[1] = lenghtBytes_Filetime;
            nComando4[2] = (byte)(255 - lenghtBytes_Filetime);
            nComando4[3] = ProtocoloGartato.CMD_GET_FILE_TIME;
            nComando4[4] = 0x00;

            aux4 = 0xFF;
            for (int i = 3; i < (3 + lenghtBytes_Filetime); i++)
            {
                aux4 += nComando4[i];
            }
            nComando4[5] = (byte)(255 - aux4 + 1);
            nComando4[6] = 0xBB;


            // The write result is not checked. The loop below simply waits for a reply.
            SIUSBXP.SI_Write(m_hUSBDevice, nComando4, lenghtBytes_Filetime + (uint)5, ref BytesWritten_Filetime, oAux);

            tiempo_ms = 0;

            while (tiempo_ms < 500)
            {
                uint NoOfBytesInRx_filetime = 0;
                uint flagError_filetime = 1;

                SIUSBXP.SI_CheckRXQueue(m_hUSBDevice, ref NoOfBytesInRx_filetime, ref flagError_filetime);
                if (NoOfBytesInRx_filetime > 0)
                {
                    uint NoOfBytesRead_Filetime = 0;
                    SIUSBXP.SI_Read(m_hUSBDevice, FileTime_Bytes, Math.Min(NoOfBytesInRx_filetime, (uint)FileTime_Bytes.Length), ref NoOfBytesRead_Filetime, oAux);
                    if (NoOfBytesRead_Filetime > 2 && NoOfBytesRead_Filetime != 18 && FileTime_Bytes[NoOfBytesRead_Filetime - 1] == 0xAB)
                    {

                        int anio = FileTime_Bytes[NoOfBytesRead_Filetime - 7];
                        int mes = FileTime_Bytes[NoOfBytesRead_Filetime - 6];
                        int dia = FileTime_Bytes[NoOfBytesRead_Filetime - 5];
                        int hora = FileTime_Bytes[NoOfBytesRead_Filetime - 4];
                        int minutos = FileTime_Bytes[NoOfBytesRead_Filetime - 3];
                        int segundos = FileTime_Bytes[NoOfBytesRead_Filetime - 2];

                        // dateFile holds the decoded file date. It keeps its old value if no valid
                        // reply arrives before the loop ends.
                        dateFile = new DateTime(anio + 2000, mes, dia, hora, minutos, segundos);
                        
                        break;
                    }
                }
            }

            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);

        }

        public void mandarFechaNueva(int filenumber, DateTime fechaArchivo, TimeSpan difHoraria)
        {
            
            byte[] FileTime_Bytes = new byte[40];

            // The payload is 8 bytes: command, file number, and six date bytes.
            Byte lenghtBytes_Filetime = 8;
            UInt32 BytesWritten_Filetime = 0;

            byte aux4 = 0;
            byte[] nComando4 = new byte[5 + lenghtBytes_Filetime];// 5 bytes son Start(1B),Length(1B),Length'(1B),Checksum(1B),End(1B)

            nComando4[0] = 0XAA;
            nComando4[1] = lenghtBytes_Filetime;
            nComando4[2] = (byte)(255 - lenghtBytes_Filetime);
            nComando4[3] = ProtocoloGartato.CMD_EDIT_FILE;
            // Only the low byte of filenumber is sent, so 300 is sent as 44.
            nComando4[4] = (byte)filenumber;

            // The time offset is applied before encoding, so the device receives the date already
            // shifted by difHoraria.
            fechaArchivo = fechaArchivo.Add(difHoraria);
            // La fecha va como la devuelve pedirFileTime: año - 2000, mes, día, hora, minutos y segundos.
            nComando4[5] = (byte)(fechaArchivo.Year - 2000);
            nComando4[6] = (byte)fechaArchivo.Month;
            nComando4[7] = (byte)fechaArchivo.Day;
            nComando4[8] = (byte)fechaArchivo.Hour;
            nComando4[9] = (byte)fechaArchivo.Minute;
            nComando4[10] = (byte)fechaArchivo.Second;

            aux4 = 0xFF;
            for (int i = 3; i < (3 + lenghtBytes_Filetime); i++)
            {
                aux4 += nComando4[i];
            }
            // The checksum and end-byte positions are derived from the length, giving indices 11
            // and 12 for this 8-byte payload.
            nComando4[3 + lenghtBytes_Filetime] = (byte)(255 - aux4 + 1);
            nComando4[4 + lenghtBytes_Filetime] = 0xBB;


            SIUSBXP.SI_Write(m_hUSBDevice, nComando4, lenghtBytes_Filetime + (uint)5, ref BytesWritten_Filetime, oAux);

            tiempo_ms = 0;

            while (tiempo_ms < 500)
            {

                uint NoOfBytesInRx_filetime = 0;
                uint flagError_filetime = 1;

                SIUSBXP.SI_CheckRXQueue(m_hUSBDevice, ref NoOfBytesInRx_filetime, ref flagError_filetime);
                if (NoOfBytesInRx_filetime > 0)
                {
                    uint NoOfBytesRead_Filetime = 0;
                    SIUSBXP.SI_Read(m_hUSBDevice, FileTime_Bytes, Math.Min(NoOfBytesInRx_filetime, (uint)FileTime_Bytes.Length), ref NoOfBytesRead_Filetime, oAux);
                    if (NoOfBytesRead_Filetime > 2 && NoOfBytesRead_Filetime != 18 && FileTime_Bytes[NoOfBytesRead_Filetime - 1] == 0xAB)
                    {
                        int anio = FileTime_Bytes[NoOfBytesRead_Filetime - 7];
                        int mes = FileTime_Bytes[NoOfBytesRead_Filetime - 6];
                        int dia = FileTime_Bytes[NoOfBytesRead_Filetime - 5];
                        int hora = FileTime_Bytes[NoOfBytesRead_Filetime - 4];
                        int minutos = FileTime_Bytes[NoOfBytesRead_Filetime - 3];
                        int segundos = FileTime_Bytes[NoOfBytesRead_Filetime - 2];

                        // The reply is decoded the same way as in pedirFileTime, so dateFile
                        // reflects the date the device reports back.
                        dateFile = new DateTime(anio + 2000, mes, dia, hora, minutos, segundos);
                        break;
                    }
                }
            }

            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);

        }


        private void btnTest_Click(object sender, EventArgs e)
        {
        }
    }
}
