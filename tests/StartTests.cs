/*
 * Runs the main window through startup and one control change. The first test expects the title to
 * move from initializing to scanning, the date label to change in between, and the depth box to
 * widen with the form. The second test checks the differential gauge range.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace depthMonitorPC.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsTheMainWindowThenScansForBleUnits()
		{
			FormPpal form = App.Start();
			Assert.True(App.WaitFor(() => form.Text == "DepthMonitorPC - BLE Initializing", 2000));
			string date = App.Field<Label>(form, "lblDate").Text;
			Assert.True(App.WaitFor(() => form.Text == "DepthMonitorPC - BLE Scanning", 6000));
			Assert.NotEqual(date, App.Field<Label>(form, "lblDate").Text);

			GroupBox gbDepth = App.Field<GroupBox>(form, "gbDepth");
			int width = gbDepth.Width;
			form.Width += 300;
			Assert.True(App.WaitFor(() => gbDepth.Width != width, 2000));
			App.CloseAll();
		}
	
		[Fact]
		public void TheDifferentialSliderSetsTheGaugeRangeInStepsOfFifty()
		{
			FormPpal form = App.Start();
			AGauge gauge = App.Field<AGauge>(form, "gaugeDiferencial");
			App.Field<HScrollBar>(form, "sbValueDiferencial").Value = 237;
			// The test expects 237 to give ±200 with a step of 50, and 300 to give 300 with a step
			// of 75, which is a quarter of the range each time.
			Assert.True(App.WaitFor(() => gauge.MaxValue == 200, 1000));
			Assert.Equal(-200, gauge.MinValue);
			Assert.Equal(50, gauge.ScaleLinesMajorStepValue);
			App.Field<HScrollBar>(form, "sbValueDiferencial").Value = 300;
			Assert.True(App.WaitFor(() => gauge.MaxValue == 300 && gauge.ScaleLinesMajorStepValue == 75, 1000));
			App.CloseAll();
		}
	}
}
