/*
 * Synchronizes a GIST unit over the USB link that FormPpal holds, from a single button. The click
 * handler stops FormPpal.Timer1ms and runs four steps in order: it moves the module to channel 10,
 * pings, sends the PC clock and reads the time back. It flushes the USB buffers before each step
 * and stops at the first failure. Each step sends a frame with ProtocoloGartato.PA_enviarCMD_GIST,
 * sleeps 1.5 s and inspects the bytes that FormPpal.ReadCOM leaves in FormPpal.dato. On either
 * outcome the module goes back to channel 13, the timer restarts, a message is shown and the form
 * closes.
 */
using System;
using System.Windows.Forms;

namespace depthMonitorPC
{
	public class FormSyncGist : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblInformation;
		private System.Windows.Forms.PictureBox pbJWG;
		private System.Windows.Forms.Button btnSynchronizeGIST;
		private System.Windows.Forms.Timer tmr100ms;
		/// <summary>
		/// The main form whose instance methods enterATmode and sendCommand carry out the channel
		/// changes; the frames themselves go through FormPpal's static members.
		/// </summary>
		private FormPpal formPpalInstance;
		private System.Windows.Forms.ProgressBar pbSyncGist;

		private uint bytesWritten;
		private static IntPtr oAux;

		/// <summary>
		/// Only the constructor assigns this property, and it sets it to false.
		/// </summary>
		public bool SyncSuccessful { get; private set; }

		// Modificamos el constructor para recibir la instancia
		public FormSyncGist(FormPpal formPrincipal)
		{
			InitializeComponent();
			this.formPpalInstance = formPrincipal;
			this.SyncSuccessful = false;
		}

