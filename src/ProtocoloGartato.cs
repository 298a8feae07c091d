/*
 * Defines the device protocol's command codes and builds its frames. Each builder writes 0xAA, a
 * length byte and its complement (0xFF minus the length), then the address and command bytes, the
 * payload, a checksum and 0xBB. The length counts the bytes from index 3 up to, but not including,
 * the checksum. The checksum starts at 0xFF, adds each byte from index 3 with byte wraparound, and
 * is stored as 0xFF minus that sum plus 1, so those bytes plus the checksum add to 1 modulo 256.
 * Frames go out through SI_Write on FormPpal.m_hUSBDevice, or through sendBLE for the BLE variant.
 */
using System;

namespace depthMonitorPC
{
	/// <summary>
	/// All members are static; the class holds no instance state.
	/// </summary>
	internal class ProtocoloGartato
	{
		public const byte CMD_SHORT_PACKET = 0x80;
		public const byte CMD_LARGE_PACKET = 0x81;
		public const byte CMD_SET_ENCODER_FACTOR = 0x26;
		public const byte CMD_SET_WHEEL_FACTOR = 0x99;
		/// <summary>
		/// Shares the value 0xFB (251) with CMD_SET_DEPTH.
		/// </summary>
		public const byte CMD_SET_CUENTAS = 0xFB;
		/// <summary>
		/// FINBYTE and INIBYTE equal the 0xBB end byte and the 0xAA start byte, which the builders
		/// below write as literals.
		/// </summary>
		public const byte FINBYTE = 0xBB;
		public const byte INIBYTE = 0xAA;
		/// <summary>
		/// The same value as the 0xAB that FormSyncGist.readTimeGIST looks for in a reply.
		/// </summary>
		public const byte ACK = 0xAB;
		public const byte CMD_PING_DEPTHLOGER = 7;
		/// <summary>
		/// Shares 130 with CMD_GET_FIRMWARE.
		/// </summary>
		public const byte CMD_FIRMWARE_VERSION = 130;
		public const byte CMD_SET_DEPTH = 251;
		public const byte CMD_SET_RTC_TIME = 32;
		public const byte CMD_START_LOGGING = 33;
		public const byte CMD_STOP_LOGGING = 34;
		public const byte CMD_SET_NAME = 35;
		public const byte CMD_GET_NAME = 36;
		public const byte CMD_SET_DTR_NUMBER = 37;
		public const byte CMD_GET_DTR_NUMBER = 44;
		public const byte CMD_GET_FIRMWARE = 130;
		public const byte CMD_SET_DIVIDER = 38;
		public const byte CMD_GET_DIVIDER = 43;
		public const byte CMD_SET_MULTIPLIER = 39;
		public const byte CMD_GET_MULTIPLIER = 42;
		public const byte CMD_SET_GAIN_TENSION = 0x31;
		public const byte CMD_SET_OFFSET = 0x32;
		public const byte CMD_GET_GAIN_TENSION = 0x33;
		public const byte CMD_GET_OFFSET = 0x34;

		public const byte CMD_EDIT_FILE = 40;
		public const byte CMD_GET_FILE_TIME = 41;
		public const byte CMD_GET_RTC_TIME = 48;
		public const byte CMD_GET_FILENUMBER = 53;
		// The time-set command: FormSyncGist sends it to the GIST, Send Current Time to the DTR.
		public const byte CMD_SET_TIME = 0x37;
		// Nothing sends it; its value is one that no other command uses.
		public const byte CMD_SEND_BLUETOOTH_CONFIG = 0x60;

		public const byte CMD_SET_LTA = 64;
		public const byte CMD_SET_HTA = 65;
		public const byte CMD_SET_TDA = 66;
		public const byte CMD_SET_BDA = 67;
		public const byte CMD_SET_HDA = 68;
		public const byte CMD_ENABLE_ALARM = 69;
		public const byte CMD_DISABLE_ALARM = 70;

		public const byte CMD_GET_LTA = 71;
		public const byte CMD_GET_HTA = 72;
		public const byte CMD_GET_TDA = 73;
		public const byte CMD_GET_BDA = 74;
		public const byte CMD_GET_HDA = 75;

		public const byte CMD_PAUSE_ALARM = 76;
		public const byte CMD_RESUME_ALARM = 77;
		public const byte CMD_CLOSE_RELE = 78;
		public const byte CMD_OPEN_RELE = 79;

