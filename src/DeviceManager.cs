using System.Collections.Generic;

namespace depthMonitorPC
{
    public class DeviceManager
    {
        // A list to hold the DepthDevice objects
        private List<DepthDevice> devices = new List<DepthDevice>();

        // Method to add a new DepthDevice to the list
        public void AddDevice(DepthDevice device)
        {
            devices.Add(device);
        }

        // Method to remove a DepthDevice from the list
        public void RemoveDevice(int id)
        {
            // Removes every device with this id, since AddDevice accepts duplicates. An unknown id
            // leaves the list unchanged.
            devices.RemoveAll(d => d.Id == id);
        }
    }
}
