using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using InTheHand.Bluetooth;
using Stubs;
using Xunit;

namespace depthMonitorPC.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Reads a private number box's value by its field name.
		/// </summary>
		static decimal Value(Form form, string numeric)
		{
			return App.Field<NumericUpDown>(form, numeric).Value;
		}

		/// <summary>
		/// Single throws unless exactly one menu window is open after the click.
		/// </summary>
		static FormMenu OpenMenu(FormPpal form)
		{
			App.Click(form, "btnMenu");
			return Application.OpenForms.OfType<FormMenu>().Single();
		}

		[Fact]
		public void TheDtrMenuShowsTheUnitsSettingsAndSendsThemAfterYes()
		{
			bool gist = Properties.Settings.Default.GIST;
			FormPpal form = App.Start("19");
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 19 - Truck 19")));
			StandInUnit unit = App.UsbUnit(19);
			FormMenu menu = OpenMenu(form);
			// The main Menu button stays disabled while the menu is open and is enabled again when
			// it closes.
			Assert.False(form.btnMenu.Enabled);
			// Waiting for the firmware label and the gain confirms the menu has read the unit's
			// settings.
			Assert.True(App.WaitFor(() => App.Field<Label>(menu, "lblFirmware").Text == "2.15" && Value(menu, "numGainTension") == 2.5m));
			Assert.StartsWith("Truck 19", App.Field<TextBox>(menu, "txtboxName").Text);
			Assert.Equal(new[] { 12m, 1000m, 35m }, new[] { Value(menu, "numMultiplier"), Value(menu, "numDivider"), Value(menu, "numOffset") });
			Assert.False(App.Field<Button>(menu, "btnSaveDTRNumber").Enabled);

			App.Field<TextBox>(menu, "txtboxName").Text = "Camion Norte";
			App.Answer("OK");
			App.Click(menu, "btnSaveDTRName");
			Assert.True(App.WaitFor(() => App.DialogShown("Name changed successfully.")));
			// The unit stores the name as ASCII bytes padded with NULs, which are trimmed here.
			Assert.Equal("Camion Norte", Encoding.ASCII.GetString(unit.Name).TrimEnd('\0'));

			App.Field<NumericUpDown>(menu, "numMultiplier").Value = 20;
			App.Field<NumericUpDown>(menu, "numDivider").Value = 2000;
			App.Field<NumericUpDown>(menu, "numOffset").Value = -15;
			App.Field<NumericUpDown>(menu, "numGainTension").Value = 3.25m;
			App.Answer("Yes", "Yes", "Yes", "Yes");
			foreach (string send in new[] { "btnMultiplier", "btnDivider", "btnOffset", "btnGainTension" })
				App.Click(menu, send);
			// GainAN575[3] differing from 0x81 shows that the gain reached the unit.
			Assert.True(App.WaitFor(() => unit.Multiplier == 20 && unit.Divider == 2000 && unit.Offset == -15 && unit.GainAN575[3] != 0x81));

			// Toggling the GIST box writes the setting at once, before the menu closes.
			App.Field<CheckBox>(menu, "cbGIST").Checked = !gist;
			Assert.Equal(!gist, Properties.Settings.Default.GIST);
			menu.Close();
			Assert.True(form.btnMenu.Enabled);

			menu = OpenMenu(form);
			// Reopening reads the new values back from the unit.
			Assert.True(App.WaitFor(() => Value(menu, "numGainTension") == 3.25m && App.Field<TextBox>(menu, "txtboxName").Text.StartsWith("Camion Norte")));
			Assert.Equal(new[] { 20m, 2000m, -15m }, new[] { Value(menu, "numMultiplier"), Value(menu, "numDivider"), Value(menu, "numOffset") });
			// A multiplier typed beyond one byte goes out as the largest one.
			App.Type(App.Field<NumericUpDown>(menu, "numMultiplier"), "300");
			App.Answer("Yes");
			App.Click(menu, "btnMultiplier");
			Assert.True(App.WaitFor(() => unit.Multiplier == 255));
			App.CloseAll();

			// A fresh start loads the toggled setting into flagGISTPresent.
			App.Start();
			Assert.Equal(!gist, FormPpal.flagGISTPresent);
			Properties.Settings.Default.GIST = gist;
			Properties.Settings.Default.Save();
			App.CloseAll();
		}

		[Fact]
		public void ADwmtMenuShowsWheelAndEncoderFactorsAndSetDepthSendsCounts()
		{
			FormPpal form = App.Start(null, "EW-10032");
			Assert.True(App.WaitFor(() => FormPpal.device == FormPpal.DEVICE_TYPE_DWMT && FormPpal.wheelFactor > 0));
			FormMenu menu = OpenMenu(form);
			Assert.Equal("Wheel Factor", App.Field<Label>(menu, "lblMultiplier").Text);
			// On a DWMT the multiplier and divider boxes show the wheel factor 0.5 and 1000, and
			// groupBox2 is disabled.
			Assert.Equal(0.5m, Value(menu, "numMultiplier"));
			Assert.Equal(1000m, Value(menu, "numDivider"));
			Assert.False(App.Field<GroupBox>(menu, "groupBox2").Enabled);
			Assert.True(App.WaitFor(() => App.Field<Label>(menu, "lblFirmware").Text == "1.2"));
			menu.Close();

			App.WhenOpen<FormSendDepth>(send =>
			{
				App.Field<NumericUpDown>(send, "numDepth").Value = 12.5m;
				App.Click(send, "btnSend");
			});
			App.Click(form, "btnSetDepth");
			App.Rethrow();
			StandInUnit unit = App.BleUnit("EW-10032");
			// Set depth sends counts: 12.5 * 1000 / 0.5 = 25000, and the label shows 12.50.
			Assert.True(App.WaitFor(() => unit.Pulses == 25000 && App.Field<Label>(form, "lblDepthValue").Text == "12.50"));
			App.CloseAll();
		}

		[Fact]
		public void SetDepthSendsTheDepthThatTheDtrThenReports()
		{
			FormPpal form = App.Start("20");
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 20")));
			App.WhenOpen<FormSendDepth>(send =>
			{
				App.Field<NumericUpDown>(send, "numDepth").Value = 1500;
				App.Click(send, "btnSend");
			});
			App.Click(form, "btnSetDepth");
			App.Rethrow();
			Label depth = App.Field<Label>(form, "lblDepthValue");
			Assert.True(App.WaitFor(() => float.Parse(depth.Text) >= 1500 && float.Parse(depth.Text) < 1501));
			Assert.True(App.WaitFor(() => float.Parse(depth.Text) > 1500.1f));
			App.CloseAll();
		}

		[Fact]
		public void SendCurrentTimeSetsTheUnitsClock()
		{
			FormPpal form = App.Start("21");
			// Clearing flagGISTPresent after the start skips the GIST question, so the single OK
			// answers the sync box.
			FormPpal.flagGISTPresent = false;
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 21")));
			App.Answer("OK");
			App.Click(form, "btnSendTime");
			Assert.True(App.WaitFor(() => App.DialogShown("DTR Synchronized.")));
			// The unit's clock must fall between 1 s before and 5 s after now.
			Assert.InRange((DateTime.Now - App.UsbUnit(21).Clock).TotalSeconds, -1, 5);
			App.CloseAll();
		}

		[Fact]
		public void TheGistSyncSetsTheLoggersTimeAndReturnsTheRadioToTheDtrChannel()
		{
			bool gist = Properties.Settings.Default.GIST;
			FormPpal form = App.Start("22");
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 22")));
			FormMenu menu = OpenMenu(form);
			// With GIST checked in the menu, Send Time asks whether to sync GIST-M, and Yes opens
			// the sync window.
			App.Field<CheckBox>(menu, "cbGIST").Checked = true;
			menu.Close();
			App.Answer("Yes");
			App.Click(form, "btnSendTime");
			Assert.True(App.WaitFor(() => Application.OpenForms.OfType<FormSyncGist>().Any()));
			Assert.True(App.DialogShown("DTR Synchronized, Do you want to sync GIST-M?"));
			FormSyncGist sync = Application.OpenForms.OfType<FormSyncGist>().First();
			App.Answer("OK");
			App.Click(sync, "btnSynchronizeGIST");
			Assert.True(App.DialogShown("GIST Synchronization sent successfully."));
			// The sync window closes itself once the sync is sent.
			Assert.True(sync.IsDisposed);
			float depth = FormPpal.depth;
			// Depth keeps rising after the sync, showing that readings from the DTR resume.
			Assert.True(App.WaitFor(() => FormPpal.depth > depth + 0.1f));
			Properties.Settings.Default.GIST = gist;
			Properties.Settings.Default.Save();
			App.CloseAll();
		}

		[Fact]
		public void SimulatingOnThePcMovesTheDepthWithNoUnit()
		{
			FormPpal form = App.Start();
			App.Field<ToolStripMenuItem>(form, "simulateDepthOnPCToolStripMenuItem").PerformClick();
			FormSimulacionPC simulation = Application.OpenForms.OfType<FormSimulacionPC>().Single();
			App.Field<NumericUpDown>(simulation, "numSpeed").Value = 60;
			// Moving up at speed 60 is expected to show an up arrow with -60.0 and a depth below
			// -0.5.
			App.Field<RadioButton>(simulation, "rbUp").Checked = true;
			App.Click(simulation, "btnStartSimulation");
			Label speed = App.Field<Label>(form, "lblSpeedValue");
			Assert.True(App.WaitFor(() => speed.Text == "\u2B06 -60.0" && float.Parse(App.Field<Label>(form, "lblDepthValue").Text) < -0.5f));
			App.Click(simulation, "btnStop");
			// After a 300 ms settle, depth must not change over the next 500 ms.
			App.Pump(300);
			float held = FormPpal.depth;
			App.Pump(500);
			Assert.Equal(held, FormPpal.depth);
			Assert.Equal("0.0", speed.Text);
			App.CloseAll();
		}

		[Fact]
		public void RemovingAnIdDropsEveryEntryWithIt()
		{
			DeviceManager manager = new DeviceManager();
			// Two entries share Id 7; RemoveDevice(7) must drop both, leaving only 8.
			manager.AddDevice(new DepthDevice(7, false));
			manager.AddDevice(new DepthDevice(8, false));
			manager.AddDevice(new DepthDevice(7, false));
			manager.RemoveDevice(7);
			var left = App.Field<System.Collections.Generic.List<DepthDevice>>(manager, "devices");
			Assert.Equal(new[] { 8 }, left.Select(d => d.Id));
		}
	}
}