		public const byte CMD_SET_LTW = 80;
		public const byte CMD_SET_HTW = 81;
		public const byte CMD_SET_TDW = 82;
		public const byte CMD_SET_BDW = 83;
		public const byte CMD_SET_HDW = 84;

		public const byte CMD_GET_LTW = 85;
		public const byte CMD_GET_HTW = 86;
		public const byte CMD_GET_TDW = 87;
		public const byte CMD_GET_BDW = 88;
		public const byte CMD_GET_HDW = 89;
		public const byte CMD_GET_ALARM_VALUES = 90;
		public const byte CMD_START_SIMULACION = 45;
		public const byte CMD_STOP_SIMULACION = 46;

		public const byte DEPTHMONITOR_NUMDTR_POSITION = 20;

		// NUEVO CABLE.
		private static IntPtr oAux;

		#region Envío de tramas

		/// <summary>
		/// Builds a seven-byte frame addressed by the low byte of FormPpal.DTRnumber only. Example:
		/// DTRnumber 5 and cmd 0x20 give a sum of 0xFF + 0x05 + 0x20 = 0x124, kept as 0x24, so the
		/// checksum is 0xFF − 0x24 + 1 = 0xDC. Returns true only when SI_Write reports SI_SUCCESS.
		/// </summary>
		public static bool PA_enviarCMD(byte cmd)
		{
			uint bytesWritten = 0;

			uint cantidad = 7;
			byte[] cdc_buffer_tx = new byte[cantidad];

			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = 0x02;
			cdc_buffer_tx[2] = 0xFD;
			cdc_buffer_tx[3] = (byte)FormPpal.DTRnumber;
			cdc_buffer_tx[4] = cmd;

			byte suma = 0xFF;
			suma += cdc_buffer_tx[3];
			suma += cdc_buffer_tx[4];

			cdc_buffer_tx[5] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[6] = 0xBB;

			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cantidad, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}
			return false; // Error .
		}
		/// <summary>
		/// GIST frames carry no DTR address, so the command sits at index 3; with no payload the
		/// length byte is 1 and the frame is six bytes.
		/// </summary>
		public static bool PA_enviarCMD_GIST(byte cmd)
		{
			uint bytesWritten = 0;

			byte bytesSinFinal = 0x01;

			byte cantidad = (byte)(bytesSinFinal + 5);
			byte[] cdc_buffer_tx = new byte[cantidad];

			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = bytesSinFinal;
			cdc_buffer_tx[2] = (byte)(0xFF - bytesSinFinal);
			cdc_buffer_tx[3] = cmd;

			byte suma = 0xFF;
			suma += cdc_buffer_tx[3];

			cdc_buffer_tx[4] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[5] = 0xBB;

			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cantidad, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}
			return false; // Error .
		}
		/// <summary>
		/// Payload bytes follow the command from index 4. All sizes are held in bytes, so the frame
		/// length (payload plus six) must stay below 256 or the counts wrap. Example: cmd 0x37 with
		/// six time bytes gives length 7, complement 0xF8 and a 12-byte frame.
		/// </summary>
		public static bool PA_enviarCMD_GIST(byte cmd, byte[] datos)
		{
			uint bytesWritten = 0;

			byte cantidadDatos = (byte)(datos.Length + 1);
			byte cantidad = (byte)(cantidadDatos + 5);
			byte[] cdc_buffer_tx = new byte[cantidad];

			// Encabezado del mensaje.
			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = cantidadDatos;
			cdc_buffer_tx[2] = (byte)(0xFF - cantidadDatos);
			cdc_buffer_tx[3] = cmd;

			// Copiar los datos desde la posición 4.
			for (int i = 0; i < datos.Length; i++)
			{
				cdc_buffer_tx[4 + i] = datos[i];
			}

			// Cálculo del checksum.
			byte suma = 0xFF;
			// The checksum covers the command and every payload byte, indices 3 through 3 +
			// datos.Length.
			for (int i = 3; i < 4 + datos.Length; i++)
			{
				suma += cdc_buffer_tx[i];
			}

			cdc_buffer_tx[4 + datos.Length] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[5 + datos.Length] = 0xBB;

			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cantidad, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}
			return false; // Error .
		}

		/// <summary>
		/// Like PA_enviarCMD, but addressed with both bytes of FormPpal.DTRnumber, high byte first,
		/// which moves the command to index 5 and makes the frame eight bytes.
		/// </summary>
		public static bool PA_enviarCMD2(byte cmd)
		{
			uint bytesWritten = 0;

			uint cantidad = 8;
			byte[] cdc_buffer_tx = new byte[cantidad];

			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = 0x03;
			cdc_buffer_tx[2] = 0xFC;
			cdc_buffer_tx[3] = (byte)(FormPpal.DTRnumber >> 8);
			cdc_buffer_tx[4] = (byte)(FormPpal.DTRnumber >> 0);
			cdc_buffer_tx[5] = cmd;

			byte suma = 0xFF;
			suma += cdc_buffer_tx[3];
			suma += cdc_buffer_tx[4];
			suma += cdc_buffer_tx[5];

			cdc_buffer_tx[6] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[7] = 0xBB;


			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cantidad, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}
			return false; // Error .
		}

		/// <summary>
		/// Sends the first cantidad bytes of datos after the one-byte address and the command;
		/// datos must hold at least that many. The length byte is cantidad + 2 and the frame is
		/// cantidad + 7 bytes.
		/// </summary>
		public static bool PA_enviarDatos(byte cmd, byte[] datos, uint cantidad)
		{
			uint bytesWritten = 0;

			byte cantDatos = (byte)(cantidad + 2);

			byte cant = (byte)(cantDatos + 5);

			byte[] cdc_buffer_tx = new byte[cant];

			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = cantDatos;
			cdc_buffer_tx[2] = (byte)(0xFF - cantDatos);
			cdc_buffer_tx[3] = (byte)FormPpal.DTRnumber;
			cdc_buffer_tx[4] = cmd;
			for (int i = 0; i < cantidad; i++)
				cdc_buffer_tx[5 + i] = datos[i];

			byte suma = 0xFF;
			for (int i = 3; i < (5 + cantidad); i++)
				suma += cdc_buffer_tx[i];

			cdc_buffer_tx[5 + (int)cantidad] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[6 + (int)cantidad] = 0xBB;
			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cant, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}
			return false; // Error .
		}

		/// <summary>
		/// Two-byte-address form of PA_enviarDatos: length cantidad + 3, payload from index 6,
		/// frame of cantidad + 8 bytes.
		/// </summary>
		public static bool PA_enviarDatos2(byte cmd, byte[] datos, uint cantidad)
		{
			uint bytesWritten = 0;

			byte cantDatos = (byte)(cantidad + 3);

			byte cant = (byte)(cantDatos + 5);

			byte[] cdc_buffer_tx = new byte[cant];

			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = cantDatos;
			cdc_buffer_tx[2] = (byte)(0xFF - cantDatos);
			cdc_buffer_tx[3] = (byte)(FormPpal.DTRnumber >> 8);
			cdc_buffer_tx[4] = (byte)(FormPpal.DTRnumber >> 0);
			cdc_buffer_tx[5] = cmd;
			for (int i = 0; i < cantidad; i++)
				cdc_buffer_tx[6 + i] = datos[i];

			byte suma = 0xFF;
			for (int i = 3; i < (6 + cantidad); i++)
				suma += cdc_buffer_tx[i];

			cdc_buffer_tx[6 + (int)cantidad] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[7 + (int)cantidad] = 0xBB;
			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cant, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}
			return false; // Error .
		}

		/// <summary>
		/// Same layout as the overload with a count, but it sends all of datos; a four-byte payload
		/// gives length 6, complement 0xF9 and an 11-byte frame.
		/// </summary>
		public static bool PA_enviarDatos(byte cmd, byte[] datos)
		{
			uint bytesWritten = 0;

			byte cantDatos = (byte)(datos.Length + 2);

			byte cant = (byte)(cantDatos + 5);

			byte[] cdc_buffer_tx = new byte[cant];

			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = cantDatos;
			cdc_buffer_tx[2] = (byte)(0xFF - cantDatos);
			cdc_buffer_tx[3] = (byte)FormPpal.DTRnumber;
			cdc_buffer_tx[4] = cmd;
			for (int i = 0; i < datos.Length; i++) // ASI CUADRA CON EL QUE USA SCRIPT
				cdc_buffer_tx[5 + i] = datos[i];

			byte suma = 0xFF;
			for (int i = 3; i < (5 + datos.Length); i++)
				suma += cdc_buffer_tx[i];

			cdc_buffer_tx[5 + datos.Length] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[6 + datos.Length] = 0xBB;
			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cant, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}
			return false; // Error .

		}

		/// <summary>
		/// Fixed eight-byte frame with one payload byte at index 5; the length byte is 3 and its
		/// complement is 0xFC.
		/// </summary>
		public static bool PA_enviarDatos(byte cmd, byte dato)
		{
			uint bytesWritten = 0;
			byte suma = 0;

			uint cantidad = 8;
			uint cantDatos = 3;
			byte[] cdc_buffer_tx = new byte[cantidad];

			cdc_buffer_tx[0] = 0xAA;
			cdc_buffer_tx[1] = (byte)cantDatos;
			cdc_buffer_tx[2] = (byte)(0xFF - cantDatos);
			cdc_buffer_tx[3] = (byte)FormPpal.DTRnumber;
			cdc_buffer_tx[4] = cmd;
			cdc_buffer_tx[5] = dato;

			suma = 0xFF;
			for (int i = 3; i < 6; i++)
				suma += cdc_buffer_tx[i];
			cdc_buffer_tx[6] = (byte)(0xFF - suma + 1);
			cdc_buffer_tx[7] = 0xBB;

			if (SIUSBXP.SI_Write(FormPpal.m_hUSBDevice, cdc_buffer_tx, cantidad, ref bytesWritten, oAux) == SIUSBXP.SI_SUCCESS)
			{
				return true;
			}

			return false; // Error .
		}

		/// <summary>
		/// Builds the same frame as PA_enviarDatos2 but hands it to sendBLE instead of writing to
		/// USB. Because sendBLE is async void, this returns true without waiting for the writes and
		/// whatever their outcome.
		/// </summary>
		public static bool PA_enviarDatosBLE(byte cmd, byte[] datos, uint cantidad)
		{
			byte cantDatos = (byte)(cantidad + 3);
			byte cant = (byte)(cantDatos + 5);
			byte[] datoaEnviar = new byte[cant];
			datoaEnviar[0] = 0xAA;
			datoaEnviar[1] = cantDatos;
			datoaEnviar[2] = (byte)(0xFF - cantDatos);
			datoaEnviar[3] = (byte)(FormPpal.DTRnumber >> 8);
			datoaEnviar[4] = (byte)(FormPpal.DTRnumber >> 0);
			datoaEnviar[5] = cmd;
			for (int i = 0; i < cantidad; i++)
				datoaEnviar[6 + i] = datos[i];

			byte suma = 0xFF;
			for (int i = 3; i < (6 + cantidad); i++)
				suma += datoaEnviar[i];

			datoaEnviar[6 + (int)cantidad] = (byte)(0xFF - suma + 1);
			datoaEnviar[7 + (int)cantidad] = 0xBB;

			ProtocoloGartato.sendBLE(datoaEnviar);
			return true;
		}

		/// <summary>
		/// Splits the frame into pieces of at most 20 bytes and writes each in turn to
		/// FormPpal.characteristicUsed without response. Example: a 26-byte frame gives (26 + 19) /
		/// 20 = 2 pieces, of 20 and 6 bytes. Being async void, it cannot be awaited and its callers
		/// never see its exceptions.
		/// </summary>
		public static async void sendBLE(byte[] datoaEnviar)
		{
			// Definir un tamaño máximo de cada "chunk"
			int chunkSize = 20;

			// Recorrer el mensaje e ir dividiéndolo en partes más pequeñas
			int totalChunks = (datoaEnviar.Length + chunkSize - 1) / chunkSize; // Redondear hacia arriba
			for (int i = 0; i < totalChunks; i++)
			{
				// Calcular el inicio y el tamaño de cada chunk
				int offset = i * chunkSize;
				int currentChunkSize = Math.Min(chunkSize, datoaEnviar.Length - offset);

				// Crear un chunk del tamaño adecuado
				byte[] chunk = new byte[currentChunkSize];
				Array.Copy(datoaEnviar, offset, chunk, 0, currentChunkSize);
				Console.WriteLine(string.Format("Longitud del mensaje: {0}", currentChunkSize));
				Console.WriteLine(BitConverter.ToString(chunk));

				// Enviar el chunk por Bluetooth
				try
				{
					// Each piece is awaited before the next is built, which keeps the pieces in
					// order.
					await FormPpal.characteristicUsed.WriteValueWithoutResponseAsync(chunk);
					// After each piece is written, the BLE reply flag is set and
					// FormPpal.contador1ms is reset to 0.
					FormPpal.esperandoRespuestaBLE = true;
					FormPpal.contador1ms = 0;
					Console.WriteLine("Enviado Correctamente."); // Enviar el siguiente chunk
				}
				catch (Exception ex)
				{
					// A failed piece is only logged, and the loop goes on with the next piece.
					Console.WriteLine("Error al enviar el chunk: " + ex.Message);
				}
			}
		}

		#endregion
	}
}
