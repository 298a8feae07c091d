using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using Xunit;

namespace depthMonitorPC.Tests
{
	public class LoggingTests : IDisposable
	{
		/// <summary>
		/// The registry path is built with FormPpal.SoftwareVersion, so it follows the program's
		/// version.
		/// </summary>
		internal const string Key = "SOFTWARE\\Gartato Technologies\\DepthMonitorPC V" + FormPpal.SoftwareVersion + "\\Program Folders";
		/// <summary>
		/// A fresh name per instance: xUnit builds a new instance for each test, so tests never
		/// share files.
		/// </summary>
		readonly string output = Path.Combine(Path.GetTempPath(), "depthMonitorPC-tests-" + Guid.NewGuid().ToString("N"));

		public LoggingTests()
		{
			Directory.CreateDirectory(output);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
				key.SetValue("Output", output);
		}

		public void Dispose()
		{
			App.CloseAll();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
			{
				// Passing false means no exception is thrown when the value was never written, as
				// in tests that set no well name.
				key.DeleteValue("Output", false);
				key.DeleteValue("WellName", false);
			}
			Directory.Delete(output, true);
		}

		string[] Files(string pattern)
		{
			// Searches subfolders too, since the well name puts job files one folder down.
			return Directory.GetFiles(output, pattern, SearchOption.AllDirectories);
		}

		static int Rows(string file)
		{
			// Counts the lines after the ~A line; the -1 excludes that line itself, so a file
			// without it gives -1.
			return File.ReadAllLines(file).SkipWhile(l => !l.StartsWith("~A")).Count() - 1;
		}

		[Fact]
		public void LoggingOnTheSdCardWritesTheJobFileInTheWellFolderUntilStopped()
		{
			FormPpal form = App.Start("14");
			// The well name typed before logging becomes the subfolder the job file goes in.
			App.Field<TextBox>(form, "tbWellName").Text = "Pozo 7";
			Assert.True(App.WaitFor(() => FormPpal.DTRnumber == 14 && form.firmware > 0));
			App.Click(form, "btnLogging");
			// The expected name pads the unit number to three digits, so 14 becomes 014, followed
			// by job 001.
			string file = Path.Combine(output, "Pozo 7", "DTR_014-Job001.LAS");
			Assert.True(App.WaitFor(() => File.Exists(file) && Rows(file) >= 5));
			Assert.Equal("SD: Logging in DEPT-001.LAS", App.Field<Label>(form, "lblLoggingSD").Text);
			Assert.Equal("Stop Logging", App.Field<Button>(form, "btnLogging").Text);
			string header = File.ReadAllText(file);
			Assert.Contains("PROG. Depthlogger 2.2", header);
			Assert.Contains("# DTR Number: 14", header);
			Assert.Contains("DEPT.mt", header);
			string[] row = File.ReadAllLines(file).Last().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Each data row is expected to have four columns, with the last within 1290 to 1710.
			Assert.Equal(4, row.Length);
			Assert.InRange(int.Parse(row[3]), 1290, 1710);

			App.Answer("Yes");
			App.Click(form, "btnLogging");
			Assert.True(App.DialogShown("Do you want to stop logging?"));
			Assert.True(App.WaitFor(() => !form.loggingPC && App.Field<Label>(form, "lblLoggingSD").Text == "SD: Not Logging"));
			// Once logging has stopped, the row count must stay the same over 1.5 s.
			int rows = Rows(file);
			App.Pump(1500);
			Assert.Equal(rows, Rows(file));
		}

		[Fact]
		public void WithoutSdCardThePcLogsToADatedFileOnlyWhenAccepted()
		{
			FormPpal form = App.Start("29:nosd");
			Assert.True(App.WaitFor(() => FormPpal.DTRnumber == 29 && form.firmware > 0));
			// Declining the offer to log on the PC must leave no LAS file after 1.5 s.
			App.Answer("No");
			App.Click(form, "btnLogging");
			Assert.True(App.WaitFor(() => App.DialogShown("does not have an SD Card")));
			App.Pump(1500);
			Assert.Empty(Files("*.LAS"));

			App.Answer("Yes");
			App.Click(form, "btnLogging");
			// Accepting writes exactly one dated file whose name ends in M, and its rows keep
			// growing.
			Assert.True(App.WaitFor(() => Files("DTR_029_*M.LAS").Length == 1 && Rows(Files("*.LAS")[0]) >= 10));
			Assert.True(form.loggingPC);
		}

