using System;
using System.Windows.Forms;
using InTheHand.Bluetooth;
using Stubs;
using Xunit;

namespace depthMonitorPC.Tests
{
	public class AlarmTests
	{
		[Fact]
		public void AlarmPanelEnablesWarnsSilencesAndClosesTheRelay()
		{
			FormPpal form = App.Start("17");
			// Waiting for the unit number in the title and a firmware value keeps the test from
			// acting before the program has read the unit.
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 17") && form.firmware > 0));
			StandInUnit unit = App.UsbUnit(17);
			CheckBox enable = App.Field<CheckBox>(form, "cbEnableAlarm");
			Label warnings = App.Field<Label>(form, "lblAlertas");
			enable.Checked = true;
			Assert.True(App.WaitFor(() => unit.AlarmsOn && warnings.Text == "Alarms OK."));
			// After 1.5 s the box must still be checked, so enabling holds rather than flipping
			// back.
			App.Pump(1500);
			Assert.True(enable.Checked);

			// Both queued answers are Yes, so it doesn't matter which of the two boxes, relay or
			// silence, appears first.
			App.Answer("Yes", "Yes");
			unit.HTA = 1000;
			Assert.True(App.WaitFor(() => App.DialogShown("Relay Open: High Tension") && !unit.RelayOpen));
			Assert.True(App.DialogShown("Warning: High Tension\nDo you want to silence alarm on DTR?"));
			Assert.Equal("Warning: High Tension", warnings.Text);
			Assert.True(unit.Silenced);

			unit.Silenced = false;
			unit.RelayOpen = true;
			App.Answer("No");
			App.Click(form, "btnMute");
			App.Click(form, "btnRelay");
			Assert.True(App.WaitFor(() => unit.Silenced && !unit.RelayOpen));

			unit.HTA = 0;
			enable.Checked = false;
			Assert.True(App.WaitFor(() => !unit.AlarmsOn && warnings.Text == "Alarms Disabled."));
			App.CloseAll();
		}

		[Fact]
		public void ADwmtDepthAlarmSoundsFlashesAndAsks()
		{
			FormPpal form = App.Start(null, "EW-10030");
			Assert.True(App.WaitFor(() => FormPpal.device == FormPpal.DEVICE_TYPE_DWMT && form.firmware > 0));
			StandInUnit unit = App.BleUnit("EW-10030");
			// With 5000 counts against a bottom-depth limit of 2000, enabling alarms is expected
			// to raise the bottom-depth warning, which the queued Yes answers.
			unit.Pulses = 5000;
			unit.BDA = 2000;
			App.Answer("Yes");
			App.Field<CheckBox>(form, "cbEnableAlarm").Checked = true;
			Assert.True(App.WaitFor(() => App.DialogShown("Warning: Bottom Depth")));
			string date = App.Field<Label>(form, "lblDate").Text;
			// The date label's text must change within 3 s while the warning is active.
			Assert.True(App.WaitFor(() => App.Field<Label>(form, "lblDate").Text != date, 3000));
			Assert.Equal("Warning: Bottom Depth", App.Field<Label>(form, "lblAlertas").Text);
			App.CloseAll();
		}

		/// <summary>
		/// The ten limit fields in seeding order: the i-th gets 100*(i+1), so LTA is 100 and BDW,
		/// the last, is 1000.
		/// </summary>
		static readonly string[] limits = { "LTA", "HTA", "HDA", "TDA", "BDA", "LTW", "HTW", "HDW", "TDW", "BDW" };

