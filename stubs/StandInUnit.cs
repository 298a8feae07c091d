// Stand-in for a wireline unit: a DTR (depth/tension recorder) or a DWMT (wireless wheel
// encoder). There is no unit here, so this class plays one for the USB radio stand-in (SIUSBXP)
// and the BLE stand-in (InTheHand.Bluetooth): it keeps its own state, runs on its own 200 ms
// clock and answers each command from that state, as ../shared/unit-protocol.md reads the
// program's decoders.
using System;
using System.Collections.Generic;
using System.Text;

namespace Stubs
{
	public class StandInUnit
	{
		public const int FramePeriodMs = 200;
		const byte Ack = 0xAB;

		public readonly bool IsDwmt;
		public readonly bool HasSdCard;
		public ushort Number;
		public byte[] Name = new byte[20];
		public byte Multiplier = 12;
		public short Divider = 1000;
		public short Offset = 35;
		public byte[] GainAN575 = ToAN575(2.5f);
		public float WheelFactor = 0.5f;
		public short EncoderFactor = 1000;
		public short LTA, HTA, HDA, LTW, HTW, TDW, BDW, HDW;
		public int TDA, BDA;
		public bool AlarmsOn, RelayOpen, Silenced, Logging;
		public byte SdFileNumber;
		public DateTime Clock;

		public float Depth;
		public float SpeedMetresPerMinute = 10f;
		public float Tension;
		public int Pulses, PulsesPerFrame, LastPulseDelta;
		uint hundredths;
		byte flags;
		readonly Queue<float> tensionLast5s = new Queue<float>();
		DateTime nextStep;

		public StandInUnit(ushort number, bool isDwmt, bool hasSdCard = true)
		{
			Number = number;
			IsDwmt = isDwmt;
			HasSdCard = hasSdCard;
			Encoding.ASCII.GetBytes((isDwmt ? "Encoder " : "Truck ") + number).CopyTo(Name, 0);
			Clock = DateTime.Now;
			// Each unit keeps its own phase, so units on one radio do not send at the same moment.
			nextStep = DateTime.UtcNow.AddMilliseconds(number * 53 % FramePeriodMs);
		}

		/// <summary>Runs the unit's clock up to now and returns the data frames it sent meanwhile.</summary>
		public List<byte[]> Advance()
		{
			List<byte[]> frames = new List<byte[]>();
			lock (this)
			{
				DateTime now = DateTime.UtcNow;
				if ((now - nextStep).TotalSeconds > 60)
					nextStep = now;
				while (nextStep <= now)
				{
					Step();
					frames.Add(IsDwmt ? DwmtFrame() : DtrFrame());
					nextStep = nextStep.AddMilliseconds(FramePeriodMs);
				}
			}
			return frames;
		}

		void Step()
		{
			hundredths += FramePeriodMs / 10;
			if (IsDwmt)
			{
				Pulses += PulsesPerFrame;
				LastPulseDelta = PulsesPerFrame;
			}
			else
			{
				Depth += SpeedMetresPerMinute * FramePeriodMs / 60000f;
				Tension = (float)(1500 + 200 * Math.Sin(2 * Math.PI * hundredths / 2000.0));
			}
			tensionLast5s.Enqueue(Tension);
			if (tensionLast5s.Count > 25)
				tensionLast5s.Dequeue();

			byte tripped = 0;
			if (AlarmsOn)
			{
				float depthOrCounts = IsDwmt ? Pulses : Depth;
				if (LTA != 0 && Tension < LTA) tripped |= 2;
				if (HTA != 0 && Tension > HTA) tripped |= 4;
				if (TDA != 0 && depthOrCounts < TDA) tripped |= 8;
				if (BDA != 0 && depthOrCounts > BDA) tripped |= 16;
				if (HDA != 0 && Math.Abs(Tension - tensionLast5s.Peek()) > HDA) tripped |= 32;
				if ((tripped & 38) != 0 && (flags & 38) == 0)
					RelayOpen = true;
				if ((tripped & ~flags) != 0)
					Silenced = false;
			}
			flags = (byte)((AlarmsOn ? 1 : 0) | tripped | (RelayOpen ? 64 : 0));
		}

