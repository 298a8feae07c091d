// Stand-in for Silicon Labs' USBXpress driver (SiUSBXp.dll, wrapped as class SIUSBXP) and the
// Xbee-style radio inside the USB interface, which do not exist here. The interface is plugged
// in only while STANDIN_USB_UNITS lists the unit numbers heard on the radio, e.g. "12,27"
// ("27:nosd" is a unit without SD card); unset or empty, SI_GetNumDevices finds none. The radio
// answers AT commands; the units (Stubs.StandInUnit) are heard on the DTR channel only, and a
// GIST logger on the GIST channel only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stubs;

namespace depthMonitorPC
{
	public static class SIUSBXP
	{
		public const int SI_SUCCESS = 0x00;
		const int SI_INVALID_HANDLE = 0x01;
		const int SI_DEVICE_NOT_FOUND = 0xFF;
		public const uint SI_RETURN_SERIAL_NUMBER = 0x00;

		const string SerialNumber = "100342";
		const string DtrChannel = "13", GistChannel = "10";
		static readonly IntPtr OpenHandle = new IntPtr(1);
		static readonly object sync = new object();
		static readonly List<byte> rx = new List<byte>();
		static readonly List<byte> written = new List<byte>();
		static readonly Dictionary<ushort, StandInUnit> knownUnits = new Dictionary<ushort, StandInUnit>();
		static List<StandInUnit> heardUnits = new List<StandInUnit>();
		static bool open, commandMode, replyPending;
		static string channel = "";
		static TimeSpan gistClockOffset = new DateTime(2001, 1, 1) - DateTime.Now;

		static string UnitList()
		{
			return (Environment.GetEnvironmentVariable("STANDIN_USB_UNITS") ?? "").Trim();
		}

		public static int SI_GetNumDevices(ref uint numDevices)
		{
			numDevices = UnitList() == "" ? 0u : 1u;
			return SI_SUCCESS;
		}

		public static int SI_Open(uint deviceNum, ref IntPtr handle)
		{
			lock (sync)
			{
				if (deviceNum != 0 || UnitList() == "")
					return SI_DEVICE_NOT_FOUND;
				heardUnits = new List<StandInUnit>();
				foreach (string entry in UnitList().Split(','))
				{
					string[] parts = entry.Trim().Split(':');
					ushort number = ushort.Parse(parts[0]);
					if (!knownUnits.ContainsKey(number))
						knownUnits[number] = new StandInUnit(number, false, !(parts.Length > 1 && parts[1] == "nosd"));
					heardUnits.Add(knownUnits[number]);
				}
				rx.Clear();
				written.Clear();
				open = true;
				commandMode = replyPending = false;
				channel = "";
				handle = OpenHandle;
				return SI_SUCCESS;
			}
		}

		public static int SI_GetProductString(uint deviceNum, byte[] productString, uint options)
		{
			if (UnitList() == "")
				return SI_DEVICE_NOT_FOUND;
			Array.Clear(productString, 0, productString.Length);
			Encoding.ASCII.GetBytes(SerialNumber).CopyTo(productString, 0);
			return SI_SUCCESS;
		}

		public static int SI_Close(IntPtr handle)
		{
			lock (sync)
			{
				if (!IsOpen(handle))
					return SI_INVALID_HANDLE;
				open = false;
				return SI_SUCCESS;
			}
		}

		static bool IsOpen(IntPtr handle)
		{
			return open && handle == OpenHandle;
		}

		public static int SI_CheckRXQueue(IntPtr handle, ref uint bytesInQueue, ref uint queueStatus)
		{
			lock (sync)
			{
				if (!IsOpen(handle))
					return SI_INVALID_HANDLE;
				foreach (StandInUnit unit in heardUnits)
				{
					List<byte[]> frames = unit.Advance();
					if (channel == DtrChannel && !commandMode && !replyPending)
						foreach (byte[] frame in frames.Skip(frames.Count - 5))
							rx.AddRange(frame);
				}
				bytesInQueue = (uint)rx.Count;
				queueStatus = rx.Count > 0 ? 2u : 0u;
				return SI_SUCCESS;
			}
		}

