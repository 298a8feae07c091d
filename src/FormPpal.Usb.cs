/*
 * Services a USB link to depth units through SIUSBXP calls, one step per call of lecturaUSB, which
 * the section markers tie to a 1 ms timer. Each call advances the counters, then either waits for
 * the reply to the last command or, when no reply is pending, collects streamed bytes and cuts out
 * frames that run from 0xAA to 0xBB. A reply is decoded according to cmdEnviado into the form's
 * configuration and alarm fields, and the next queued command goes out through enviarDatoEnCola
 * only after that. A timeout requeues the command, up to a retry limit. Valid streamed frames pass
 * through actualizarNumerosDTR, which lists new unit numbers, before going to ProcesarPaquete. A
 * second decoder handles replies flagged through flagRespuestaRecibida, and esperarACK offers a
 * blocking ACK poll.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

namespace depthMonitorPC
{
    public partial class FormPpal : Form
    {
        //#################################################--INICIO TIMER 1MS--###########################################

        public void lecturaUSB()
        {
            // contador1ms stops at 600 rather than wrapping, so it measures elapsed calls only up
            // to that cap. The reply timeout below compares it against 100.
            if (contador1ms < 600) { contador1ms++; }
            // Both delays count down by one per call and stop at zero, so they never go negative.
            if (delayComandoFirmware > 0) { delayComandoFirmware--; }
            if (delayComandoFilenumber > 0) { delayComandoFilenumber--; } 
            // Both flags must be set before any USB traffic is touched. When either is clear, only
            // the counters above and the flagRespuestaRecibida decoder further down run.
            if (OpenedUSB == true && arrancarLectura == true)
            {
                // The link has two modes. While a command is outstanding, every incoming byte is
                // treated as its reply; otherwise incoming bytes are treated as streamed frames.
                // One call never mixes the two.
                if (esperandoRespuesta)
                {
                    // A fresh, zero-filled buffer is made on each call, so bytes past the end of
                    // the reply read as 0. esperarRespuesta reads at most 200 bytes into it.
                    byte[] buffer = new byte[200];

                    // The wait lasts while contador1ms is below 100. This method only ever raises
                    // that counter, so once it reaches 100 the else branch treats the command as
                    // lost.
                    if (contador1ms < 100) //Timeout de 100mseg
                    {
                        // esperarRespuesta returns 0 unless the bytes it read end with the 0xAB
                        // ACK byte, so a reply that is not yet complete keeps the command waiting
                        // until the timeout.
                        uint bytes = esperarRespuesta(buffer);
                        // Only replies of 1 to 24 bytes are decoded. A result of 0, or of 25 bytes
                        // or more, is ignored and esperandoRespuesta stays set, so a later call
                        // either sees a reply or times out.
                        if ((bytes > 0) && (bytes < 25))
                        {
                            // Cleared before decoding, so whichever branch runs, the link is free
                            // for the next queued command. A reply resets the timeout retry count.
                            esperandoRespuesta = false;
                            retryCount = 0;
                            Console.WriteLine("Recibi Una Respuesta de n bytes:" + bytes.ToString());

                            // cmdEnviado picks the reply layout. Configuration getters read
                            // backwards from the end, where buffer[bytes - 1] is the ACK.
                            // Measurement getters read forwards from buffer[0]. Getters that read
                            // from the end assume there are enough bytes before the ACK.
                            switch (cmdEnviado)
                            {
                                case ProtocoloGartato.CMD_GET_FILENUMBER:
                                    // The ACK test only writes a log line; the file number is
                                    // stored whether or not the last byte is 0xAB. Example: reply
                                    // 07 AB (bytes = 2) gives filenumber 7.
                                    if (buffer[bytes - 1] == 0xAB) { Console.WriteLine("Llego el ACK del fileNumber."); }
                                    filenumber = buffer[bytes - 2];
                                    flagPedirFilenumber = false;
                                    Console.WriteLine("Filenumber:" + filenumber.ToString());
                                    break;
                                case ProtocoloGartato.CMD_START_LOGGING:
                                    // Only the log line depends on the ACK; no field changes for
                                    // this command.
                                    if (buffer[0] == 0xAB)
                                    {
                                        Console.WriteLine("Llego el ACK del logging, deberia haber reseteado el contador.");
                                    }
                                    break;
                                case ProtocoloGartato.CMD_SET_NAME: //Envia Nombre
                                    // MessageBox.Show is modal and blocks this method until the
                                    // user closes it. The ACK notices further down run on Task.Run
                                    // instead, so decoding returns at once.
                                    MessageBox.Show("Name changed successfully.", "OK");
                                    break;
                                case ProtocoloGartato.CMD_SET_DTR_NUMBER: //Envia ID
                                    MessageBox.Show("Serial number changed successfully.", "OK");
                                    // The new number is added only if it is not already listed.
                                    // The entries with the old DTRnumber are removed next, and
                                    // DTRnumber is updated last because RemoveAll still needs the
                                    // previous value.
                                    if (ListaDepthDevices.FindIndex(device => device.Id == newDTRnumber) < 0)
                                        ListaDepthDevices.Add(new DepthDevice(newDTRnumber, false));
                                    ListaDepthDevices.RemoveAll(device => device.Id == DTRnumber);
                                    actualizarListaDTR();
                                   
                                    // The position is looked up only after the list has been
                                    // changed and actualizarListaDTR has run.
                                    int pos = getIndexFromDTRList(newDTRnumber);
                                    // Setting SelectedIndex from code does not raise
                                    // SelectionChangeCommitted, so this selection does not call
                                    // connectDepthDevice through that handler.
                                    cbDTRList.SelectedIndex = pos;
                                    DTRnumber = newDTRnumber;

                                    break;
                                case ProtocoloGartato.CMD_SET_RTC_TIME:
                                    // When the reply does not start with 0xAB, no message is shown
                                    // and the reply is simply consumed. Task.Run puts the modal
                                    // box on a thread-pool thread, so this call does not wait for
                                    // the user.
                                    if (buffer[0] == 0xAB)
                                    {
                                        Task.Run(() =>
                                        {
                                            MessageBox.Show("Command sent successfully.", "OK");
                                        });
                                    }
                                    break;
                                case ProtocoloGartato.CMD_SET_TIME:
                                    if (buffer[0] == 0xAB)
                                    {
                                        // flagGISTPresent chooses between a plain notice and a
                                        // Yes/No prompt. Both run on the thread pool, so the
                                        // user's answer arrives after this method has returned.
                                        if (!flagGISTPresent)
                                        {
                                            Task.Run(() =>
                                            {
                                                MessageBox.Show("DTR Synchronized.");
                                            });
                                        }
                                        else
                                        {
                                            Task.Run(() =>
                                            {
                                            if (MessageBox.Show("DTR Synchronized, Do you want to sync GIST-M?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                            {
                                                // This only sets a flag, from a thread-pool thread;
                                                // acting on it is left to whatever later reads
                                                // flag_SincronizarGIST.
                                                flag_SincronizarGIST = true;
                                            }
                                            else
                                            {
                                                MessageBox.Show("GIST synchronization canceled.");
                                            }
                                        });
                                        }
                                    }
                                    break;
                                case ProtocoloGartato.CMD_SEND_BLUETOOTH_CONFIG:
                                    // Same ACK check and non-blocking notice as CMD_SET_RTC_TIME.
                                    if (buffer[0] == 0xAB)
                                    {
                                        Task.Run(() =>
                                        {
                                            MessageBox.Show("Command sent successfully.", "OK");
                                        });
                                    }
                                    break;
                                case ProtocoloGartato.CMD_GET_FIRMWARE: //Version de firmw
                                    // The version sits in the two bytes before the ACK, as a whole
                                    // part followed by hundredths. Example: reply ending 02 0F AB
                                    // gives 2 + 15/100 = 2.15.
                                    int fa = 0, fb = 0;
                                    fa = buffer[bytes - 3];
                                    fb = buffer[bytes - 2];
                                    firmware = fa + ((float)fb / 100);
                                    Console.WriteLine("firmware:" + firmware.ToString());
                                    break;
                                case ProtocoloGartato.CMD_GET_MULTIPLIER:
                                    // multiplier is the single byte just before the ACK, so its
                                    // range is 0 to 255.
                                    multiplier = buffer[bytes - 2];
                                    Console.WriteLine("Multiplier:" + multiplier.ToString());
                                    break;
                                case ProtocoloGartato.CMD_GET_DIVIDER:
                                    // The two bytes before the ACK are placed low byte first; with
                                    // BitConverter on a little-endian host, aux[0] is the low
                                    // byte. Example: a reply ending 10 27 AB gives 0x2710 = 10000.
                                    // Values above 0x7FFF come out negative because ToInt16 is
                                    // signed.
                                    byte[] aux = new byte[2];
                                    aux[1] = buffer[bytes - 2];
                                    aux[0] = buffer[bytes - 3];
                                    divider = System.BitConverter.ToInt16(aux, 0);
                                    Console.WriteLine("LLego Divider:" + divider.ToString());
                                    break;
                                case ProtocoloGartato.CMD_GET_GAIN_TENSION:
                                    //espero  recibe DE02B3C3
                                    byte[] auxb = new byte[4];
                                    // The four bytes before the ACK go to bytesAN575ToFloat in
                                    // arrival order; no byte reversal happens here.
                                    auxb[0] = (buffer[bytes - 5]);
                                    auxb[1] = (buffer[bytes - 4]);
                                    auxb[2] = (buffer[bytes - 3]);
                                    auxb[3] = (buffer[bytes - 2]);
                                    gainTension = bytesAN575ToFloat(auxb);
                                    Console.WriteLine("Llego Gain Tension:" + gainTension.ToString());
                                    break;
                                case ProtocoloGartato.CMD_GET_OFFSET:
                                    // Same layout as CMD_GET_DIVIDER: low byte at bytes - 3, high
                                    // byte at bytes - 2, read as a signed 16-bit value.
                                    byte[] aux2 = new byte[2];
                                    aux2[1] = buffer[bytes - 2];
                                    aux2[0] = buffer[bytes - 3];
                                    offset = System.BitConverter.ToInt16(aux2, 0);
                                    Console.WriteLine("Llego Offset:" + offset.ToString());
                                    break;
                                case ProtocoloGartato.CMD_GET_NAME:
                                    string s2 = "";
                                    // Always builds exactly 20 characters from buffer[0] to
                                    // buffer[19], each byte becoming the char with the same code.
                                    // The buffer starts zeroed, so a short reply pads the name
                                    // with '\0' characters. If the ACK falls within the first 20
                                    // bytes, it becomes part of the name.
                                    for (int i = 0; i < 20; i++)
                                        s2 += ((char)buffer[i]).ToString();
                                    DTRname = s2;
                                    // selectedDevice must be non-null here, because the name is
                                    // written to it as well as to DTRname.
                                    selectedDevice.Name = s2;
                                    Console.WriteLine("Recibi el nombre");
                                    break;
                                case ProtocoloGartato.CMD_GET_RTC_TIME:
                                    // The six RTC bytes are only written to the console, one per
                                    // line; no field of the form receives them.
                                    byte[] fecha = new byte[6];
                                    for (int i = 0; i < 6; i++)
                                    {
                                        fecha[i] = buffer[i];
                                        Console.WriteLine(fecha[i]);
                                    }
                                    Console.WriteLine("Recibi la fecha del RTC.");
                                    break;
                                case ProtocoloGartato.CMD_GET_TDA:
                                    // The layout depends on the device type. A DTR sends a 2-byte
                                    // value and a DWMT a 4-byte encoder count. Any other device
                                    // value leaves TDA as it was, although the log line after this
                                    // switch still prints it.
                                    switch (device)
                                    {
                                        case DEVICE_TYPE_DTR: //SE Depth
                                            // Read from buffer[0], with the first byte as the low
                                            // byte. Example: 2C 01 gives 0x012C = 300.
                                            // RespuestaDTR is set only on this DTR path, not on
                                            // the DWMT path.
                                            byte[] TDAb = new byte[2];
                                            for (int i = 0; i < 2; i++)
                                            {
                                                TDAb[i] = (buffer[i]);
                                                Console.WriteLine(TDAb[i]);
                                            }
                                            // ToInt16 is signed, so 0xFFFF reads as -1.
                                            TDA = System.BitConverter.ToInt16(TDAb, 0);
                                            RespuestaDTR = true;
                                            break;
                                        case DEVICE_TYPE_DWMT: //DP
                                            // The four bytes are used in arrival order, first byte
                                            // lowest, with no Array.Reverse. The DWMT path of
                                            // CMD_GET_BDA does reverse them.
                                            byte[] TDA_Buff = new byte[4];
                                            for (int i = 0; i < 4; i++)
                                            {
                                                TDA_Buff[i] = (buffer[i]);
                                                Console.WriteLine(TDA_Buff[i]);
                                            }
                                            TDA = System.BitConverter.ToInt32(TDA_Buff, 0);
                                            // The count is multiplied by wheelFactor and then
                                            // divided by encoderFactor, and the (int) cast drops
                                            // any fraction toward zero.
                                            TDA = (int)(TDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM
                                            break;
                                    }
                                    Console.WriteLine("Recibi el TDA:" + TDA.ToString());
                                    break;
                                case ProtocoloGartato.CMD_GET_BDA:
                                    switch (device)
                                    {
                                        case DEVICE_TYPE_DTR: //SE Depth
                                            // Same 2-byte little-endian read as the DTR branch of
                                            // CMD_GET_TDA.
                                            byte[] BDAb = new byte[2];
                                            for (int i = 0; i < 2; i++)
                                            {
                                                BDAb[i] = (buffer[i]);
                                                Console.WriteLine(BDAb[i]);
                                            }
                                            BDA = System.BitConverter.ToInt16(BDAb, 0);
                                            RespuestaDTR = true;
                                            break;
                                        case DEVICE_TYPE_DWMT: //DP
                                            byte[] BDA_Buff = new byte[4];
                                            for (int i = 0; i < 4; i++)
                                            {
                                                BDA_Buff[i] = (buffer[i]);
                                                Console.WriteLine(BDA_Buff[i]);
                                            }
                                            // Reversing makes the first received byte the most
                                            // significant. Example: 00 00 01 00 yields 256 here,
                                            // whereas the same bytes under CMD_GET_TDA would yield
                                            // 65536.
                                            Array.Reverse(BDA_Buff);
                                            BDA = System.BitConverter.ToInt32(BDA_Buff, 0);
                                            // Scaled the same way as the DWMT branch of
                                            // CMD_GET_TDA.
                                            BDA = (int)(BDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM
                                            break;
                                    }
                                    Console.WriteLine("Recibi el BDA:" + BDA.ToString());
                                    break;
                                case ProtocoloGartato.CMD_GET_HTA:
                                    {
                                        // The eight threshold commands from here through
                                        // CMD_GET_HDW share one layout: buffer[0] is the low byte,
                                        // buffer[1] the high byte, read as signed 16-bit. Each
                                        // sets RespuestaDTR, and unlike TDA and BDA they are read
                                        // the same way for every device type.
                                        byte[] HTAb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            HTAb[i] = (buffer[i]);
                                            Console.WriteLine(HTAb[i]);
                                        }
                                        HTA = System.BitConverter.ToInt16(HTAb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el HTA:" + HTA.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_LTA:
                                    {
                                        // Same two-byte layout as CMD_GET_HTA.
                                        byte[] LTAb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            LTAb[i] = (buffer[i]);
                                            Console.WriteLine(LTAb[i]);
                                        }
                                        LTA = System.BitConverter.ToInt16(LTAb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el LTA:" + LTA.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_HDA:
                                    {
                                        // Same two-byte layout as CMD_GET_HTA.
                                        byte[] HDAb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            HDAb[i] = (buffer[i]);
                                            Console.WriteLine(HDAb[i]);
                                        }
                                        HDA = System.BitConverter.ToInt16(HDAb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el HDA:" + HDA.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_TDW:
                                    {
                                        // Same two-byte layout as CMD_GET_HTA; it is stored in
                                        // TDW, separate from the TDA value above.
                                        byte[] TDWb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            TDWb[i] = (buffer[i]);
                                            Console.WriteLine(TDWb[i]);
                                        }
                                        TDW = System.BitConverter.ToInt16(TDWb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el TDW:" + TDW.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_BDW:
                                    {
                                        // Same two-byte layout as CMD_GET_HTA, stored in BDW.
                                        byte[] BDWb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            BDWb[i] = (buffer[i]);
                                            Console.WriteLine(BDWb[i]);
                                        }
                                        BDW = System.BitConverter.ToInt16(BDWb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el BDW:" + BDW.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_HTW:
                                    {
                                        // Same two-byte layout as CMD_GET_HTA, stored in HTW.
                                        byte[] HTWb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            HTWb[i] = (buffer[i]);
                                            Console.WriteLine(HTWb[i]);
                                        }
                                        HTW = System.BitConverter.ToInt16(HTWb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el HTW:" + HTW.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_LTW:
                                    {
                                        // Same two-byte layout as CMD_GET_HTA, stored in LTW.
                                        byte[] LTWb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            LTWb[i] = (buffer[i]);
                                            Console.WriteLine(LTWb[i]);
                                        }
                                        LTW = System.BitConverter.ToInt16(LTWb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el LTW:" + LTW.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_HDW:
                                    {
                                        // Same two-byte layout as CMD_GET_HTA, stored in HDW.
                                        byte[] HDWb = new byte[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            HDWb[i] = (buffer[i]);
                                            Console.WriteLine(HDWb[i]);
                                        }
                                        HDW = System.BitConverter.ToInt16(HDWb, 0);
                                        RespuestaDTR = true;
                                        Console.WriteLine("Recibi el HDW:" + HDW.ToString());
                                        break;
                                    }
                                case ProtocoloGartato.CMD_GET_ALARM_VALUES:
                                    {
                                        // The reply carries both alarm depths: bytes 0 to 3 for
                                        // TDA and bytes 4 to 7 for BDA, each first byte lowest,
                                        // and BDA is not reversed here. Both values are scaled as
                                        // on the DWMT path, and RespuestaDTR is not set. Example:
                                        // 00 01 00 00 in bytes 4 to 7 gives a raw BDA of 256
                                        // before scaling.
                                        byte[] TDAb = new byte[4];
                                        byte[] BDAb = new byte[4];
                                        for (int i = 0; i < 4; i++)
                                        {
                                            TDAb[i] = (buffer[i]);
                                            Console.WriteLine(TDAb[i]);
                                        }
                                        for (int i = 0; i < 4; i++)
                                        {
                                            BDAb[i] = (buffer[i + 4]);
                                            Console.WriteLine(BDAb[i]);
                                        }
                                        TDA = System.BitConverter.ToInt32(TDAb, 0);
                                        BDA = System.BitConverter.ToInt32(BDAb, 0);
                                        TDA = (int)(TDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM
                                        BDA = (int)(BDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM

                                        Console.WriteLine("Recibi el TDA:" + TDA.ToString());
                                        Console.WriteLine("Recibi el BDA:" + BDA.ToString());
                                        break;
                                    }


                            }
                            // This is the only send in this method, and it happens only after a
                            // decoded reply. The timeout branch below requeues but does not send.
                            if (commandQueue.Count > 0) //Si todavia quedan comandos por mandar, empiezo a envar el prox comando.
                            {
                                Console.WriteLine("Mando el comando siguiente.");
                                enviarDatoEnCola();
                            }
                        }
                    }
                    else //SI EXPIRO EL TIEMPO, LO VUELVO A PONER EN LA COLA. 
                    {
                        Console.WriteLine("Salio por timeout, intento reenviar el comando. Lo pongo devuelta en cola.");
                        // retryCount grows on every timeout and is cleared by a reply. After three
                        // timeouts the command is dropped rather than requeued.
                        retryCount++;
                        // retryCount is cleared only by a decoded reply, here or in the
                        // flagRespuestaRecibida block. So once it reaches 3, every later timeout
                        // also drops its command until some reply arrives.
                        if (retryCount >= 3)
                        {
                            Console.WriteLine("no se que era pero no intento mas mandarlo.");
                        }
                        else if (bytesDatoEnviado > 0)
                        {
                            // The first bytesDatoEnviado bytes of datoEnviado are copied, so later
                            // changes to datoEnviado cannot alter the requeued payload.
                            byte[] newBuffer = new byte[bytesDatoEnviado];
                            Array.Copy(datoEnviado, 0, newBuffer, 0, bytesDatoEnviado);
                            AddCommandToQueue(cmdEnviado, newBuffer);
                        }
                        else
                        {
                            // A command sent with no payload is requeued with the command code
                            // alone.
                            AddCommandToQueue(cmdEnviado);
                        }
                        // Clearing the wait flag and flushing the device buffers lets the next
                        // call start in streaming mode without bytes left over from the lost
                        // reply.
                        esperandoRespuesta = false;
                        SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                    }
                }
                else
                {
                    // Streaming mode moves bytes from the device into bufferDatos on each call and
                    // parses them only once a whole frame could be present.
                    uint bytes = bytesInRxBuf();
                    // tiempo_ms rises only in this branch; esperarACK resets it to 0.
                    tiempo_ms++;
                    uint bytes_leidos;
                    if (bytes > 0)
                    {
                        // ReadCOM fills dato, and only the count it returns is copied into
                        // bufferDatos. The device buffers are flushed after the copy, whether or
                        // not an enqueue failed.
                        bytes_leidos = ReadCOM(bytes);
                        for (uint j = 0; j < bytes_leidos; j++)
                        {
                            try
                            {
                                bufferDatos.Enqueue(dato[j]);
                            }
                            catch
                            {
                                SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                            }
                        }
                        SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                    }
                    // Parsing waits for at least 15 entries; with fewer, bytes just build up
                    // across calls. Each parse starts over at the first entry, with packetXBEE
                    // emptied and the state at 0, so a frame that is not yet complete is scanned
                    // again on the next call.
                    if (bufferDatos.Count >= 15) //Longitud del paquete DTR 
                    {
                        // bufferDatos is copied, so clearing it inside the loop does not stop the
                        // loop from walking the rest of the copy.
                        uint[] buffer = bufferDatos.ToArray();
                        uint longitud = 0;
                        bytes_leidos = 0;
                        packetXBEE.Clear();
                        packetXBEEStatus = 0;
                        while (bytes_leidos < buffer.Length)
                        {
                            uint char_Auxiliar = buffer[bytes_leidos++];
                            // State 0 skips bytes until the 0xAA start. State 1 takes the length
                            // byte. State 2 takes the byte after it, which actualizarNumerosDTR
                            // checks as the length's complement. State 3 collects bytes until 0xBB
                            // or the size limit.
                            switch (packetXBEEStatus)
                            {
                                case 0: //Busco el inicio del paquete
                                    if (char_Auxiliar == 0xAA)
                                    {
                                        packetXBEE.Enqueue(char_Auxiliar);
                                        packetXBEEStatus = 1;
                                    }
                                    break;
                                case 1: //byte de longitud
                                    longitud = char_Auxiliar;
                                    packetXBEE.Enqueue(char_Auxiliar);
                                    packetXBEEStatus = 2;
                                    break;
                                case 2:
                                    packetXBEE.Enqueue(char_Auxiliar);
                                    packetXBEEStatus = 3;
                                    break;
                                case 3: //Llegada de dato
                                    packetXBEE.Enqueue(char_Auxiliar);
                                    // A frame is length + 5 bytes in all: start, length,
                                    // complement, length + 1 further bytes and the 0xBB end.
                                    // Example: length 0x0B allows up to 16 bytes, with the end at
                                    // index 15.
                                    if (packetXBEE.Count <= longitud + 5)
                                    {
                                        // A 0xBB anywhere within the limit ends the frame, even
                                        // before the full length. actualizarNumerosDTR checks the
                                        // exact size again, but ProcesarPaquete receives the
                                        // packet either way.
                                        if (char_Auxiliar == 0xBB) //Llegó el fin del frame
                                        {
                                            actualizarNumerosDTR();
                                            ProcesarPaquete(packetXBEE, false);
                                            bufferDatos.Clear();
                                        }
                                    }
                                    else
                                    {
                                        // Past the limit without a 0xBB, the state returns to 0
                                        // and the bytes accumulated in bufferDatos are discarded.
                                        packetXBEEStatus = 0;
                                        bufferDatos.Clear();

                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            // Second decoding path, which runs on every call whatever the USB flags. It handles a
            // reply already placed in datoRespuesta, with lengthRespuesta bytes. It uses the same
            // cmdEnviado as the path above, but it does not touch esperandoRespuesta or send the
            // next command.
            if (flagRespuestaRecibida == true) //ACA PURGO LA RESPUESTA DE LOS USB_CDM_GET, ME GUARDO LOS DATOS.
            {
                // The flag is cleared first, so each flagged reply is decoded once.
                flagRespuestaRecibida = false;
                retryCount = 0;
                switch (cmdEnviado)
                {
                    case ProtocoloGartato.CMD_GET_FILENUMBER:
                        // Offsets count back from lengthRespuesta just as the path above counts
                        // back from bytes, with the ACK as the last byte.
                        if (datoRespuesta[lengthRespuesta - 1] == 0xAB) { Console.WriteLine("Llego el ACK del fileNumber."); }
                        filenumber = datoRespuesta[lengthRespuesta - 2];
                        flagPedirFilenumber = false;
                        Console.WriteLine("Filenumber:" + filenumber.ToString());
                        break;
                    case ProtocoloGartato.CMD_START_LOGGING:
                        if (datoRespuesta[0] == 0xAB)
                        {
                            Console.WriteLine("Llego el ACK del logging, deberia haber reseteado el contador.");
                        }
                        break;
                    case ProtocoloGartato.CMD_SET_NAME: //Envia Nombre
                        MessageBox.Show("Name changed successfully.", "OK");
                        break;
                    case ProtocoloGartato.CMD_SET_DTR_NUMBER: //Envia ID
                        MessageBox.Show("Serial number changed successfully.", "OK");
                        // Two differences from the path above: the new DepthDevice is created with
                        // true, and the position is taken straight from ListaDepthDevices and used
                        // as the combo box index.
                        if (ListaDepthDevices.FindIndex(device => device.Id == newDTRnumber) < 0)
                            ListaDepthDevices.Add(new DepthDevice(newDTRnumber,true));
                        ListaDepthDevices.RemoveAll(device => device.Id == DTRnumber);
                        actualizarListaDTR();

                        int pos = ListaDepthDevices.FindIndex(device => device.Id == newDTRnumber); ;
                        cbDTRList.SelectedIndex = pos;
                        DTRnumber = newDTRnumber;

                        break;
                    // Only this path handles the simulation commands. simulandoDepth changes only
                    // when the reply starts with 0xAB; otherwise it keeps its earlier value.
                    case ProtocoloGartato.CMD_START_SIMULACION:
                        if (datoRespuesta[0] == 0xAB)
                        {
                            simulandoDepth = true;
                        }
                        break;
                    case ProtocoloGartato.CMD_STOP_SIMULACION:
                        if (datoRespuesta[0] == 0xAB)
                        {
                            simulandoDepth = false;
                        }
                        break;

                    // Here the ACK notices use a blocking MessageBox.Show on the calling thread,
                    // and CMD_SET_TIME shows no GIST prompt.
                    case ProtocoloGartato.CMD_SET_TIME:
                        if (datoRespuesta[0] == 0xAB)
                        {
                            MessageBox.Show("Command sent successfully.", "OK");
                        }
                        break;
                    case ProtocoloGartato.CMD_SET_RTC_TIME:
                        if (datoRespuesta[0] == 0xAB)
                        {
                            MessageBox.Show("Command sent successfully.", "OK");
                        }
                        break;
                    case ProtocoloGartato.CMD_SEND_BLUETOOTH_CONFIG:
                        if (datoRespuesta[0] == 0xAB)
                        {
                            MessageBox.Show("Command sent successfully.", "OK");
                        }
                        break;
                    case ProtocoloGartato.CMD_GET_FIRMWARE: //Version de firmw
                        int fa = 0, fb = 0;
                        fa = datoRespuesta[lengthRespuesta - 3];
                        fb = datoRespuesta[lengthRespuesta - 2];
                        firmware = fa + ((float)fb / 100);
                        Console.WriteLine("firmware:" + firmware.ToString());
                        break;
                    case ProtocoloGartato.CMD_GET_MULTIPLIER:
                        multiplier = datoRespuesta[lengthRespuesta - 2];
                        Console.WriteLine("Multiplier:" + multiplier.ToString());
                        break;
                    case ProtocoloGartato.CMD_GET_DIVIDER:
                        byte[] aux = new byte[2];
                        aux[1] = (datoRespuesta[lengthRespuesta - 2]);
                        aux[0] = (datoRespuesta[lengthRespuesta - 3]);
                        divider = System.BitConverter.ToInt16(aux, 0);
                        Console.WriteLine("LLego Divider:" + divider.ToString());
                        break;
                    case ProtocoloGartato.CMD_GET_GAIN_TENSION:            //espero  recibe DE02B3C3
                        byte[] auxb = new byte[4];
                        
                        auxb[0] = (datoRespuesta[lengthRespuesta - 5]);
                        auxb[1] = (datoRespuesta[lengthRespuesta - 4]);
                        auxb[2] = (datoRespuesta[lengthRespuesta - 3]);
                        auxb[3] = (datoRespuesta[lengthRespuesta - 2]);
                        gainTension = bytesAN575ToFloat(auxb);
                        Console.WriteLine("Llego Gain Tension:" + gainTension.ToString());
                        break;
                    case ProtocoloGartato.CMD_GET_OFFSET:
                        byte[] aux2 = new byte[2];
                        aux2[1] = (datoRespuesta[lengthRespuesta - 2]);
                        aux2[0] = (datoRespuesta[lengthRespuesta - 3]);
                        offset = System.BitConverter.ToInt16(aux2, 0);
                        Console.WriteLine("Llego Offset:" + offset.ToString());
                        break;
                    case ProtocoloGartato.CMD_GET_NAME:
                        string s2 = "";
                        // Same fixed 20-character build as above, taken from datoRespuesta[0] to
                        // datoRespuesta[19].
                        for (int i = 0; i < 20; i++)
                        {
                            s2 += ((char)datoRespuesta[i]).ToString();
                        }
                        DTRname = s2;
                        selectedDevice.Name = s2;
                        Console.WriteLine("Recibi el nombre");
                        break;
                    case ProtocoloGartato.CMD_GET_RTC_TIME:
                        byte[] fecha = new byte[6];
                        for (int i = 0; i < 6; i++)
                        {
                            fecha[i] = datoRespuesta[i];
                            Console.WriteLine(fecha[i]);
                        }

                        Console.WriteLine("Recibi la fecha del RTC.");
                        break;
                    // TDA and BDA decoding match the path above, including the byte reversal used
                    // only for the DWMT value of BDA.
                    case ProtocoloGartato.CMD_GET_TDA:
                        switch (device)
                        {
                            case DEVICE_TYPE_DTR: //SE Depth
                                byte[] TDAb = new byte[2];
                                for (int i = 0; i < 2; i++)
                                {
                                    TDAb[i] = (datoRespuesta[i]);
                                    Console.WriteLine(TDAb[i]);
                                }
                                TDA = System.BitConverter.ToInt16(TDAb, 0);
                                RespuestaDTR = true;

                                break;
                            case DEVICE_TYPE_DWMT: //DP
                                byte[] TDA_Buff = new byte[4];
                                for (int i = 0; i < 4; i++)
                                {
                                    TDA_Buff[i] = (datoRespuesta[i]);
                                    Console.WriteLine(TDA_Buff[i]);
                                }
                                TDA = System.BitConverter.ToInt32(TDA_Buff, 0);
                                TDA = (int)(TDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM
                                break;
                        }
                        Console.WriteLine("Recibi el TDA:" + TDA.ToString());
                        break;
                    case ProtocoloGartato.CMD_GET_BDA:
                        switch (device)
                        {
                            case DEVICE_TYPE_DTR: //SE Depth
                                byte[] BDAb = new byte[2];
                                for (int i = 0; i < 2; i++)
                                {
                                    BDAb[i] = (datoRespuesta[i]);
                                    Console.WriteLine(BDAb[i]);
                                }
                                BDA = System.BitConverter.ToInt16(BDAb, 0);
                                RespuestaDTR = true;

                                break;
                            case DEVICE_TYPE_DWMT: //DP
                                byte[] BDA_Buff = new byte[4];
                                for (int i = 0; i < 4; i++)
                                {
                                    BDA_Buff[i] = (datoRespuesta[i]);
                                    Console.WriteLine(BDA_Buff[i]);
                                }
                                Array.Reverse(BDA_Buff);
                                BDA = System.BitConverter.ToInt32(BDA_Buff, 0);
                                BDA = (int)(BDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM
                                break;
                        }
                        Console.WriteLine("Recibi el BDA:" + BDA.ToString());
                        break;

                    case ProtocoloGartato.CMD_GET_HTA:
                        {
                            byte[] HTAb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                HTAb[i] = (datoRespuesta[i]);
                                Console.WriteLine(HTAb[i]);
                            }
                            HTA = System.BitConverter.ToInt16(HTAb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el HTA:" + HTA.ToString());
                            break;
                        }
                    case ProtocoloGartato.CMD_GET_LTA:
                        {
                            byte[] LTAb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                LTAb[i] = (datoRespuesta[i]);
                                Console.WriteLine(LTAb[i]);
                            }
                            LTA = System.BitConverter.ToInt16(LTAb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el LTA:" + LTA.ToString());
                            break;
                        }
                    case ProtocoloGartato.CMD_GET_HDA:
                        {
                            byte[] HDAb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                HDAb[i] = (datoRespuesta[i]);
                                Console.WriteLine(HDAb[i]);
                            }
                            HDA = System.BitConverter.ToInt16(HDAb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el HDA:" + HDA.ToString());
                            break;
                        }

                    case ProtocoloGartato.CMD_GET_TDW:
                        {
                            byte[] TDWb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                TDWb[i] = (datoRespuesta[i]);
                                Console.WriteLine(TDWb[i]);
                            }
                            TDW = System.BitConverter.ToInt16(TDWb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el TDW:" + TDW.ToString());
                            break;
                        }
                    case ProtocoloGartato.CMD_GET_BDW:
                        {
                            byte[] BDWb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                BDWb[i] = (datoRespuesta[i]);
                                Console.WriteLine(BDWb[i]);
                            }
                            BDW = System.BitConverter.ToInt16(BDWb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el BDW:" + BDW.ToString());
                            break;
                        }
                    case ProtocoloGartato.CMD_GET_HTW:
                        {
                            byte[] HTWb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                HTWb[i] = (datoRespuesta[i]);
                                Console.WriteLine(HTWb[i]);
                            }
                            HTW = System.BitConverter.ToInt16(HTWb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el HTW:" + HTW.ToString());
                            break;
                        }
                    case ProtocoloGartato.CMD_GET_LTW:
                        {
                            byte[] LTWb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                LTWb[i] = (datoRespuesta[i]);
                                Console.WriteLine(LTWb[i]);
                            }
                            LTW = System.BitConverter.ToInt16(LTWb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el LTW:" + LTW.ToString());
                            break;
                        }
                    case ProtocoloGartato.CMD_GET_HDW:
                        {
                            byte[] HDWb = new byte[2];
                            for (int i = 0; i < 2; i++)
                            {
                                HDWb[i] = (datoRespuesta[i]);
                                Console.WriteLine(HDWb[i]);
                            }
                            HDW = System.BitConverter.ToInt16(HDWb, 0);
                            RespuestaDTR = true;
                            Console.WriteLine("Recibi el HDW:" + HDW.ToString());
                            break;
                        }
                    // Bytes 0 to 3 become TDA and bytes 4 to 7 become BDA, as in the path above;
                    // both are scaled and RespuestaDTR is not set.
                    case ProtocoloGartato.CMD_GET_ALARM_VALUES:
                        {
                            byte[] TDAb = new byte[4];
                            byte[] BDAb = new byte[4];
                            for (int i = 0; i < 4; i++)
                            {
                                TDAb[i] = (datoRespuesta[i]);
                                Console.WriteLine(TDAb[i]);
                            }
                            for (int i = 0; i < 4; i++)
                            {
                                BDAb[i] = (datoRespuesta[i + 4]);
                                Console.WriteLine(BDAb[i]);
                            }
                            TDA = System.BitConverter.ToInt32(TDAb, 0);
                            BDA = System.BitConverter.ToInt32(BDAb, 0);
                            TDA = (int)(TDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM
                            BDA = (int)(BDA * wheelFactor / encoderFactor); //CUENTA PASADA A CM
                            Console.WriteLine("Recibi el TDA:" + TDA.ToString());
                            Console.WriteLine("Recibi el BDA:" + BDA.ToString());
                            break;
                        }
                    // Commands without a case are dropped once the flag has been cleared.
                    default:
                        break;

                }
            }
        }
        //#################################################--FIN TIMER 1MS--###########################################


        //#################################################--INICIO USB TOOLS--###########################################;
        private void actualizarNumerosDTR()
        {
            // numDTR stays 0 for unrecognised frame types, and no unit is listed for them.
            int numDTR = 0;
            // Runs on the packet the parser has just closed, before ProcesarPaquete, while
            // packetXBEE still holds the frame.
            uint[] b = packetXBEE.ToArray();
            // Checks, in order: start byte 0xAA, length plus complement equal to 0xFF, total size
            // exactly length + 5, and 0xBB at index length + 4. The size test comes first, so
            // b[b[1] + 4] is always in range when it is read. Example: length 0x0B needs
            // complement 0xF4 and 16 bytes.
            if (b[0] == 0xAA && (b[1] + b[2] == 0xFF)
                && b.Length == (b[1] + 5)
                && (b[b[1] + 4] == 0xBB))
            {
                // b[3] is the frame type and fixes where the unit number sits. Each case reads a
                // fixed index, so the frame must be long enough for it; reading b[15] needs a
                // length byte of at least 11.
                switch (b[3])
                {
                    case 0x30:
                    case 0x31:
                        numDTR = (int)b[15];
                        break;
                    case 0x40:
                    case 0x41:
                        numDTR = (int)b[20];
                        break;
                    case 0x42:
                        // Two bytes, low byte first: b[23] = 0x2C and b[24] = 0x01 give 300.
                        numDTR = (int)b[24] * 256 + (int)b[23];
                        break;
                    case 0x81:
                        // Two bytes, high byte first, the opposite order from type 0x42: b[27] =
                        // 0x01 and b[28] = 0x2C give 300.
                        numDTR = (int)b[27] * 256 + (int)b[28];
                        break;
                    default:
                        break;
                }
                // Runs for any frame that passes the checks, including types with no unit number,
                // and only once each time pasaron5seg is set. resetXBEEDevices is called before
                // this frame's unit is added.
                if (pasaron5seg)
                {
                    pasaron5seg = false;
                    resetXBEEDevices();
                }

                // A number of 0 means no unit was found, and it is never added. Numbers already
                // listed are skipped, so this path adds each Id at most once.
                if (numDTR != 0 && ListaDepthDevices.FindIndex(device => device.Id == numDTR) < 0)
                    ListaDepthDevices.Add(new DepthDevice(numDTR,false));
            }
        }
        /// <summary>
        /// A single read that does not wait. It returns the number of bytes read when they end in
        /// the 0xAB ACK and 0 otherwise, so bytes read without a trailing ACK are not passed to the
        /// caller.
        /// </summary>
        public uint esperarRespuesta(byte[] buffer)
        {
            uint txBuffer = 0, rxBuffer = 0, recibidos = 0;
            // The first count from SI_CheckRXQueue, stored in txBuffer, serves as the number of
            // bytes waiting in the device.
            SIUSBXP.SI_CheckRXQueue(m_hUSBDevice, ref txBuffer, ref rxBuffer);
            if (txBuffer > 0)
            {
                // Reads at most buffer.Length bytes; recibidos receives the count actually read.
                SIUSBXP.SI_Read(m_hUSBDevice, buffer, Math.Min(txBuffer, (uint)buffer.Length), ref recibidos, oAux);
                if (recibidos >= 2)
                {
                    // buffer is 200 bytes; the read stops there, and a queue holding more is
                    // answered by flushing the device buffers.
                    if ((buffer.Length) < txBuffer)
                    {
                        SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                    }
                    else if (buffer[recibidos - 1] == 0xAB)
                    {
                        // The ACK ends the reply, so the buffers are flushed to stop later bytes
                        // from being taken as the next reply.
                        SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                        return recibidos;
                    }
                }
                // A lone 0xAB counts as a one-byte reply and is returned without a flush.
                if ((recibidos == 1) && (buffer[0] == 0xAB))
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Every poll uses up one of intentos; an empty receive queue gets 100 ms before the next
        /// poll.
        /// </summary>
        public bool esperarACK(uint intentos)
        {
            uint txBuffer = 0, rxBuffer = 0, recibidos = 0;
            // Resets tiempo_ms, which the streaming branch of lecturaUSB counts up.
            tiempo_ms = 0;
            byte[] buffer = new byte[100];
            // Example: intentos = 5 with an empty queue every time gives five polls and about 500
            // ms of sleep before false. When bytes are waiting but hold no ACK, the loop polls
            // again with no sleep.
            while (intentos > 0)
            {
                SIUSBXP.SI_CheckRXQueue(m_hUSBDevice, ref txBuffer, ref rxBuffer);
                intentos--;
                if (txBuffer > 0)
                {
                    SIUSBXP.SI_Read(m_hUSBDevice, buffer, Math.Min(txBuffer, (uint)buffer.Length), ref recibidos, oAux);
                    // A read of exactly 0x12 bytes is neither checked for an ACK nor flushed; the
                    // loop just polls again.
                    if (recibidos >= 1 && recibidos != 0x12)
                    {
                        // When more bytes are queued than the 100-byte buffer holds, the buffers
                        // are flushed and polling goes on.
                        if ((buffer.Length) < txBuffer)
                        {
                            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                        }
                        else if (buffer[recibidos - 1] == 0xAB)
                        {
                            // Success flushes too, so leftover bytes are not picked up by the next
                            // read.
                            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
                            return true;
                        }
                    }
                }
                else
                    Thread.Sleep(100);
            }
            // Reached only after intentos polls without an ACK; the buffers are flushed before
            // reporting failure.
            SIUSBXP.SI_FlushBuffers(m_hUSBDevice, 1, 1);
            return false;
        }

        /// <summary>
        /// Shows FormMessageBox modally with Yes and No labels and returns the chosen result.
        /// StartPosition Manual makes the Left and Top values apply, placing the box 50 pixels
        /// right of and below this form.
        /// </summary>
        public DialogResult showMessageBox(string mensaje, float fontSize)
        {
            using (FormMessageBox messageBox = new FormMessageBox(mensaje, "Yes", "No", fontSize)
            {
                StartPosition = FormStartPosition.Manual,
                Left = Left + 50,
                Top = Top + 50,
            })
            {
                // ShowDialog blocks until the box closes, so DialogResult is final when it is
                // read, and the using block then disposes the dialog.
                messageBox.ShowDialog();
                return messageBox.DialogResult;
            }
        }
        //#################################################--FIN USB TOOLS--###########################################;


        private void cbDTRList_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only on a user's choice, so the SelectedIndex changes
            // made from code in lecturaUSB do not reach connectDepthDevice through here.
            connectDepthDevice();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Same entry point as a committed selection in the list.
            connectDepthDevice();
        }

    }
}