		private void btnSynchronizeGIST_Click(object sender, EventArgs e)
		{
			pbSyncGist.Value = 10;

			// The timer stays stopped for the whole exchange and is started again on both the
			// success exit and the failure exit.
			FormPpal.Timer1ms.Stop();
			// Flushing before each step drops leftover bytes, so the next step inspects only what
			// arrives after its own frame.
			SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
			if (iniXbeeGIST())
			{
				pbSyncGist.Value = 30;
				SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
				if (pingGIST())
				{
					pbSyncGist.Value = 60;
					SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
					if (syncGIST())
					{
						pbSyncGist.Value = 80;
						SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);
						if (readTimeGIST())
						{
							// After the last step succeeds, the module returns to channel 13
							// before the timer restarts; the result of iniXbeeDTR is not checked.
							pbSyncGist.Value = 100;
							// Configuro Xbee para Sincronización 
							iniXbeeDTR();

							FormPpal.Timer1ms.Start();
							MessageBox.Show("GIST Synchronization sent successfully.", "OK");
							this.Close();
							// Returning here keeps the failure path below from running as well.
							return;

						}
					}
				}
			}
			// Any failed step lands here, and the channel is restored the same way as on success.
			iniXbeeDTR();
			FormPpal.Timer1ms.Start();
			MessageBox.Show("GIST Synchronization failed.", "ERROR");
			this.Close();
		}

		/// <summary>
		/// Enters command mode, sets channel 13 with ATCH13 and leaves with ATCN, giving each stage
		/// up to five tries; only the command-mode tries sleep 100 ms between attempts. A stage
		/// that succeeds on its last try leaves attempts at 1, so the zero check trips only when
		/// all five tries failed.
		/// </summary>
		private bool iniXbeeDTR()
		{
			int attempts = 5;
			while (attempts > 0 && !formPpalInstance.enterATmode())
			{
				attempts--;
				System.Threading.Thread.Sleep(100);
			}
			if (attempts == 0)
			{
				Console.WriteLine("Falla al entrar en modo AT.");
				return false;
			}
			attempts = 5;
			// Canal al que le ponemos.
			while (attempts > 0 && !formPpalInstance.sendCommand("ATCH13")) { attempts--; }

			if (attempts == 0)
			{
				Console.WriteLine("Falla al setear Channel.");
				return false;
			}
			attempts = 5;
			while (attempts > 0 && !formPpalInstance.sendCommand("ATCN")) { attempts--; }

			if (attempts == 0)
			{
				Console.WriteLine("Falla al salir modo AT.");
				return false;
			}
			Console.WriteLine("Comandos enviados con Exito.");
			return true;
		}

		/// <summary>
		/// Same sequence as iniXbeeDTR, but it selects channel 10 with ATCH10.
		/// </summary>
		private bool iniXbeeGIST()
		{
			int attempts = 5;
			while (attempts > 0 && !formPpalInstance.enterATmode())
			{
				attempts--;
				System.Threading.Thread.Sleep(100);
			}
			if (attempts == 0)
			{
				Console.WriteLine("Falla al entrar en modo AT.");
				return false;
			}
			attempts = 5;
			// Canal al que le ponemos.
			while (attempts > 0 && !formPpalInstance.sendCommand("ATCH10")) { attempts--; }

			if (attempts == 0)
			{
				Console.WriteLine("Falla al setear Channel.");
				return false;
			}
			attempts = 5;
			while (attempts > 0 && !formPpalInstance.sendCommand("ATCN")) { attempts--; }

			if (attempts == 0)
			{
				Console.WriteLine("Falla al salir modo AT.");
				return false;
			}
			Console.WriteLine("Comandos enviados con Exito.");
			return true;
		}

		private bool pingGIST()
		{
			// Sent as the command byte, with CMD_PING_DEPTHLOGER (7) as the single payload byte.
			byte CMD = 0xFB; // 251 en decimal
			byte[] datoaux = new byte[1];
			datoaux[0] = ProtocoloGartato.CMD_PING_DEPTHLOGER;

			Console.WriteLine("CMD ENVIADO: " + CMD.ToString("X2"));
			ProtocoloGartato.PA_enviarCMD_GIST(CMD, datoaux); // Enviar el comando

			System.Threading.Thread.Sleep(1500);
			// Equals byte for byte the frame PA_enviarCMD_GIST builds for this call: length 0x02,
			// complement 0xFD, 0xFB, 0x07, then checksum 0xFF, because 0xFF + 0xFB + 0x07 wraps to
			// 0x01 and 0xFF − 0x01 + 1 = 0xFF.
			byte[] respuestaEsperada = new byte[] { 0xAA, 0x02, 0xFD, 0xFB, 0x07, 0xFF, 0xBB };
			byte valorEsperado = 0xBA;

			uint bytesDisponiblesPing = FormPpal.bytesInRxBuf();
			if (bytesDisponiblesPing > 0)
			{
				Console.WriteLine("Respuesta al ping tiene: ");
				Console.WriteLine(bytesDisponiblesPing);
				FormPpal.ReadCOM(bytesDisponiblesPing); // Leer la respuesta
														// Verificar si la respuesta está en algún lugar del buffer recibido
				bool respuestaCorrecta = false;
				Console.WriteLine("respuesta: ");
				// Every start position in FormPpal.dato that leaves room for the seven-byte
				// pattern is tried.
				for (int i = 0; i <= FormPpal.dato.Length - respuestaEsperada.Length; i++)
				{
					Console.Write(FormPpal.dato[i].ToString("X2") + " ");
					if (System.Linq.Enumerable.SequenceEqual(System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(FormPpal.dato, i), respuestaEsperada.Length), respuestaEsperada))
					{
						respuestaCorrecta = true;
						break;
					}
				}
				if (respuestaCorrecta)
				{
					// Once the pattern is found, success also needs 0xBA somewhere in
					// FormPpal.dato; without it the method falls through to the no-response
					// message and returns false.
					foreach (byte b in FormPpal.dato)
					{
						Console.Write(b.ToString("X2"));
						if (b == valorEsperado)
						{
							Console.WriteLine("Ping Enviado correctamente.");
							return true;
						}
					}
				}
				else
				{
					Console.WriteLine("Respuesta al ping incorrecta.");
					return false;
				}
			}
			Console.WriteLine("No hay respuesta al ping.");
			return false;
		}
		// Función para enviar CMD_SET_TIME y verificar la respuesta
		private bool syncGIST()
		{
			byte CMD = ProtocoloGartato.CMD_SET_TIME;
			// The payload runs seconds first and year last, with the year as an offset from 2000,
			// so 2024 is sent as 24.
			byte year = (byte)(DateTime.Now.Year - 2000);
			byte month = (byte)DateTime.Now.Month;
			byte day = (byte)DateTime.Now.Day;
			byte hour = (byte)DateTime.Now.Hour;
			byte minute = (byte)DateTime.Now.Minute;
			byte second = (byte)DateTime.Now.Second;

			byte[] datoaux = new byte[6]
			{
					second, minute, hour, day, month, year
			};
			Console.WriteLine("CMD ENVIADO: " + CMD.ToString());
			ProtocoloGartato.PA_enviarCMD_GIST(CMD, datoaux);

			// Espera un tiempo para recibir la respuesta (ajusta el tiempo si es necesario)
			System.Threading.Thread.Sleep(1500);
			byte valorEsperado = 0xA1;

			// Verifica si hay datos disponibles
			uint bytesDisponibles = FormPpal.bytesInRxBuf();
			if (bytesDisponibles > 0)
			{
				// Lee la respuesta desde el buffer
				FormPpal.ReadCOM(bytesDisponibles);

				// Verifica si el valor 0xA1 está en la respuesta recibida
				byte[] respuesta = new byte[bytesDisponibles];
				// Only the first bytesDisponibles bytes of FormPpal.dato are searched for 0xA1.
				Array.Copy(FormPpal.dato, 0, respuesta, 0, bytesDisponibles);
				bool valorEncontrado = false;
				Console.WriteLine("respuesta: ");
				foreach (byte b in respuesta)
				{
					Console.Write(b.ToString("X2"));
					if (b == valorEsperado)
					{
						valorEncontrado = true;
						break;
					}
				}

				if (valorEncontrado)
				{
					// Si se encuentra 0xA1, mostrar el mensaje de éxito
					Console.WriteLine();
					Console.WriteLine("Time Enviado Correctamente.");
					return true;
				}
				else
				{
					Console.WriteLine();
					Console.WriteLine("Error en el envio de time.");
					return false;
				}
			}
			Console.WriteLine("No hay respuesta al time.");
			return false;
		}

		private bool readTimeGIST()
		{
			byte CMD = 0x36; // 54 en decimal
			Console.WriteLine("CMD ENVIADO: " + CMD.ToString());
			ProtocoloGartato.PA_enviarCMD_GIST(CMD);
			System.Threading.Thread.Sleep(1500);

			// Equals the frame PA_enviarCMD_GIST builds for 0x36: 0xFF + 0x36 wraps to 0x35, and
			// 0xFF − 0x35 + 1 = 0xCB.
			byte[] respuestaEsperada = new byte[] { 0xAA, 0x01, 0xFE, 0x36, 0xCB, 0xBB };
			byte valorEsperado = 0xAB; // Es el valor que indica que hay tiempo para leer.

			uint bytesDisponiblesTime = FormPpal.bytesInRxBuf();
			if (bytesDisponiblesTime > 0)
			{
				FormPpal.ReadCOM(bytesDisponiblesTime); // Leer la respuesta

				byte[] respuesta = new byte[bytesDisponiblesTime];
				Array.Copy(FormPpal.dato, 0, respuesta, 0, bytesDisponiblesTime);

				// Verificar si la respuesta está en algún lugar del buffer recibido
				bool respuestaCorrecta = false;
				bool empezarMostrarTiempo = false;
				for (int i = 0; i <= respuesta.Length - respuestaEsperada.Length; i++)
				{
					Console.Write(respuesta[i].ToString("X2") + " ");
					if (System.Linq.Enumerable.SequenceEqual(System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(respuesta, i), respuestaEsperada.Length), respuestaEsperada))
					{
						respuestaCorrecta = true;
						break;
					}
				}
				if (respuestaCorrecta)
				{
					// After the pattern matches, the first 0xAB turns on printing, and that byte
					// and every later one are written out as the time; returning true needs at
					// least one 0xAB.
					foreach (byte b in respuesta)
					{
						if (b == valorEsperado)
						{
							
							empezarMostrarTiempo = true;
							Console.WriteLine("Lectura de tiempo correcta.");
							Console.WriteLine("Tiempo:");
						}
						if (empezarMostrarTiempo)
						{
							Console.Write(" 0x");
							Console.Write(b.ToString("X2"));
						}
					}

					if (empezarMostrarTiempo)
					{
						return true;
					}
				}
			}
			Console.WriteLine("No hay respuesta al pedido de time.");
			return false;
		}
		/// <summary>
		/// Writes '+++' straight to the USB device, waits 1.1 s and reads whatever has arrived. It
		/// reports success only if the first three bytes of FormPpal.dato, taken as characters,
		/// contain OK.
		/// </summary>
		private bool enterATmode()
		{
			byte[] respuesta = new byte[500];
			uint bytesDisponibles_at;
			string str = "";

			// Purgar el buffer para eliminar cualquier dato anterior
			SIUSBXP.SI_FlushBuffers(FormPpal.m_hUSBDevice, 1, 1);

			// Enviar comando AT
			byte[] bufferAT = new byte[3];
			bufferAT[0] = 0x2B;  //  "+" caracter ASCII
			bufferAT[1] = 0x2B;  // Ídem
			bufferAT[2] = 0x2B;  // Ídem

			SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, bufferAT, 3, ref bytesWritten, oAux);
			// Esperar un momento para que el equipo pueda responder
			System.Threading.Thread.Sleep(1100);

			// Leer la respuesta del dispositivo
			bytesDisponibles_at = FormPpal.bytesInRxBuf();
			if (bytesDisponibles_at > 0)
			{
				bytesDisponibles_at = FormPpal.ReadCOM(bytesDisponibles_at); // Leer nueva trama
				str = "";
				bytesDisponibles_at = 0;
				while (bytesDisponibles_at < 3)
				{
					str += ((char)FormPpal.dato[bytesDisponibles_at]).ToString();
					bytesDisponibles_at++;
				}
				if (str.Contains("OK"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		private void tmr100ms_Tick(object sender, EventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblInformation = new System.Windows.Forms.Label();
			this.btnSynchronizeGIST = new System.Windows.Forms.Button();
			this.tmr100ms = new System.Windows.Forms.Timer(this.components);
			this.pbJWG = new System.Windows.Forms.PictureBox();
			this.pbSyncGist = new System.Windows.Forms.ProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.pbJWG)).BeginInit();
			this.SuspendLayout();
			// 
			// lblInformation
			// 
			this.lblInformation.AutoSize = true;
			this.lblInformation.Location = new System.Drawing.Point(45, 48);
			this.lblInformation.Name = "lblInformation";
			this.lblInformation.Size = new System.Drawing.Size(386, 20);
			this.lblInformation.TabIndex = 0;
			this.lblInformation.Text = "Please Connect JWG to GIST, then click Synchronize";
			// 
			// btnSynchronizeGIST
			// 
			this.btnSynchronizeGIST.Location = new System.Drawing.Point(177, 243);
			this.btnSynchronizeGIST.Name = "btnSynchronizeGIST";
			this.btnSynchronizeGIST.Size = new System.Drawing.Size(128, 62);
			this.btnSynchronizeGIST.TabIndex = 2;
			this.btnSynchronizeGIST.Text = "Synchronize GIST";
			this.btnSynchronizeGIST.UseVisualStyleBackColor = true;
			this.btnSynchronizeGIST.Click += new System.EventHandler(this.btnSynchronizeGIST_Click);
			// 
			// tmr100ms
			// 
			this.tmr100ms.Tick += new System.EventHandler(this.tmr100ms_Tick);
			// 
			// pbJWG
			// 
			this.pbJWG.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.pbJWG.Image = global::depthMonitorPC.Properties.Resources.JWG;
			this.pbJWG.InitialImage = null;
			this.pbJWG.Location = new System.Drawing.Point(80, 110);
			this.pbJWG.Name = "pbJWG";
			this.pbJWG.Size = new System.Drawing.Size(318, 99);
			this.pbJWG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbJWG.TabIndex = 1;
			this.pbJWG.TabStop = false;
			// 
			// pbSyncGist
			// 
			this.pbSyncGist.Location = new System.Drawing.Point(49, 335);
			this.pbSyncGist.Name = "pbSyncGist";
			this.pbSyncGist.Size = new System.Drawing.Size(382, 35);
			this.pbSyncGist.TabIndex = 3;
			// 
			// FormSyncGist
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(475, 403);
			this.Controls.Add(this.pbSyncGist);
			this.Controls.Add(this.btnSynchronizeGIST);
			this.Controls.Add(this.pbJWG);
			this.Controls.Add(this.lblInformation);
			this.Name = "FormSyncGist";
			this.Text = "Synchronize GIST";
			((System.ComponentModel.ISupportInitialize)(this.pbJWG)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