		public static int SI_Read(IntPtr handle, byte[] buffer, uint bytesToRead, ref uint bytesReturned, IntPtr overlapped)
		{
			lock (sync)
			{
				if (!IsOpen(handle))
					return SI_INVALID_HANDLE;
				int count = Math.Min(Math.Min((int)bytesToRead, buffer.Length), rx.Count);
				rx.CopyTo(0, buffer, 0, count);
				rx.RemoveRange(0, count);
				bytesReturned = (uint)count;
				if (rx.Count == 0)
					replyPending = false;
				return SI_SUCCESS;
			}
		}

		public static int SI_FlushBuffers(IntPtr handle, byte flushTransmit, byte flushReceive)
		{
			lock (sync)
			{
				if (!IsOpen(handle))
					return SI_INVALID_HANDLE;
				if (flushTransmit != 0)
					written.Clear();
				if (flushReceive != 0)
				{
					rx.Clear();
					replyPending = false;
				}
				return SI_SUCCESS;
			}
		}

		public static int SI_Write(IntPtr handle, byte[] buffer, uint bytesToWrite, ref uint bytesWritten, IntPtr overlapped)
		{
			lock (sync)
			{
				if (!IsOpen(handle))
					return SI_INVALID_HANDLE;
				bytesWritten = bytesToWrite;
				byte[] bytes = buffer.Take((int)bytesToWrite).ToArray();
				if (!commandMode && Encoding.ASCII.GetString(bytes) == "+++")
				{
					commandMode = true;
					written.Clear();
					rx.AddRange(Encoding.ASCII.GetBytes("OK\r"));
					return SI_SUCCESS;
				}
				written.AddRange(bytes);
				if (commandMode)
					RunAtCommands();
				else
					RunFrames();
				return SI_SUCCESS;
			}
		}

		static void RunAtCommands()
		{
			int end;
			while (commandMode && (end = written.IndexOf((byte)'\r')) >= 0)
			{
				string line = Encoding.ASCII.GetString(written.GetRange(0, end).ToArray()).Trim().ToUpperInvariant();
				written.RemoveRange(0, end + 1);
				if (!line.StartsWith("AT"))
					continue;
				if (line.StartsWith("ATCH"))
					channel = line.Substring(4);
				if (line == "ATCN")
					commandMode = false;
				rx.AddRange(Encoding.ASCII.GetBytes("OK\r"));
			}
		}

		/// <summary>Takes the complete frames written so far (AA, L, FF − L, L bytes, checksum, BB).</summary>
		static void RunFrames()
		{
			while (true)
			{
				int start = written.IndexOf(0xAA);
				if (start < 0) { written.Clear(); return; }
				written.RemoveRange(0, start);
				if (written.Count < 3)
					return;
				int length = written[1];
				if (length + written[2] != 0xFF) { written.RemoveAt(0); continue; }
				if (written.Count < length + 5)
					return;
				byte[] frame = written.GetRange(0, length + 5).ToArray();
				written.RemoveRange(0, length + 5);
				if (frame[length + 4] != 0xBB)
					continue;
				byte[] payload = frame.Skip(3).Take(length).ToArray();
				if (channel == DtrChannel && length >= 3)
				{
					ushort number = (ushort)(payload[0] << 8 | payload[1]);
					StandInUnit unit = heardUnits.FirstOrDefault(u => u.Number == number);
					if (unit != null)
						QueueReply(unit.Handle(payload[2], payload.Skip(3).ToArray()));
				}
				else if (channel == GistChannel)
					GistAnswer(frame, payload);
			}
		}

		static void QueueReply(byte[] reply)
		{
			rx.Clear();
			rx.AddRange(reply);
			replyPending = true;
		}

		/// <summary>The GIST logger: ping, set time and read time, on the GIST channel.</summary>
		static void GistAnswer(byte[] frame, byte[] payload)
		{
			switch (payload[0])
			{
				case 0xFB:
					rx.AddRange(frame);
					rx.Add(0xBA);
					break;
				case 0x37:
					byte[] d = payload.Skip(1).ToArray();
					gistClockOffset = new DateTime(2000 + d[5], d[4], d[3], d[2], d[1], d[0]) - DateTime.Now;
					rx.Add(0xA1);
					break;
				case 0x36:
					DateTime t = DateTime.Now + gistClockOffset;
					rx.AddRange(frame);
					rx.AddRange(new byte[] { 0xAB, (byte)t.Second, (byte)t.Minute, (byte)t.Hour, (byte)t.Day, (byte)t.Month, (byte)(t.Year - 2000) });
					break;
			}
		}
	}
}