		[Fact]
		public void TheAlarmMenuShowsTheUnitsLimitsAndSendsEachGroup()
		{
			FormPpal form = App.Start("18");
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 18") && form.firmware > 0));
			StandInUnit unit = App.UsbUnit(18);
			for (int i = 0; i < limits.Length; i++)
				SetLimit(unit, limits[i], 100 * (i + 1));

			App.WhenOpen<FormMenuAlarmas>(menu =>
			{
				// Waiting for numBDW to show 1000 confirms that the unit's limits have reached the
				// menu.
				Assert.True(App.WaitFor(() => App.Field<NumericUpDown>(menu, "numBDW").Value == 1000));
				for (int i = 0; i < limits.Length; i++)
				{
					Assert.Equal(100 * (i + 1), App.Field<NumericUpDown>(menu, "num" + limits[i]).Value);
					// Each field is then set to 50*(i+1), and the six send buttons carry the
					// groups out, each one asking for a Yes.
					App.Field<NumericUpDown>(menu, "num" + limits[i]).Value = 50 * (i + 1);
				}
				App.Answer("Yes", "Yes", "Yes", "Yes", "Yes", "Yes");
				foreach (string send in new[] { "btnTensionAlarm", "btnDiffAlarm", "btnDepthAlarm", "btnWinchTension", "btnWinchDiff", "btnWinchDepth" })
					App.Click(menu, send);
				Assert.True(App.WaitFor(() => unit.BDW == 500));
			});
			App.Click(form, "btnMenuAlarmas");
			App.Rethrow();
			for (int i = 0; i < limits.Length; i++)
				Assert.Equal(50 * (i + 1), GetLimit(unit, limits[i]));

			App.WhenOpen<FormMenuAlarmas>(menu =>
			{
				Assert.True(App.WaitFor(() => App.Field<NumericUpDown>(menu, "numHTA").Value == 100));
				// Limits typed beyond the unit's 16-bit range go out as its nearest ends.
				App.Type(App.Field<NumericUpDown>(menu, "numHTA"), "40000");
				App.Type(App.Field<NumericUpDown>(menu, "numTDA"), "-40000");
				App.Answer("Yes", "Yes");
				App.Click(menu, "btnTensionAlarm");
				App.Click(menu, "btnDepthAlarm");
				// Expected: 40000 is stored as 32767 and -40000 as -32768.
				Assert.True(App.WaitFor(() => unit.HTA == short.MaxValue && unit.TDA == short.MinValue));
			});
			App.Click(form, "btnMenuAlarmas");
			App.Rethrow();
			App.CloseAll();
		}

		[Fact]
		public void ADwmtAlarmMenuReadsAndSendsDepthLimitsAsCounts()
		{
			FormPpal form = App.Start(null, "EW-10031");
			Assert.True(App.WaitFor(() => FormPpal.device == FormPpal.DEVICE_TYPE_DWMT && FormPpal.encoderFactor > 0));
			StandInUnit unit = App.BleUnit("EW-10031");
			unit.TDA = 2000;
			unit.BDA = 40000;
			App.WhenOpen<FormMenuAlarmas>(menu =>
			{
				// On a DWMT the menu shows depth limits as counts divided by 2000: BDA 40000 reads
				// 20, and TDA 2000 reads 1.
				Assert.True(App.WaitFor(() => App.Field<NumericUpDown>(menu, "numBDA").Value == 20));
				Assert.Equal(1, App.Field<NumericUpDown>(menu, "numTDA").Value);
				App.Field<NumericUpDown>(menu, "numBDA").Value = 30;
				App.Answer("Yes");
				App.Click(menu, "btnDepthAlarm");
				// Sending multiplies back, so 30 becomes 60000 counts.
				Assert.True(App.WaitFor(() => unit.BDA == 60000));
			});
			App.Click(form, "btnMenuAlarmas");
			App.Rethrow();
			// TDA still reads 2000: shown as 1, it converts back to the same count.
			Assert.Equal(2000, unit.TDA);
			App.CloseAll();
		}

		static void SetLimit(StandInUnit unit, string name, int value)
		{
			var field = typeof(StandInUnit).GetField(name);
			field.SetValue(unit, field.FieldType == typeof(int) ? (object)value : (short)value);
		}

		/// <summary>
		/// Reads a limit of either width as an int.
		/// </summary>
		static int GetLimit(StandInUnit unit, string name)
		{
			return Convert.ToInt32(typeof(StandInUnit).GetField(name).GetValue(unit));
		}
	}
}
