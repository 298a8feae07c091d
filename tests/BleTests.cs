using System;
using System.Linq;
using System.Windows.Forms;
using InTheHand.Bluetooth;
using Stubs;
using Windows.Devices.Bluetooth.Advertisement;
using Xunit;

namespace depthMonitorPC.Tests
{
	public class BleTests
	{
		/// <summary>
		/// Compares by each item's ToString, the text the list shows.
		/// </summary>
		static bool Listed(FormPpal form, string item)
		{
			return App.Field<ComboBox>(form, "cbDTRList").Items.Cast<object>().Any(i => i.ToString() == item);
		}

		/// <summary>
		/// Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the handler
		/// is called directly, as a user's pick would trigger it.
		/// </summary>
		static void Choose(FormPpal form, string item)
		{
			ComboBox list = App.Field<ComboBox>(form, "cbDTRList");
			list.SelectedIndex = list.FindStringExact(item);
			App.Call(form, "cbDTRList_SelectionChangeCommitted", list, EventArgs.Empty);
		}

		[Fact]
		public void AdvertisersJoinTheListConnectByNotificationAndLeaveWhenSilent()
		{
			FormPpal form = App.Start("32", "DTR-31,EW-10026");
			Assert.True(App.WaitFor(() => Listed(form, "DTR-31") && Listed(form, "DWMT-26") && Listed(form, "DTR-32")));

			Choose(form, "DTR-31");
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 31 - Truck 31") && form.firmware == 2.15f));
			RemoteGattServer gatt = App.Field<RemoteGattServer>(form, "gattUsed");
			Assert.True(gatt.IsConnected);
			var watcher = App.Field<BluetoothLEAdvertisementWatcher>(form, "bleWatcher");
			// While a BLE unit is connected, the advertisement watcher is expected to be stopped;
			// it restarts after switching to a USB unit.
			Assert.Equal(BluetoothLEAdvertisementWatcherStatus.Stopped, watcher.Status);

			Choose(form, "DTR-32");
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 32 - Truck 32")));
			// Leaving for a USB unit disconnects the BLE server and clears the shared
			// characteristic.
			Assert.False(gatt.IsConnected);
			Assert.Null(FormPpal.characteristicUsed);
			Assert.True(App.WaitFor(() => watcher.Status == BluetoothLEAdvertisementWatcherStatus.Started, 3000));

			// Dropping DTR-31 from the advertised names makes it fall silent; the 25 s wait gives
			// the program time to remove it, while DWMT-26 keeps advertising and stays listed.
			Environment.SetEnvironmentVariable("STANDIN_BLE_NAMES", "EW-10026");
			Assert.True(App.WaitFor(() => !Listed(form, "DTR-31"), 25000));
			Assert.True(Listed(form, "DWMT-26"));
			App.CloseAll();
		}

		[Fact]
		public void DwmtReadingsComeFromPulsesAndFactors()
		{
			FormPpal form = App.Start(null, "EW-10027");
			Assert.True(App.WaitFor(() => FormPpal.device == FormPpal.DEVICE_TYPE_DWMT && form.Text.Contains("DWMT 27")));
			StandInUnit unit = App.BleUnit("EW-10027");
			unit.Pulses = 20000;
			unit.PulsesPerFrame = 100;
			Label depth = App.Field<Label>(form, "lblDepthValue");
			Assert.True(App.WaitFor(() => float.Parse(depth.Text) > 10f));
			Assert.True(App.WaitFor(() => App.Field<Label>(form, "lblSpeedValue").Text == "\u2B07 15.0"));
			Assert.Equal("Battery Voltage: 60%", App.Field<Label>(form, "lblBattery").Text);
			// With a DWMT selected, the tension group and the time and relay buttons are expected
			// to be disabled, and depth simulation enabled.
			Assert.False(App.Field<GroupBox>(form, "gbTension").Enabled);
			Assert.True(App.Field<ToolStripMenuItem>(form, "simulateDepthToolStripMenuItem").Enabled);
			Assert.False(App.Field<Button>(form, "btnSendTime").Enabled);
			Assert.False(App.Field<Button>(form, "btnRelay").Enabled);
			App.CloseAll();
		}

