/*
 * Takes the next command from commandQueue and sends it to the selected device, over BLE or over
 * one of two serial protocol variants, and sizes and places the controls of the main window in
 * proportion to the window. The send path records what it sent in cmdEnviado, datoEnviado and
 * bytesDatoEnviado, then resets the wait state that reply handling works from: the BLE reply
 * buffer, or the serial wait flag, counter and retry count. setSizeApp sets the form to a given
 * size and lays out from it, while resizeApp lays out from the form's current size and does
 * nothing while the window is minimized. Both layouts run top to bottom in one pass, because most
 * positions are computed from sizes and positions set a few lines earlier, and most arithmetic is
 * integer, multiplying before dividing so each fraction truncates once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace depthMonitorPC
{
    public partial class FormPpal : Form
    {
        //------------------------------------------------------------------------------------
        //---------------------------- ENVIAR COMANDO A EQUIPO (COLA) ------------------------

        private void enviarDatoEnCola()
        {
            // The transport is chosen on each call from selectedDevice, so a change of device
            // takes effect from the next queued command.
            if (selectedDevice.IsBLE) // Envío por BLE
            {
                // While a BLE reply is still awaited nothing is dequeued, so the pending command
                // stays at the head of the queue for a later call.
                if (esperandoRespuestaBLE)
                    return;

                // Each branch removes exactly one (command, data, length) entry. No emptiness
                // check is made here, so the caller decides when there is something to send.
                var (cmd, data, len) = commandQueue.Dequeue();
                // Once the entry has left the queue, these three fields are the only record of the
                // command last sent.
                cmdEnviado = cmd;
                datoEnviado = data;
                bytesDatoEnviado = len;

                // BLE logs the command as two hex digits, for example 10 prints as 0x0A, while the
                // serial branches print it in decimal.
                Console.WriteLine("CMD ENVIADO: 0x" + cmdEnviado.ToString("X2"));
                ProtocoloGartato.PA_enviarDatosBLE(cmd, data, len);

                // Zeroing the reply length and every byte of datoRespuesta after the send leaves
                // nothing from the previous reply in the buffer for this command.
                lengthRespuesta = 0;
                Array.Clear(datoRespuesta, 0, datoRespuesta.Length);
            }
            else // Envío por Serial
            {
                // Only a DTR-type device flagged for the earlier protocol goes through
                // PA_enviarDatos. Every other serial device goes through PA_enviarDatos2.
                if (device == DEVICE_TYPE_DTR && fg_DTRVersionAnterior) // FM-700 con DTR del protocolo anterior
                {
                    (byte tmpCMD, byte[] tmpDato, uint tmpLen) = commandQueue.Dequeue();

                    cmdEnviado = tmpCMD;
                    datoEnviado = tmpDato;
                    bytesDatoEnviado = tmpLen;

                    Console.WriteLine("CMD ENVIADO: " + cmdEnviado.ToString());
                    ProtocoloGartato.PA_enviarDatos(tmpCMD, tmpDato, tmpLen);

                    // The reply wait is armed for every command except CMD_SET_NAME, which on this
                    // protocol is sent without waiting for an answer.
                    esperandoRespuesta = true;
                    if (cmdEnviado == ProtocoloGartato.CMD_SET_NAME)
                        esperandoRespuesta = false;

                    // The counter and the retry count restart for each new command, so time and
                    // attempts spent on the previous one do not count against it.
                    contador1ms = 0;
                    intentosRespuesta = 0;
                }
                else
                {
                    (byte tmpCMD, byte[] tmpDato, uint tmpLen) = commandQueue.Dequeue();

                    cmdEnviado = tmpCMD;
                    datoEnviado = tmpDato;
                    bytesDatoEnviado = tmpLen;

                    Console.WriteLine("CMD ENVIADO: " + cmdEnviado.ToString());
                    ProtocoloGartato.PA_enviarDatos2(tmpCMD, tmpDato, tmpLen);

                    // On the newer serial protocol every command, CMD_SET_NAME included, arms the
                    // reply wait.
                    esperandoRespuesta = true;
                    contador1ms = 0;
                    intentosRespuesta = 0;
                }
            }
        }

        //------------------------------------------------------------------------------------

        private void setSizeApp(int ancho, int alto)
        {
            //Setup form size
            Size = new Size(ancho, alto);

            //Depth Gauge
            int gbDepthSizeX = ancho - 40;
            // 40 px of width and 55 px of height are held back as margins, so setSizeApp(1000,
            // 700) gives a 960 x 645 layout area.
            int gbDepthSizeY= alto - 55;

            // Base height for the top-group fonts, 65% of the area height: 645 * 13 / 20 = 419
            // after truncation.
            int gbDepthH = gbDepthSizeY * 13 / 20;

            // The depth box takes 40% of the width and the tension box 60%, both at 60% of the
            // height, so 960 x 645 gives 384 x 387 and 576 x 387. gbDepth keeps its current
            // Location, which this method never sets.
            gbDepth.Size = new Size(gbDepthSizeX * 4 / 10 , gbDepthSizeY * 6 / 10);
            gbTension.Size = new Size(gbDepthSizeX * 6 / 10, gbDepthSizeY * 6 / 10);
            // The tension box starts 15 px past the depth box's width, x = 399 for a width of 384.
            // The settings box spans from the depth box's left edge to the tension box's right
            // edge, at 40% of the height (258 for 645).
            gbTension.Location = new Point(gbDepth.Width + 15, gbDepth.Location.Y);
            gbSettings.Size = new Size(gbTension.Location.X + gbTension.Width - gbDepth.Location.X, gbDepthSizeY * 40 / 100);
            gbSettings.Location = new Point(gbDepth.Location.X, gbDepth.Height + 10);


            //GbDepth
            int lblFontSize = gbDepthH / 30;

            // Fonts come from the base height: 419 / 30 = 13 pt for the group captions and 419 /
            // 12 = 34 pt for the value labels.
            gbDepth.Font = new Font("Roboto", lblFontSize);
            gbTension.Font = gbDepth.Font;

            int lbDepthValueFontSize = gbDepthH / 12;

            lblDepthValue.Font = new Font("Roboto", lbDepthValueFontSize);
            lblSpeedValue.Font = lblDepthValue.Font;
            lblTensionValue.Font = lblDepthValue.Font;

            // Value labels are twice the font size tall (34 gives 68) and 80% of the depth box
            // wide, or 70% of the tension box. Each is centered horizontally by halving the width
            // left over.
            lblDepthValue.Size = new Size(gbDepth.Width * 8 / 10, lbDepthValueFontSize * 20 / 10);
            lblSpeedValue.Size = lblDepthValue.Size;
            lblTensionValue.Size = new Size(gbTension.Width * 7 / 10, lbDepthValueFontSize * 20 / 10);

            int lblDepthValueLeftRightBorders = gbDepth.Width - lblDepthValue.Width;
            int lblTensionValueLeftRightBorders = gbTension.Width - lblTensionValue.Width;
            // The depth value sits 10% down the depth box and the speed value 70% down. The
            // tension value shares the speed row so the two boxes line up.
            lblDepthValue.Location = new Point(lblDepthValueLeftRightBorders / 2, gbDepth.Height * 2 / 20);
            lblSpeedValue.Location = new Point(lblDepthValue.Location.X, gbDepth.Height * 14 / 20);
            lblTensionValue.Location = new Point(lblTensionValueLeftRightBorders / 2, lblSpeedValue.Location.Y);

            // Unit labels use 40% of the value font (34 * 4 / 10 = 13) and sit 5 px below their
            // value label. Centering reads each label's Width, so it comes after the font change
            // that can alter it.
            int lblDepthUnitFontSize = lbDepthValueFontSize * 4 / 10;
            lblDepthUnit.Font = new Font("Roboto", lblDepthUnitFontSize);
            lblSpeedUnit.Font = lblDepthUnit.Font;
            lblTensionUnit.Font = lblDepthUnit.Font;

            lblDepthUnit.Location = new Point((gbDepth.Width - lblDepthUnit.Width) / 2, lblDepthValue.Location.Y + lblDepthValue.Height + 5);
            lblSpeedUnit.Location = new Point((gbDepth.Width - lblSpeedUnit.Width) / 2, lblSpeedValue.Location.Y + lblSpeedValue.Height + 5);
            lblTensionUnit.Location = new Point((gbTension.Width - lblTensionUnit.Width) / 2, lblTensionValue.Location.Y + lblTensionValue.Height + 5);

            // The two buttons are 30% wide and 20% tall of the depth box and split the leftover
            // width into three equal gaps: left, middle and right. Vertically they are centered
            // between the depth unit label and the speed value.
            int btnMenuFontSize = lblDepthUnitFontSize * 12 / 10;
            btnMenu.Font = new Font("Roboto", btnMenuFontSize);
            btnSetDepth.Font = btnMenu.Font;
            btnMenu.Size = new Size(gbDepth.Width * 3 / 10, gbDepth.Height * 2 /10);
            btnSetDepth.Size = btnMenu.Size;
            int btnSpaces = (gbDepth.Width - btnMenu.Width - btnSetDepth.Width) / 3;
            btnMenu.Location = new Point(btnSpaces, lblDepthUnit.Location.Y + (lblSpeedValue.Location.Y - lblDepthUnit.Location.Y - btnMenu.Height) / 2);
            btnSetDepth.Location = new Point(btnMenu.Location.X + btnMenu.Width + btnSpaces, btnMenu.Location.Y);


            //GbTension
            int gaugeTensionSizeY = gbTension.Width * 4 / 10;

            // Gauge height starts at 40% of the tension box width, capped at half its height.
            // Width 576 and height 387 give 230, capped to 193.
            if (gbTension.Height * 5 / 10 < gaugeTensionSizeY)
                gaugeTensionSizeY = gbTension.Height * 5 / 10;

            // The gauge font is taken before the height is cut to 3/7, so 193 gives 12 pt, while
            // the value passed on for sizing is 193 * 3 / 7 = 82.
            gaugeTension.Font = new Font("Roboto", gaugeTensionSizeY / 15);
            gaugeDiferencial.Font = gaugeTension.Font;

            gaugeTensionSizeY = gaugeTensionSizeY * 3 / 7;
            setGaugeTensionSize(gaugeTension, gaugeTensionSizeY);
            // The differential gauge gets 80% of that value, truncated by the cast, so 82 gives
            // 65. Final gauge sizes come from setGaugeTensionSize, so the spacing below reads
            // Width back from the controls.
            setGaugeTensionSize(gaugeDiferencial, (int)(gaugeTensionSizeY * 0.8));

            // Width left after both gauges is split into three equal gaps. The differential gauge
            // starts lower than the tension gauge, at base / 9 against base / 12.
            int gaugeTensionSpaceX = (gbTension.Width - gaugeTension.Width - gaugeDiferencial.Width) / 3;
            gaugeTension.Location = new Point(gaugeTensionSpaceX, gbDepthH / 12);
            gaugeDiferencial.Location = new Point(gaugeTension.Width + gaugeTension.Location.X + gaugeTensionSpaceX, gbDepthH / 9);

            // Gauge unit labels use 80% of the button font (15 gives 12) and are centered under
            // each gauge at 90% of its height. lblDiferencial sits above the differential gauge,
            // at half of that gauge's top offset.
            int lblGaugeTensionUnitSize = btnMenuFontSize * 8 / 10;
            lblGaugeTensionUnit.Font = new Font("Roboto", lblGaugeTensionUnitSize);
            lblDiferencialUnit.Font = lblGaugeTensionUnit.Font;
            lblDiferencial.Font = lblGaugeTensionUnit.Font;

            lblGaugeTensionUnit.Location = new Point(gaugeTension.Location.X + (gaugeTension.Width - lblGaugeTensionUnit.Width) / 2, gaugeTension.Height * 9 / 10);
            lblDiferencialUnit.Location = new Point(gaugeDiferencial.Location.X + (gaugeDiferencial.Width - lblDiferencialUnit.Width) / 2, gaugeDiferencial.Height * 9 / 10);
            lblDiferencial.Location = new Point(gaugeDiferencial.Location.X + (gaugeDiferencial.Width - lblDiferencial.Width) / 2, gaugeDiferencial.Location.Y * 5 / 10);

            // The differential bar is 80% of the gauge width and 80% of the gap between the
            // gauge's bottom and the tension value row. It is then centered in the space from 80%
            // down the gauge to that row.
            sbValueDiferencial.Size = new Size(gaugeDiferencial.Width * 8 / 10, (lblTensionValue.Location.Y - gaugeDiferencial.Location.Y - gaugeDiferencial.Height) * 8 / 10);
            sbValueDiferencial.Location = new Point(gaugeDiferencial.Location.X + (gaugeDiferencial.Width - sbValueDiferencial.Width)/2, gaugeDiferencial.Location.Y + gaugeDiferencial.Height * 8 / 10 + (lblTensionValue.Location.Y - gaugeDiferencial.Location.Y - gaugeDiferencial.Height * 8 / 10 - sbValueDiferencial.Height)/2);

            //GbSettingsParemeters
            int lblDTRFontSize = gbSettings.Height / 20;
            // Settings fonts derive from the settings height (258 / 20 = 12 pt), and lblDataIn is
            // drawn at 90% of that. The LED square is 1.2 times lblDTRSelect's height, read after
            // its font is set.
            lblDTRSelect.Font = new Font("Roboto", lblDTRFontSize);
            cbDTRList.Font = lblDTRSelect.Font;
            lblDataIn.Font = new Font("Roboto", lblDTRSelect.Font.Size * 9 / 10);
            pbLedDataIn.Size = new Size(lblDTRSelect.Height * 12 / 10, lblDTRSelect.Height * 12 / 10);
            // Positions inside the settings box are scaled from the box's own position in the
            // form: x is 110% of its left offset and y is 1/14 of its top offset.
            lblDTRSelect.Location = new Point(gbSettings.Location.X * 11 / 10, gbSettings.Location.Y / 14);
            // The LED sits 5/7 of the depth box width across (384 * 5 / 7 = 274) plus the box
            // offset. lblDataIn follows 5 px to its right, centered vertically on it.
            pbLedDataIn.Location = new Point(gbSettings.Location.X + gbDepth.Width * 5 / 7, lblDTRSelect.Location.Y);
            lblDataIn.Location = new Point(pbLedDataIn.Location.X + pbLedDataIn.Width + 5, pbLedDataIn.Location.Y + (pbLedDataIn.Height - lblDataIn.Height)/2);
            // The combo box starts right after lblDTRSelect and fills 90% of the space up to the
            // LED, at the label's height.
            cbDTRList.Size = new Size((pbLedDataIn.Location.X - lblDTRSelect.Location.X - lblDTRSelect.Width) * 9/10, lblDTRSelect.Height);
            cbDTRList.Location = new Point(lblDTRSelect.Location.X + lblDTRSelect.Width, lblDTRSelect.Location.Y);

            //GbSettingsParemetersVersiones
            lblVersion.Font = new Font("Roboto", gbSettings.Height * 2 / 50);
            // Version and date labels are right-aligned 5 px from the settings box edge. Here the
            // date sits at 9/12 of the height (193 for 258) and the version below it at 12/14
            // (221).
            lblDate.Font = new Font("Roboto", gbSettings.Height * 3 / 50);
            lblVersion.Location = new Point(gbSettings.Width - lblVersion.Width - 5, gbSettings.Height * 12 / 14);
            lblDate.Location = new Point(gbSettings.Width - lblDate.Width - 5, gbSettings.Height * 9 / 12);

            //GBSettings2
            btnSendTime.Size = new Size(gbTension.Width / 4, gbSettings.Height * 2 / 5  );
            // Both action buttons share one size, a quarter of the tension width by 40% of the
            // settings height: 144 x 103 for 576 x 258.
            btnLogging.Size = btnSendTime.Size ;
            btnSendTime.Font = new Font("Roboto", gbSettings.Height *3 / 50);
            btnLogging.Font = btnSendTime.Font;

            // The alarm box is a third of the tension width by 60% of the settings height. Its
            // three buttons share one size, 2/5 wide and 4/11 tall of the box, with a font at 3/15
            // of that height.
            gbAlarms.Size = new Size(gbTension.Width * 3/ 9, gbSettings.Height * 3 / 5);
            gbAlarms.Font = new Font("Roboto", gbSettings.Height / 20);
            btnMenuAlarmas.Size = new Size(gbAlarms.Width * 2 / 5, gbAlarms.Height * 4 / 11);
            btnMute.Size = btnMenuAlarmas.Size;
            btnRelay.Size = btnMenuAlarmas.Size;
            btnMenuAlarmas.Font = new Font("Roboto", btnMenuAlarmas.Height*3/15);
            btnMute.Font = btnMenuAlarmas.Font;
            btnRelay.Font = btnMenuAlarmas.Font;

            cbEnableAlarm.Font = lblDataIn.Font; 
            cbEnableAlarm.Size = new Size(10, 10);

            // Two rows and two columns of buttons leave their spare height and width each split
            // into three equal gaps. btnMenuAlarmas and btnMute form the right column, btnRelay
            // sits bottom left, and cbEnableAlarm is centered in the otherwise empty top-left
            // cell.
            int alarmSpaceY = gbAlarms.Height - btnMenuAlarmas.Height - btnMute.Height;
            alarmSpaceY = alarmSpaceY / 3;
            int alarmSpaceX = gbAlarms.Width - btnMenuAlarmas.Width - btnMute.Width;
            alarmSpaceX = alarmSpaceX / 3;
            btnMenuAlarmas.Location = new Point(alarmSpaceX * 2+btnRelay.Width, alarmSpaceY);
            btnMute.Location = new Point(btnMenuAlarmas.Location.X, btnMenuAlarmas.Location.Y + btnMenuAlarmas.Height + alarmSpaceY);
            btnRelay.Location = new Point(alarmSpaceX, btnMute.Location.Y);
            cbEnableAlarm.Location = new Point(btnRelay.Location.X + (btnRelay.Width - cbEnableAlarm.Width) / 2, btnMenuAlarmas.Location.Y + (btnMenuAlarmas.Height - cbEnableAlarm.Height) / 2);

            // The alarm box and the two action buttons divide the leftover tension width into four
            // gaps: (576 - 192 - 144 - 144) / 4 = 24. The buttons are centered vertically above
            // lblDate, which must already be placed because gb2SpaceY reads its Y: (193 - 103) / 2
            // = 45.
            int gb2SpaceX = gbAlarms.Width + btnSendTime.Width + btnLogging.Width;
            gb2SpaceX = (gbTension.Width - gb2SpaceX) / 4;
            int gb2SpaceY = lblDate.Location.Y - btnSendTime.Height;
            gb2SpaceY = gb2SpaceY / 2;
            // The alarm box x is 90% of the tension box's left offset plus one gap, on lblDataIn's
            // row. In this layout btnSendTime comes first and btnLogging after it.
            gbAlarms.Location = new Point(gbTension.Location.X * 9/10 + gb2SpaceX, lblDataIn.Location.Y);
            btnSendTime.Location = new Point(gbAlarms.Location.X + gbAlarms.Width + gb2SpaceX, gb2SpaceY);
            btnLogging.Location = new Point(btnSendTime.Location.X + btnSendTime.Width + gb2SpaceX, gb2SpaceY);

            //GBSettings3
            pbLowBatteryLed.Size = new Size(gbSettings.Height / 8, gbSettings.Height / 8);
            // The four status LEDs share one square size, 1/8 of the settings height (258 / 8 =
            // 32).
            pbPCLoggingLed.Size = pbLowBatteryLed.Size;
            pbSDLogginLed.Size = pbLowBatteryLed.Size;
            pbAlarmas.Size = pbLowBatteryLed.Size;
            // Height below the DTR row, minus the four LEDs, is cut into 11 units: four above the
            // first LED, one between each pair and four left below.
            int gb3SpaceY = gbSettings.Height - lblDTRSelect.Location.Y - lblDTRSelect.Height;
            gb3SpaceY = gb3SpaceY - 4 * pbLowBatteryLed.Height;
            gb3SpaceY = gb3SpaceY / 11;
            pbLowBatteryLed.Location = new Point(lblDTRSelect.Location.X * 15/10, lblDTRSelect.Location.Y + lblDTRSelect.Height + 4 * gb3SpaceY);
            pbAlarmas.Location = new Point(pbLowBatteryLed.Location.X, pbLowBatteryLed.Location.Y + pbLowBatteryLed.Height + gb3SpaceY);
            pbSDLogginLed.Location = new Point(pbAlarmas.Location.X, pbAlarmas.Location.Y + pbAlarmas.Height + gb3SpaceY);
            pbPCLoggingLed.Location = new Point(pbSDLogginLed.Location.X, pbSDLogginLed.Location.Y + pbSDLogginLed.Height + gb3SpaceY);

            // Status labels use lblDataIn's font and start 20% past the LED column's right edge,
            // each centered vertically on its LED.
            lblBattery.Font = lblDataIn.Font;
            lblAlertas.Font = lblBattery.Font;
            lblLoggingSD.Font = lblBattery.Font;
            lblLoggingPC.Font = lblBattery.Font;
            lblBattery.Location = new Point((pbLowBatteryLed.Location.X + pbLowBatteryLed.Width) * 12 / 10, pbLowBatteryLed.Location.Y + (pbLowBatteryLed.Height - lblBattery.Height) / 2);
            lblAlertas.Location = new Point(lblBattery.Location.X, pbAlarmas.Location.Y + (pbAlarmas.Height - lblAlertas.Height) / 2);
            lblLoggingSD.Location = new Point(lblBattery.Location.X, pbSDLogginLed.Location.Y + (pbSDLogginLed.Height - lblLoggingSD.Height) / 2);
            lblLoggingPC.Location = new Point(lblBattery.Location.X, pbPCLoggingLed.Location.Y + (pbPCLoggingLed.Height - lblLoggingPC.Height) / 2);

            // The well name label and box reuse the action button font. The label aligns with
            // lblDate's row, and the text box spans both buttons plus the gap between them while
            // keeping its own height.
            lblWellName.Font = btnSendTime.Font;
            tbWellName.Font = btnSendTime.Font;
            lblWellName.Location = new Point(btnSendTime.Location.X, lblDate.Location.Y);
            tbWellName.Size = new Size(btnLogging.Width + btnSendTime.Width + gb2SpaceX, tbWellName.Height);
            tbWellName.Location = new Point(btnSendTime.Location.X, lblWellName.Location.Y + lblWellName.Height + 2);
        }

        /// <summary>
        /// Lays out the window from its current Width and Height rather than from arguments. Apart
        /// from the starting values it follows setSizeApp, with a few placements differing as noted
        /// below.
        /// </summary>
        private void resizeApp()
        {
            // Margins of 40 px and 75 px: a 1040 x 775 form gives a 1000 x 700 area, split 12/20
            // to the top groups (420) and the rest (280) to settings.
            int ancho = Width  - 40;
            int alto = Height - 75;

            // --------------------------------------------------------------------------------
            // GRUPO DEPTH (VALORES DE PROFUNDIDAD O VELOCIDAD)
            int tamHGroupDepth = alto * 12/ 20;
            int tamHGroupSettings = alto - tamHGroupDepth;

            // A minimized window is left alone, so controls keep the layout from the last normal
            // size. The check comes before any control is touched.
            if (this.WindowState == FormWindowState.Minimized)
            {
                Console.WriteLine("Ventana minimizada. No se redimensiona.");
                return;
            }

            // The depth box is pinned at (10, 30), and both top groups take the full group height,
            // 420 here. Depth is 400 wide, and tension is 600 wide starting at x = 415.
            gbDepth.Location = new Point(10, 30);
            gbDepth.Size = new Size(ancho * 4/10, tamHGroupDepth);
            gbTension.Size = new Size(ancho * 6 / 10, tamHGroupDepth);
            gbTension.Location = new Point(gbDepth.Width + 15, gbDepth.Location.Y);
            gbSettings.Size = new Size(gbTension.Location.X + gbTension.Width - gbDepth.Location.X, tamHGroupSettings);
            // The settings box starts right under the depth box (y = 450 here) and spans 415 + 600
            // - 10 = 1005 px.
            gbSettings.Location = new Point(gbDepth.Location.X, gbDepth.Height + gbDepth.Location.Y);
            
            // Cuadro con los datos de prof y velocidad
            int lblFontSize = tamHGroupDepth / 30;

            // The base is the group height itself: 420 / 30 = 14 pt captions and 420 / 12 = 35 pt
            // values.
            gbDepth.Font = new Font("Roboto", lblFontSize);
            gbTension.Font = gbDepth.Font;

            int lbDepthValueFontSize = tamHGroupDepth / 12;

            lblDepthValue.Font = new Font("Roboto", lbDepthValueFontSize);
            lblSpeedValue.Font = lblDepthValue.Font;
            lblTensionValue.Font = lblDepthValue.Font;

            lblDepthValue.Size = new Size(gbDepth.Width * 8/10, lbDepthValueFontSize * 20/10);
            lblSpeedValue.Size = lblDepthValue.Size;
            lblTensionValue.Size = new Size(gbTension.Width * 7 / 10 , lbDepthValueFontSize * 20 / 10);
            
            int lblDepthValueLeftRightBorders = gbDepth.Width - lblDepthValue.Width;
            int lblTensionValueLeftRightBorders = gbTension.Width - lblTensionValue.Width ;
            lblDepthValue.Location = new Point(lblDepthValueLeftRightBorders / 2, gbDepth.Height * 2 / 20);
            lblSpeedValue.Location = new Point(lblDepthValue.Location.X, gbDepth.Height * 14 / 20);
            lblTensionValue.Location = new Point(lblTensionValueLeftRightBorders / 2, lblSpeedValue.Location.Y);

            int lblDepthUnitFontSize = lbDepthValueFontSize*4/10;
            lblDepthUnit.Font = new Font("Roboto", lblDepthUnitFontSize);
            lblSpeedUnit.Font = lblDepthUnit.Font;
            lblTensionUnit.Font=lblDepthUnit.Font;

            lblDepthUnit.Location = new Point((gbDepth.Width - lblDepthUnit.Width) / 2, lblDepthValue.Location.Y + lblDepthValue.Height + 5);
            lblSpeedUnit.Location = new Point((gbDepth.Width - lblSpeedUnit.Width) / 2, lblSpeedValue.Location.Y + lblSpeedValue.Height + 5);
            lblTensionUnit.Location = new Point((gbTension.Width - lblTensionUnit.Width) / 2, lblTensionValue.Location.Y + lblTensionValue.Height + 5);

            int btnMenuFontSize = lblDepthUnitFontSize * 12 / 10;
            btnMenu.Font = new Font("Roboto", btnMenuFontSize);
            btnSetDepth.Font = btnMenu.Font;
            btnMenu.Size = new Size(gbDepth.Width * 3 / 10, gbDepth.Height * 2 / 10);
            btnSetDepth.Size = btnMenu.Size;
            int btnSpaces = (gbDepth.Width - btnMenu.Width - btnSetDepth.Width) / 3;
            btnMenu.Location = new Point(btnSpaces, lblDepthUnit.Location.Y+(lblSpeedValue.Location.Y - lblDepthUnit.Location.Y - btnMenu.Height)/2);
            btnSetDepth.Location = new Point(btnMenu.Location.X + btnMenu.Width + btnSpaces, btnMenu.Location.Y);

            // --------------------------------------------------------------------------------
            // GRUPO VALOR DE TENSIÓN
            int gaugeTensionHeight = gbTension.Width*4/10;

            // For the 600 x 420 tension box the gauge height is 240, capped to 210. That gives a
            // 14 pt font and sizing values of 90 and 72 for the two gauges.
            if (gbTension.Height * 5 / 10 < gaugeTensionHeight)
                gaugeTensionHeight = gbTension.Height * 5 / 10;

            gaugeTension.Font = new Font("Roboto", gaugeTensionHeight/15);
            gaugeDiferencial.Font = gaugeTension.Font;

            gaugeTensionHeight = gaugeTensionHeight * 3 / 7;
            setGaugeTensionSize(gaugeTension, gaugeTensionHeight);
            setGaugeTensionSize(gaugeDiferencial, (int)(gaugeTensionHeight * 0.8));

            int gaugeTensionSpaceX = (gbTension.Width - gaugeTension.Width - gaugeDiferencial.Width) / 3;
            // The gauges sit 420 / 12 = 35 and 420 / 9 = 46 px from the top.
            gaugeTension.Location = new Point(gaugeTensionSpaceX, tamHGroupDepth / 12);
            gaugeDiferencial.Location = new Point(gaugeTension.Width + gaugeTension.Location.X + gaugeTensionSpaceX, tamHGroupDepth / 9);

            int lblGaugeTensionUnitSize = btnMenuFontSize * 8 / 10;
            lblGaugeTensionUnit.Font = new Font("Roboto", lblGaugeTensionUnitSize);
            lblDiferencialUnit.Font = lblGaugeTensionUnit.Font;
            lblDiferencial.Font = lblGaugeTensionUnit.Font;

            lblGaugeTensionUnit.Location = new Point(gaugeTension.Location.X+(gaugeTension.Width - lblGaugeTensionUnit.Width) / 2, gaugeTension.Height*9/10);
            lblDiferencialUnit.Location = new Point(gaugeDiferencial.Location.X+(gaugeDiferencial.Width - lblDiferencialUnit.Width) / 2, gaugeDiferencial.Height*9/10);
            lblDiferencial.Location = new Point(gaugeDiferencial.Location.X+(gaugeDiferencial.Width - lblDiferencial.Width) / 2, gaugeDiferencial.Location.Y*5/10);

            sbValueDiferencial.Size = new Size(gaugeDiferencial.Width*8/10, (lblTensionValue.Location.Y-gaugeDiferencial.Location.Y - gaugeDiferencial.Height) * 8 / 10);
            sbValueDiferencial.Location = new Point(gaugeDiferencial.Location.X+(gaugeDiferencial.Width - sbValueDiferencial.Width)/2,
                                                    gaugeDiferencial.Location.Y+ gaugeDiferencial.Height * 8 / 10 + (lblTensionValue.Location.Y - gaugeDiferencial.Location.Y - gaugeDiferencial.Height*8 / 10 - sbValueDiferencial.Height)/2);


            // --------------------------------------------------------------------------------
            // GRUPO SETTINGS PARAMETER
            int lblDTRFontSize = gbSettings.Height / 20;
            lblDTRSelect.Font = new Font("Roboto", lblDTRFontSize);
            cbDTRList.Font = lblDTRSelect.Font;
            lblDataIn.Font = new Font("Roboto", lblDTRSelect.Font.Size * 9 / 10);
            pbLedDataIn.Size = new Size(lblDTRSelect.Height * 12 / 10, lblDTRSelect.Height * 12 / 10);
            // With the settings box at (10, 450) this gives x = 11 and y = 32. The LED goes at 10
            // + 400 * 5 / 7 = 295.
            lblDTRSelect.Location = new Point(gbSettings.Location.X*11/10, gbSettings.Location.Y/14);
            pbLedDataIn.Location = new Point(gbSettings.Location.X+gbDepth.Width * 5/7, lblDTRSelect.Location.Y);
            lblDataIn.Location = new Point(pbLedDataIn.Location.X + pbLedDataIn.Width+5, pbLedDataIn.Location.Y + (pbLedDataIn.Height - lblDataIn.Height) / 2);
            cbDTRList.Size = new Size( (pbLedDataIn.Location.X- lblDTRSelect.Location.X - lblDTRSelect.Width)*9/10, lblDTRSelect.Height);
            cbDTRList.Location = new Point(lblDTRSelect.Location.X + lblDTRSelect.Width, lblDTRSelect.Location.Y);
            Console.WriteLine("Font:"+cbDTRList.Font);
            Console.WriteLine("Size:"+cbDTRList.Size);

            //GBSettingsParemetersVersiones
            lblVersion.Font = new Font("Roboto", gbSettings.Height*2 / 50);
            lblDate.Font = new Font("Roboto", gbSettings.Height * 3 / 50);
            // Here the version label sits at 9/12 of the height (210 for 280) and the date below
            // it at 12/14 (240), the reverse of setSizeApp.
            lblVersion.Location = new Point(gbSettings.Width - lblVersion.Width - 5, gbSettings.Height * 9 / 12);
            lblDate.Location = new Point(gbSettings.Width - lblDate.Width - 5, gbSettings.Height * 12 / 14);

            // --------------------------------------------------------------------------------
            // GRUPO SETTINGS OTROS PARAMETROS
            btnSendTime.Size = new Size(gbTension.Width / 4, gbSettings.Height * 2 / 5);
            // The action buttons are 150 x 112 and the alarm box 200 x 168 for a 600-wide tension
            // box and a 280-high settings box.
            btnLogging.Size = btnSendTime.Size;
            btnSendTime.Font = new Font("Roboto", gbSettings.Height * 3 / 50);
            btnLogging.Font = btnSendTime.Font;

            gbAlarms.Size = new Size(gbTension.Width * 3/ 9, gbSettings.Height * 3 / 5);
            gbAlarms.Font = new Font("Roboto", gbSettings.Height / 20);
            btnMenuAlarmas.Size = new Size(gbAlarms.Width * 2 / 5, gbAlarms.Height * 4 / 11);
            btnMute.Size = btnMenuAlarmas.Size;
            btnRelay.Size = btnMenuAlarmas.Size;
            btnMenuAlarmas.Font = new Font("Roboto", btnMenuAlarmas.Height*3/15);
            btnMute.Font = btnMenuAlarmas.Font;
            btnRelay.Font = btnMenuAlarmas.Font;

            cbEnableAlarm.Font = lblDataIn.Font; 
            cbEnableAlarm.Size = new Size(10, 10);

            int alarmSpaceY = gbAlarms.Height - btnMenuAlarmas.Height - btnMute.Height;
            alarmSpaceY = alarmSpaceY / 3;
            int alarmSpaceX = gbAlarms.Width - btnMenuAlarmas.Width - btnMute.Width;
            alarmSpaceX = alarmSpaceX / 3;
            btnMenuAlarmas.Location = new Point(alarmSpaceX * 2 + btnRelay.Width, alarmSpaceY);
            btnMute.Location = new Point(btnMenuAlarmas.Location.X, btnMenuAlarmas.Location.Y + btnMenuAlarmas.Height + alarmSpaceY);
            btnRelay.Location = new Point(alarmSpaceX, btnMute.Location.Y);
            cbEnableAlarm.Location = new Point(btnRelay.Location.X + (btnRelay.Width - cbEnableAlarm.Width) / 2, btnMenuAlarmas.Location.Y + (btnMenuAlarmas.Height - cbEnableAlarm.Height) / 2);

            // Each of the four gaps is (600 - 500) / 4 = 25 px. gb2SpaceY is (240 - 112) / 2 = 64,
            // because lblDate now sits at 240.
            int gb2SpaceX = gbAlarms.Width + btnSendTime.Width + btnLogging.Width;
            gb2SpaceX = (gbTension.Width - gb2SpaceX)/4;
            int gb2SpaceY = lblDate.Location.Y - btnSendTime.Height;
            gb2SpaceY = gb2SpaceY/2;
            gbAlarms.Location = new Point(gbTension.Location.X*9/10+gb2SpaceX, lblDataIn.Location.Y);
            // Here btnLogging comes right after the alarm box and btnSendTime last, the reverse of
            // setSizeApp.
            btnLogging.Location = new Point(gbAlarms.Location.X + gbAlarms.Width + gb2SpaceX, gb2SpaceY);
            btnSendTime.Location = new Point(btnLogging.Location.X + btnLogging.Width + gb2SpaceX, gb2SpaceY);

            // --------------------------------------------------------------------------------
            // GRUPO SETTINGS OTROS PARAMETROS 3
            pbLowBatteryLed.Size = new Size(gbSettings.Height / 8, gbSettings.Height / 8);
            pbPCLoggingLed.Size = pbLowBatteryLed.Size;
            pbSDLogginLed.Size = pbLowBatteryLed.Size; 
            pbAlarmas.Size = pbLowBatteryLed.Size; 
            int gb3SpaceY = gbSettings.Height - lblDTRSelect.Location.Y - lblDTRSelect.Height;
            gb3SpaceY = gb3SpaceY - 4 * pbLowBatteryLed.Height;
            // The 11-unit split is the same as in setSizeApp, with LEDs of 280 / 8 = 35 px.
            gb3SpaceY = gb3SpaceY/11;
            pbLowBatteryLed.Location = new Point(lblDTRSelect.Location.X*15/10, lblDTRSelect.Location.Y + lblDTRSelect.Height+4*gb3SpaceY);
            pbAlarmas.Location = new Point(pbLowBatteryLed.Location.X, pbLowBatteryLed.Location.Y + pbLowBatteryLed.Height + gb3SpaceY);
            pbSDLogginLed.Location = new Point(pbAlarmas.Location.X, pbAlarmas.Location.Y + pbAlarmas.Height + gb3SpaceY);
            pbPCLoggingLed.Location = new Point(pbSDLogginLed.Location.X, pbSDLogginLed.Location.Y + pbSDLogginLed.Height + gb3SpaceY);

            lblBattery.Font = lblDataIn.Font;
            lblAlertas.Font = lblBattery.Font;
            lblLoggingSD.Font = lblBattery.Font;
            lblLoggingPC.Font = lblBattery.Font;
            lblBattery.Location = new Point((pbLowBatteryLed.Location.X + pbLowBatteryLed.Width) * 12/10, pbLowBatteryLed.Location.Y + (pbLowBatteryLed.Height - lblBattery.Height)/2);
            lblAlertas.Location = new Point(lblBattery.Location.X, pbAlarmas.Location.Y + (pbAlarmas.Height - lblAlertas.Height) / 2);
            lblLoggingSD.Location = new Point(lblBattery.Location.X, pbSDLogginLed.Location.Y + (pbSDLogginLed.Height - lblLoggingSD.Height) / 2);
            lblLoggingPC.Location = new Point(lblBattery.Location.X, pbPCLoggingLed.Location.Y + (pbPCLoggingLed.Height - lblLoggingPC.Height) / 2);

            lblWellName.Font = btnSendTime.Font;
            tbWellName.Font = btnSendTime.Font;
            // The well name label goes under btnLogging after a gap of a sixth of the button
            // height (112 / 6 = 18). The text box matches btnLogging's width instead of spanning
            // both buttons.
            int gb3SpaceX = btnLogging.Height/6;
            lblWellName.Location = new Point(btnLogging.Location.X,btnLogging.Location.Y + btnLogging.Size.Height+gb3SpaceX);
            tbWellName.Size = new Size(btnLogging.Width, tbWellName.Height);
            tbWellName.Location = new Point(btnLogging.Location.X, lblWellName.Location.Y + lblWellName.Height+2);
        }

        //------------------------------------------------------------------------------------
    }
}