		byte[] DtrFrame()
		{
			byte status1 = (byte)((Logging ? 1 : 0) | (HasSdCard ? 0x30 : 0x20));
			List<byte> f = new List<byte> { 0x42 };
			f.AddRange(BitConverter.GetBytes(Depth));
			f.AddRange(BitConverter.GetBytes(SpeedMetresPerMinute));
			f.AddRange(BitConverter.GetBytes((short)Math.Round(Tension)));
			f.AddRange(BitConverter.GetBytes(hundredths));
			f.Add(flags);
			f.Add(status1);
			f.Add(1);
			f.AddRange(BitConverter.GetBytes((ushort)(7.0 * 1024 / (5 * 3.127))));
			f.AddRange(BitConverter.GetBytes(Number));
			return Frame(f);
		}

		byte[] DwmtFrame()
		{
			List<byte> f = new List<byte> { 0x81 };
			f.AddRange(BigEndian(BitConverter.GetBytes(Pulses)));
			f.AddRange(BigEndian(BitConverter.GetBytes(LastPulseDelta)));
			f.AddRange(BitConverter.GetBytes(WheelFactor));
			f.AddRange(BigEndian(BitConverter.GetBytes((ushort)EncoderFactor)));
			f.AddRange(BigEndian(BitConverter.GetBytes(hundredths)));
			f.AddRange(BigEndian(BitConverter.GetBytes((ushort)(3.8 * 1024 / 5))));
			f.Add(flags);
			f.Add(0);
			f.Add(0);
			f.AddRange(BigEndian(BitConverter.GetBytes(Number)));
			return Frame(f);
		}

		/// <summary>AA, L, FF − L, payload, checksum, BB, with FF + payload + checksum ≡ 0 (mod 256).</summary>
		public static byte[] Frame(List<byte> payload)
		{
			byte sum = 0xFF;
			foreach (byte b in payload)
				sum += b;
			List<byte> frame = new List<byte> { 0xAA, (byte)payload.Count, (byte)(0xFF - payload.Count) };
			frame.AddRange(payload);
			frame.Add((byte)(0x100 - sum));
			frame.Add(0xBB);
			return frame.ToArray();
		}

		static byte[] BigEndian(byte[] littleEndian)
		{
			Array.Reverse(littleEndian);
			return littleEndian;
		}

		/// <summary>Carries out a command and returns the reply: its bytes, then the ACK.</summary>
		public byte[] Handle(byte cmd, byte[] data)
		{
			List<byte> reply = new List<byte>();
			lock (this)
			{
				switch (cmd)
				{
					case 0x82: reply.Add(IsDwmt ? (byte)1 : (byte)2); reply.Add(IsDwmt ? (byte)20 : (byte)15); break;
					case 0x24: reply.AddRange(Name); break;
					case 0x35: reply.Add(SdFileNumber); break;
					case 42: reply.Add(Multiplier); break;
					case 43: reply.AddRange(BitConverter.GetBytes(IsDwmt ? EncoderFactor : Divider)); break;
					case 0x34: reply.AddRange(BitConverter.GetBytes(Offset)); break;
					case 0x33: reply.AddRange(GainAN575); break;
					case (byte)'G': reply.AddRange(BitConverter.GetBytes(LTA)); break;
					case (byte)'H': reply.AddRange(BitConverter.GetBytes(HTA)); break;
					case (byte)'I': reply.AddRange(IsDwmt ? BitConverter.GetBytes(TDA) : BitConverter.GetBytes((short)TDA)); break;
					case (byte)'J': reply.AddRange(IsDwmt ? BigEndian(BitConverter.GetBytes(BDA)) : BitConverter.GetBytes((short)BDA)); break;
					case (byte)'K': reply.AddRange(BitConverter.GetBytes(HDA)); break;
					case (byte)'U': reply.AddRange(BitConverter.GetBytes(LTW)); break;
					case (byte)'V': reply.AddRange(BitConverter.GetBytes(HTW)); break;
					case (byte)'W': reply.AddRange(BitConverter.GetBytes(TDW)); break;
					case (byte)'X': reply.AddRange(BitConverter.GetBytes(BDW)); break;
					case (byte)'Y': reply.AddRange(BitConverter.GetBytes(HDW)); break;
					case (byte)'Z': reply.AddRange(BitConverter.GetBytes(TDA)); reply.AddRange(BitConverter.GetBytes(BDA)); break;
					default: Apply(cmd, data); break;
				}
			}
			reply.Add(Ack);
			return reply.ToArray();
		}

