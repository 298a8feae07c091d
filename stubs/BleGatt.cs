// Stand-in for InTheHand.Bluetooth (32feet.NET's BLE library), which is not served here, and
// for the BLE link to a unit, since there is no radio. A device is found by the address that
// the advertisement stand-in gave its name; its GATT server has one serial service (FFE0)
// whose one characteristic (FFE1) carries both ways. Once notifying, the unit (Stubs.StandInUnit)
// sends its data frames in chunks of at most 20 bytes off the UI thread; command frames written
// to the characteristic are put back together, and the reply is notified after the write.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Stubs;
using Windows.Devices.Bluetooth.Advertisement;

namespace InTheHand.Bluetooth
{
	public static class Bluetooth
	{
		public static Task<bool> GetAvailabilityAsync()
		{
			return Task.FromResult(true);
		}
	}

	public struct BluetoothUuid
	{
		readonly ushort shortId;

		BluetoothUuid(ushort shortId)
		{
			this.shortId = shortId;
		}

		public static BluetoothUuid FromShortId(ushort shortId)
		{
			return new BluetoothUuid(shortId);
		}

		internal ushort ShortId { get { return shortId; } }
	}

	public class BluetoothDevice
	{
		static readonly Dictionary<string, StandInUnit> units = new Dictionary<string, StandInUnit>();

		public string Id { get; private set; }
		public RemoteGattServer Gatt { get; private set; }

		/// <summary>The unit behind an advertised name, kept for the whole run.</summary>
		internal static StandInUnit UnitNamed(string name)
		{
			lock (units)
			{
				if (!units.ContainsKey(name))
				{
					bool dwmt = name.StartsWith("EW", StringComparison.OrdinalIgnoreCase);
					units[name] = new StandInUnit(ushort.Parse(name.Split('-')[1]), dwmt);
				}
				return units[name];
			}
		}

		/// <summary>Finds an advertising unit by its address, written in hexadecimal; null if none.</summary>
		public static Task<BluetoothDevice> FromIdAsync(string id)
		{
			ulong address = Convert.ToUInt64(id, 16);
			string name = BluetoothLEAdvertisementWatcher.AdvertisedNames().FirstOrDefault(n => BluetoothLEAdvertisementWatcher.AddressOf(n) == address);
			BluetoothDevice device = null;
			if (name != null)
				device = new BluetoothDevice { Id = id, Gatt = new RemoteGattServer(UnitNamed(name)) };
			return Task.FromResult(device);
		}
	}

	public class RemoteGattServer
	{
		internal readonly StandInUnit Unit;
		readonly GattCharacteristic serial;

		internal RemoteGattServer(StandInUnit unit)
		{
			Unit = unit;
			serial = new GattCharacteristic(this);
		}

		public bool IsConnected { get; private set; }

		public Task ConnectAsync()
		{
			IsConnected = true;
			return Task.CompletedTask;
		}

		public void Disconnect()
		{
			IsConnected = false;
			serial.StopNotificationsAsync();
		}

		public Task<GattService> GetPrimaryServiceAsync(BluetoothUuid service)
		{
			if (!IsConnected)
				throw new InvalidOperationException("GATT server not connected.");
			return Task.FromResult(service.ShortId == 0xFFE0 ? new GattService(serial) : null);
		}
	}

	public class GattService
	{
		readonly GattCharacteristic serial;

		internal GattService(GattCharacteristic serial)
		{
			this.serial = serial;
		}

		public Task<GattCharacteristic> GetCharacteristicAsync(BluetoothUuid characteristic)
		{
			return Task.FromResult(characteristic.ShortId == 0xFFE1 ? serial : null);
		}
	}

	public class GattCharacteristicValueChangedEventArgs : EventArgs
	{
		public GattCharacteristicValueChangedEventArgs(byte[] value)
		{
			Value = value;
		}

		public byte[] Value { get; private set; }
	}

	public class GattCharacteristic
	{
		const int ChunkSize = 20;
		readonly RemoteGattServer server;
		readonly List<byte> written = new List<byte>();
		readonly Queue<(DateTime due, byte[] reply)> replies = new Queue<(DateTime, byte[])>();
		Thread notifying;

		internal GattCharacteristic(RemoteGattServer server)
		{
			this.server = server;
		}

		public event EventHandler<GattCharacteristicValueChangedEventArgs> CharacteristicValueChanged;

		public Task StartNotificationsAsync()
		{
			if (!server.IsConnected)
				throw new InvalidOperationException("GATT server not connected.");
			server.Unit.Advance();
			notifying = new Thread(Notify) { IsBackground = true };
			notifying.Start();
			return Task.CompletedTask;
		}

		public Task StopNotificationsAsync()
		{
			notifying = null;
			return Task.CompletedTask;
		}

		/// <summary>Feeds the unit; a whole command frame gets its reply notified 20 ms later.</summary>
		public Task WriteValueWithoutResponseAsync(byte[] value)
		{
			if (!server.IsConnected)
				throw new InvalidOperationException("GATT server not connected.");
			lock (written)
			{
				written.AddRange(value);
				int start = written.IndexOf(0xAA);
				if (start < 0)
					written.Clear();
				else
					written.RemoveRange(0, start);
				if (written.Count >= 3 && written.Count >= written[1] + 5)
				{
					byte[] frame = written.GetRange(0, written[1] + 5).ToArray();
					written.Clear();
					if (frame[1] >= 3 && frame[frame.Length - 1] == 0xBB)
					{
						byte[] reply = server.Unit.Handle(frame[5], frame.Skip(6).Take(frame[1] - 3).ToArray());
						lock (replies)
							replies.Enqueue((DateTime.UtcNow.AddMilliseconds(20), reply));
					}
				}
			}
			return Task.CompletedTask;
		}

		void Notify()
		{
			while (notifying == Thread.CurrentThread && server.IsConnected)
			{
				foreach (byte[] frame in server.Unit.Advance())
					Send(frame);
				byte[] reply = null;
				lock (replies)
					if (replies.Count > 0 && replies.Peek().due <= DateTime.UtcNow)
						reply = replies.Dequeue().reply;
				if (reply != null)
					Send(reply);
				Thread.Sleep(5);
			}
		}

		void Send(byte[] bytes)
		{
			for (int offset = 0; offset < bytes.Length; offset += ChunkSize)
			{
				byte[] chunk = bytes.Skip(offset).Take(ChunkSize).ToArray();
				try
				{
					CharacteristicValueChanged?.Invoke(this, new GattCharacteristicValueChangedEventArgs(chunk));
				}
				catch (Exception ex)
				{
					Console.WriteLine("Stand-in BLE notification handler failed: " + ex);
				}
			}
		}
	}
}
