/*
 * Holds one monitored device's identity and Bluetooth data, and derives a display prefix and a
 * sub-number from the numeric id.
 */
using System;
using InTheHand.Bluetooth;


namespace depthMonitorPC
{
    public class DepthDevice
    {
        public string Name { get; set; }
        public string Prefix { get; set; }
        public int Id { get; set; }
        public int SubId { get; set; }
        public bool IsConnected { get; private set; } = false;
        public bool IsBLE { get; set; } = false;
        public BluetoothDevice BluetoothDevice { get; set; }
        public ulong BluetoothAddress { get; set; } = 0;
        public DateTime LastSeen { get; set; }
        public DepthDevice(int id, bool isBLE)
        {
            this.Id = id;
            this.IsBLE = isBLE;
            IsConnected = false;
            // Above 10000 this constructor leaves Prefix unset and SubId equal to the full Id.
            if (id <= 10000)
            {
                Prefix = "DTR";
            }
            this.SubId = this.Id;
        }
        public DepthDevice(int id, bool isBLE, BluetoothDevice bluetoothDevice)
        {
            this.Id = id;
            this.IsBLE = isBLE;
            this.BluetoothDevice = bluetoothDevice;
            IsConnected = false;
            // Passing false for isBLE here always throws.
            if (!isBLE)
                throw new ArgumentException("BluetoothDevice is only valid for BLE devices.", nameof(bluetoothDevice));
            // Ids above 10000 map to DWMT with the offset removed, so 10005 gives SubId 5; 10000
            // and below keep DTR with SubId equal to Id.
            if (id > 10000)
            {
                Prefix = "DWMT";
                SubId = Id - 10000;
            }
            else
            {
                Prefix = "DTR";
                SubId = Id;
            }
        }
    }
}