		void Apply(byte cmd, byte[] d)
		{
			switch (cmd)
			{
				case 33:
					if (HasSdCard && !Logging) { Logging = true; SdFileNumber++; }
					break;
				case 34: Logging = false; break;
				case 0x23: Array.Clear(Name, 0, 20); Array.Copy(d, Name, Math.Min(20, d.Length)); break;
				case 37: Number = BitConverter.ToUInt16(d, 0); break;
				case 39: Multiplier = d[0]; break;
				case 38: if (IsDwmt) EncoderFactor = BitConverter.ToInt16(d, 0); else Divider = BitConverter.ToInt16(d, 0); break;
				case 0x99: WheelFactor = BitConverter.ToSingle(d, 0); break;
				case 0x31: GainAN575 = (byte[])d.Clone(); break;
				case 0x32: Offset = BitConverter.ToInt16(d, 0); break;
				case (byte)'@': LTA = BitConverter.ToInt16(d, 0); break;
				case (byte)'A': HTA = BitConverter.ToInt16(d, 0); break;
				case (byte)'B': TDA = IsDwmt ? BitConverter.ToInt32(d, 0) : BitConverter.ToInt16(d, 0); break;
				case (byte)'C': BDA = IsDwmt ? BitConverter.ToInt32(d, 0) : BitConverter.ToInt16(d, 0); break;
				case (byte)'D': HDA = BitConverter.ToInt16(d, 0); break;
				case (byte)'P': LTW = BitConverter.ToInt16(d, 0); break;
				case (byte)'Q': HTW = BitConverter.ToInt16(d, 0); break;
				case (byte)'R': TDW = BitConverter.ToInt16(d, 0); break;
				case (byte)'S': BDW = BitConverter.ToInt16(d, 0); break;
				case (byte)'T': HDW = BitConverter.ToInt16(d, 0); break;
				case 0x45: AlarmsOn = true; break;
				case 0x46: AlarmsOn = false; RelayOpen = false; break;
				case 76: Silenced = true; break;
				case 78: RelayOpen = false; break;
				case 251:
					if (IsDwmt) Pulses = (int)BitConverter.ToUInt32(d, 0);
					else Depth = BitConverter.ToSingle(d, 0);
					break;
				case 45: if (IsDwmt) PulsesPerFrame = BitConverter.ToInt16(BigEndian((byte[])d.Clone()), 0); break;
				case 46: PulsesPerFrame = 0; break;
				case 0x37: Clock = new DateTime(2000 + d[5], d[4], d[3], d[2], d[1], d[0]); break;
			}
		}

		/// <summary>IEEE 754 little-endian bytes rearranged into the AN575 layout the unit stores.</summary>
		static byte[] ToAN575(float value)
		{
			byte[] b = BitConverter.GetBytes(value);
			bool negative = b[3] > 127;
			byte exponent = (byte)((b[3] << 1) | (b[2] >> 7));
			b[2] = (byte)((b[2] & 0x7F) | (negative ? 0x80 : 0));
			b[3] = exponent;
			return b;
		}
	}
}