		[Fact]
		public void AnsweringNoToStopTheLogKeepsTheLoggedUnit()
		{
			FormPpal form = App.Start("24,25");
			Assert.True(App.WaitFor(() => App.Field<ComboBox>(form, "cbDTRList").Items.Count == 2));
			UsbTests.Choose(form, 24);
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 24 - Truck 24") && form.firmware > 0));
			App.Click(form, "btnLogging");
			Assert.True(App.WaitFor(() => form.loggingPC));
			App.Answer("No");
			// Switching units while logging asks first; No keeps unit 24 selected and logging
			// running.
			UsbTests.Choose(form, 25);
			Assert.True(App.DialogShown("The PC is logging."));
			App.Pump(500);
			Assert.Contains("DTR 24 - Truck 24", form.Text);
			Assert.True(form.loggingPC);
		}

		[Fact]
		public void TheHeaderNamesTheUnitsThatStatus1Gives()
		{
			FormPpal form = UsbTests.Idle();
			FormPpal.device = FormPpal.DEVICE_TYPE_DTR;
			form.firmware = 2.15f;
			// status1 is set by hand so the header can be checked without a live read; 0x34 is
			// expected to give feet units for depth and speed.
			App.SetField(form, "status1", (byte)0x34);
			App.Call(form, "crearNuevoArchivo");
			// Single requires exactly one LAS file in the fresh folder.
			Assert.Contains("DEPT.ft                   :Depth fts\r\nSPEED.f/m", File.ReadAllText(Files("*.LAS").Single()));
		}

		[Fact]
		public void ADwmtLogsToAnEncoderFile()
		{
			FormPpal form = App.Start(null, "EW-10029");
			Assert.True(App.WaitFor(() => FormPpal.device == FormPpal.DEVICE_TYPE_DWMT && form.firmware > 0));
			App.Click(form, "btnLogging");
			// A DWMT's file is named ENCODER_ plus the number from its BLE name, and its header
			// names a different program.
			Assert.True(App.WaitFor(() => Files("ENCODER_10029-*M.LAS").Length == 1 && Rows(Files("*.LAS")[0]) >= 5));
			Assert.Contains("PROG. EncoderWireless", File.ReadAllText(Files("*.LAS")[0]));
		}
	
		[Fact]
		public void LoggingOpensTheTensionGraphThatPlotsSavesAndAsksBeforeClosing()
		{
			FormPpal form = App.Start("16");
			Assert.True(App.WaitFor(() => FormPpal.DTRnumber == 16 && form.firmware > 0));
			App.Click(form, "btnLogging");
			Assert.True(App.WaitFor(() => Application.OpenForms.OfType<FormGraficoTension>().Any()));
			FormGraficoTension graph = Application.OpenForms.OfType<FormGraficoTension>().First();
			DataTable plotted = App.Field<DataTable>(graph, "dtGrafico");
			Assert.True(App.WaitFor(() => plotted.Rows.Count >= 10));
			Assert.InRange(Convert.ToDouble(plotted.Rows[5]["tension"]), 1290, 1710);
			// Rows 0 and 5 must be 1.0 s apart to three decimals, so plotted samples are 0.2 s
			// apart.
			Assert.Equal(1.0, Convert.ToDouble(plotted.Rows[5]["time"]) - Convert.ToDouble(plotted.Rows[0]["time"]), 3);

			Chart chart = App.Field<Chart>(graph, "chartTension");
			App.Click(graph, "btnMarkers");
			Assert.Equal("Hide Markers", App.Field<Button>(graph, "btnMarkers").Text);
			// Showing markers sets their size to 15 and renames the button.
			Assert.Equal(15, chart.Series["Tension"].MarkerSize);
			App.Click(graph, "btnSave");
			// Saving writes one PNG named with the unit and today's date.
			Assert.Single(Files("DTR16_" + DateTime.Now.ToString("yyyy-MM-dd") + "_*.png"));

			// Refresh lays out the axes so that ValueToPixelPosition gives the pixel where row 3
			// is drawn; moving the mouse there must show its X and Y in the tooltip, read from the
			// tooltip's private window.
			chart.Refresh();
			Axis x = chart.ChartAreas[0].AxisX, y = chart.ChartAreas[0].AxisY;
			DataRow row = plotted.Rows[3];
			Point point = new Point((int)x.ValueToPixelPosition(Convert.ToDouble(row["time"])), (int)y.ValueToPixelPosition(Convert.ToDouble(row["tension"])));
			App.Call(graph, "chartTension_MouseMove", chart, new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
			Control tip = App.Field<Control>(App.Field<ToolTip>(graph, "tooltip"), "tooltip_window");
			Assert.StartsWith("X=" + row["time"] + ", Y=" + row["tension"], tip.Text);

			// A left drag from (200,100) to (400,300) zooms the X axis, and a right click resets
			// it.
			App.Call(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 200, 100, 0));
			App.Call(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 400, 300, 0));
			App.Call(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 400, 300, 0));
			Assert.True(x.ScaleView.IsZoomed);
			App.Call(graph, "chartTension_MouseClick", chart, new MouseEventArgs(MouseButtons.Right, 1, 300, 200, 0));
			Assert.False(x.ScaleView.IsZoomed);