		[Fact]
		public void SimulatingDepthMovesTheUnitAndClosingKeepsTheDepth()
		{
			FormPpal form = App.Start(null, "EW-10028");
			Assert.True(App.WaitFor(() => FormPpal.device == FormPpal.DEVICE_TYPE_DWMT && FormPpal.wheelFactor > 0));
			App.Field<ToolStripMenuItem>(form, "simulateDepthToolStripMenuItem").PerformClick();
			FormSimulation simulation = App.Field<FormSimulation>(form, "formSimulation");
			App.Field<NumericUpDown>(simulation, "numSpeed").Value = 20;
			App.Click(simulation, "btnStartSimulation");
			Label speed = App.Field<Label>(form, "lblSpeedValue");
			Assert.True(App.WaitFor(() => FormPpal.simulandoDepth && speed.Text.StartsWith("\u2B07 ") && Math.Abs(FormPpal.speed - 20) < 0.2f));
			float depth = FormPpal.depth;
			// Depth must rise by more than 0.3 while simulating.
			Assert.True(App.WaitFor(() => FormPpal.depth > depth + 0.3f));

			App.Click(simulation, "btnStop");
			Assert.True(App.WaitFor(() => speed.Text == "0.0"));

			// Closing the simulation asks whether to write the simulated depth into the device;
			// both queued answers are Yes.
			App.Answer("Yes", "Yes");
			simulation.Close();
			StandInUnit unit = App.BleUnit("EW-10028");
			Assert.True(App.WaitFor(() => !FormPpal.simulandoDepth));
			Assert.True(App.DialogShown("Do you want to set the simulation depth in the device?"));
			Assert.Equal(0, unit.PulsesPerFrame);
			// The unit's count, converted at 0.5 per 1000 counts, must match the shown depth to
			// within 0.1, with the frame pulses back at 0.
			Assert.InRange(unit.Pulses * 0.5 / 1000, FormPpal.depth - 0.1, FormPpal.depth + 0.1);
			App.CloseAll();
		}

		[Fact]
		public void BleRepliesAreTakenOnlyWhileAwaitedAndEndAtTheAck()
		{
			FormPpal form = UsbTests.Idle();
			// The reply buffer is fetched once and read again later, so the handler is expected to
			// write into this same array.
			byte[] reply = App.Field<byte[]>(form, "datoRespuesta");
			Action<byte[]> notify = bytes => App.Call(form, "Characteristic_CharacteristicValueChanged", null, new GattCharacteristicValueChangedEventArgs(bytes));
			FormPpal.contador1ms = 0;

			// Bytes arriving while no reply is awaited are dropped, so the length stays 0.
			notify(new byte[] { 0x01, 0xAB });
			Assert.Equal(0, App.Field<int>(form, "lengthRespuesta"));

			FormPpal.esperandoRespuestaBLE = true;
			// Once a reply is awaited, the first chunk is copied to the start of the buffer.
			notify(new byte[] { 0xAA, 0x05, 0x00 });
			Assert.Equal(new byte[] { 0xAA, 0x05, 0x00 }, reply.Take(3));

			// The second chunk adds bytes up to 0xAB: 3 + 3 gives a length of 6, and the trailing
			// 0x55 is not counted; the reply is then flagged as received and waiting ends.
			notify(new byte[] { 0x10, 0x27, 0xAB, 0x55 });
			Assert.Equal(6, App.Field<int>(form, "lengthRespuesta"));
			Assert.True(App.Field<bool>(form, "flagRespuestaRecibida"));
			Assert.False(FormPpal.esperandoRespuestaBLE);
			App.CloseAll();
		}
	}
}
