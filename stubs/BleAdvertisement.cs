// Stand-in for Windows' BLE advertisement watcher (Windows.Devices.Bluetooth.Advertisement),
// which does not exist off Windows, and there is no radio here. The units that advertise are
// named in STANDIN_BLE_NAMES, e.g. "DTR-31,EW-10025": "DTR-n" is a DTR unit and "EW-n" a DWMT
// unit (Stubs.StandInUnit), each at its own fixed address. While started, the watcher raises
// Received about once a second for each of them, off the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Windows.Foundation
{
	public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Devices.Bluetooth
{
	public enum BluetoothError { Success }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
	using Windows.Foundation;

	public enum BluetoothLEScanningMode { Active }

	public enum BluetoothLEAdvertisementWatcherStatus { Created, Started, Stopped }

	public class BluetoothLEAdvertisement
	{
		public string LocalName { get; set; }
	}

	public class BluetoothLEAdvertisementReceivedEventArgs
	{
		public BluetoothLEAdvertisement Advertisement { get; set; }
		public ulong BluetoothAddress { get; set; }
	}

	public class BluetoothLEAdvertisementWatcherStoppedEventArgs
	{
		public BluetoothError Error { get; set; }
	}

	public class BluetoothLEAdvertisementWatcher
	{
		Thread advertising;

		public BluetoothLEScanningMode ScanningMode { get; set; }
		public BluetoothLEAdvertisementWatcherStatus Status { get; private set; } = BluetoothLEAdvertisementWatcherStatus.Created;
		public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;
		public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> Stopped;

		public void Start()
		{
			Status = BluetoothLEAdvertisementWatcherStatus.Started;
			advertising = new Thread(Advertise) { IsBackground = true };
			advertising.Start();
		}

		public void Stop()
		{
			Status = BluetoothLEAdvertisementWatcherStatus.Stopped;
			advertising = null;
			Stopped?.Invoke(this, new BluetoothLEAdvertisementWatcherStoppedEventArgs { Error = BluetoothError.Success });
		}

		void Advertise()
		{
			while (advertising == Thread.CurrentThread)
			{
				foreach (string name in AdvertisedNames())
				{
					if (advertising != Thread.CurrentThread)
						return;
					Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs
					{
						Advertisement = new BluetoothLEAdvertisement { LocalName = name },
						BluetoothAddress = AddressOf(name)
					});
				}
				Thread.Sleep(1000);
			}
		}

		/// <summary>The names in STANDIN_BLE_NAMES.</summary>
		internal static IEnumerable<string> AdvertisedNames()
		{
			return (Environment.GetEnvironmentVariable("STANDIN_BLE_NAMES") ?? "")
				.Split(',').Select(n => n.Trim()).Where(n => n != "").ToList();
		}

		/// <summary>A fixed address for each name: D7… for a DTR, E7… for a DWMT, then the number.</summary>
		internal static ulong AddressOf(string name)
		{
			string[] parts = name.Split('-');
			ulong number = parts.Length > 1 && ulong.TryParse(parts[1], out ulong n) ? n : 0;
			return (name.StartsWith("EW", StringComparison.OrdinalIgnoreCase) ? 0xE70000000000UL : 0xD70000000000UL) + number;
		}
	}
}