			// Closing asks first: No keeps the graph open, and Yes disposes it.
			App.Answer("No");
			graph.Close();
			Assert.True(App.DialogShown("Are you sure you want to close the chart?"));
			Assert.False(graph.IsDisposed);
			App.Answer("Yes");
			graph.Close();
			Assert.True(graph.IsDisposed);
		}

		[Fact]
		public void ThinningKeepsThePointOfLargestTriangleInEachBucket()
		{
			FormPpal form = UsbTests.Idle();
			// The triangle (0,0),(1,2),(2,0) has base 2 and height 2, so its area is 2.
			Assert.Equal(2f, App.Call(new FormGraficoTension(), "calculateTriangleArea", new PuntoGrafico(0, 0), new PuntoGrafico(1, 2), new PuntoGrafico(2, 0)));
			form.loggingPC = true;
			form.tension = 1000;
			FormGraficoTension graph = new FormGraficoTension();
			DataTable samples = App.Field<DataTable>(graph, "dtDatos");
			// Builds 2799 samples 0.2 s apart, all at 1000 except a 5000 spike at i = 1500, which
			// is time 300.
			for (int i = 0; i < 2799; i++)
				samples.Rows.Add(i * 0.2, i == 1500 ? 5000 : 1000);
			// xValue is the last sample's time, 2798 * 0.2 = 559.6.
			App.SetField(graph, "xValue", 2798 * 0.2);
			App.Call(graph, "tmr200ms_Tick", null, EventArgs.Empty);
			DataTable plotted = App.Field<DataTable>(graph, "dtGrafico");
			// One tick thins the 2799 samples to 1400 plotted rows; the spike forms the largest
			// triangle in its bucket, so it must survive at time 300.
			Assert.Equal(1400, plotted.Rows.Count);
			Assert.Contains(plotted.Rows.Cast<DataRow>(), r => (double)r["tension"] == 5000 && Math.Abs((double)r["time"] - 300) < 0.01);
			graph.Dispose();
		}
	
		[Fact]
		public void TheChosenOutputFolderIsKeptAndNewFilesGoThere()
		{
			FormPpal form = App.Start("23");
			string chosen = Path.Combine(output, "elegida");
			App.WhenOpen<FormSetOutputPath>(dialog =>
			{
				// The dialog opens showing the current output folder.
				Assert.Equal(output, App.Field<TextBox>(dialog, "txtPath").Text);
				App.Field<TextBox>(dialog, "txtPath").Text = chosen;
				App.Click(dialog, "btnSave");
			});
			App.Field<ToolStripMenuItem>(form, "setOutputPathToolStripMenuItem").PerformClick();
			App.Rethrow();
			// The chosen path is stored under the registry key.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
				Assert.Equal(chosen, key.GetValue("Output"));

			Assert.True(App.WaitFor(() => FormPpal.DTRnumber == 23 && form.firmware > 0));
			App.Click(form, "btnLogging");
			Assert.True(App.WaitFor(() => File.Exists(Path.Combine(chosen, "DTR_023-Job001.LAS"))));

			// An emptied path is not kept, so new files go to the default folder again.
			App.WhenOpen<FormSetOutputPath>(dialog =>
			{
				// A single space counts as an emptied path.
				App.Field<TextBox>(dialog, "txtPath").Text = " ";
				App.Click(dialog, "btnSave");
			});
			App.Field<ToolStripMenuItem>(form, "setOutputPathToolStripMenuItem").PerformClick();
			App.Rethrow();
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
				Assert.Null(key.GetValue("Output"));
		}
	}
}
