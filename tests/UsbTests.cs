/*
 * Drives the main window against the USB units named in the string passed to App.Start, reading
 * its title, labels and private fields. Some tests wait for the running 1 ms loop to connect, read
 * and switch units. Others stop that loop with Idle and feed frames, replies and timeouts by hand
 * through ProcesarPaquete and lecturaUSB. FormPpal keeps static state such as DTRnumber,
 * retryCount, OpenedUSB and the command queue, so each test sets what it relies on and ends with
 * App.CloseAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stubs;
using Xunit;

namespace depthMonitorPC.Tests
{
	public class UsbTests
	{
		static bool Listed(FormPpal form, string item)
		{
			return App.Field<ComboBox>(form, "cbDTRList").Items.Cast<object>().Any(i => i.ToString() == item);
		}

		[Fact]
		public void InterfaceOpensOnTheDtrChannelAndASingleUnitConnectsByItself()
		{
			FormPpal form = App.Start("12");
			FormPpal.retryCount = 2; // two earlier commands timed out
			Assert.True(App.WaitFor(() => form.Text.Contains("USB Connected")));
			Assert.True(App.WaitFor(() => FormPpal.DTRnumber == 12 && Listed(form, "DTR-12")));
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 12 - Truck 12")));
			// The replies to the firmware and name requests start the count again.
			Assert.True(App.WaitFor(() => FormPpal.retryCount == 0));
			App.CloseAll();
		}

		[Fact]
		public void ReadingsOfTheSelectedUnitShowAndResetAfterThreeSecondsOfSilence()
		{
			FormPpal form = App.Start("13");
			Label depth = App.Field<Label>(form, "lblDepthValue");
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 13 - Truck 13") && form.firmware > 0));
			float first = float.Parse(depth.Text);
			Assert.True(App.WaitFor(() => float.Parse(depth.Text) > first + 0.1f, 5000));
			Assert.Equal("\u2B07 10.0", App.Field<Label>(form, "lblSpeedValue").Text);
			int tension = int.Parse(App.Field<Label>(form, "lblTensionValue").Text);
			Assert.InRange(tension, 1290, 1710);
			// Integer division drops the last two digits, so 1550 gives 15, and the gauge must
			// match that at zero decimals.
			Assert.Equal(tension / 100, App.Field<AGauge>(form, "gaugeTension").Value, 0);
			Assert.Equal("Battery Voltage: 58%", App.Field<Label>(form, "lblBattery").Text);
			Assert.Equal("Depth [m]", App.Field<Label>(form, "lblDepthUnit").Text);

			FormMessageBox question = new FormMessageBox("Open while data arrives", "Yes", "No", 14);
			question.Show();
			// Once the variable changes, the window is expected to dispose the open question box
			// within 6 s and put the logging and alarm labels back to their idle texts.
			Environment.SetEnvironmentVariable("STANDIN_USB_UNITS", "");
			Assert.True(App.WaitFor(() => question.IsDisposed, 6000));
			Assert.Equal("SD: Not Logging", App.Field<Label>(form, "lblLoggingSD").Text);
			Assert.Equal("Alarms OK", App.Field<Label>(form, "lblAlertas").Text);
			App.CloseAll();
		}

		/// <summary>
		/// Chooses a list entry as the user does, once the 1 ms loop holds that unit: every 5 s the
		/// loop empties its unit list and refills it as frames arrive, and a choice made meanwhile
		/// finds no unit and asks to try again.
		/// </summary>
		internal static void Choose(FormPpal form, int number)
		{
			ComboBox list = App.Field<ComboBox>(form, "cbDTRList");
			List<DepthDevice> units = App.Field<List<DepthDevice>>(form, "ListaDepthDevices");
			Assert.True(App.WaitFor(() => !App.Field<bool>(form, "pasaron5seg") && units.FindIndex(d => d != null && d.Id == number) >= 0));
			list.SelectedIndex = list.FindStringExact("DTR-" + number);
			// Setting SelectedIndex from code does not raise SelectionChangeCommitted in WinForms,
			// so the handler is invoked directly.
			App.Call(form, "cbDTRList_SelectionChangeCommitted", list, EventArgs.Empty);
		}

		[Fact]
		public void ChoosingAUnitSwitchesTheReadingsAndAsksItsFirmwareAndName()
		{
			FormPpal form = App.Start("27,28");
			ComboBox list = App.Field<ComboBox>(form, "cbDTRList");
			Assert.True(App.WaitFor(() => Listed(form, "DTR-27") && Listed(form, "DTR-28")));
			// With two units listed, neither is selected on its own, unlike the single-unit case.
			Assert.Equal(0, FormPpal.DTRnumber);

			Choose(form, 28);
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 28 - Truck 28") && form.firmware == 2.15f));

			// Raising unit 27's depth first lets the depth >= 500 check prove that the readings
			// now come from 27 rather than 28.
			App.UsbUnit(27).Depth = 500;
			Choose(form, 27);
			Assert.True(App.WaitFor(() => form.Text.Contains("DTR 27 - Truck 27") && FormPpal.depth >= 500));

			// An entry with no number after "DTR" must raise the error dialog and leave the
			// selected unit at 27. The OK answer is set up before the handler runs.
			list.Items.Add("DTR");
			list.SelectedIndex = list.Items.Count - 1;
			App.Answer("OK");
			App.Call(form, "cbDTRList_SelectionChangeCommitted", list, EventArgs.Empty);
			Assert.True(App.DialogShown("Error. Please try again."));
			Assert.Equal(27, FormPpal.DTRnumber);
			App.CloseAll();
		}

		/// <summary>The main window with no stand-in and its 1 ms loop stopped, for calling its parts by hand.</summary>
		internal static FormPpal Idle()
		{
			FormPpal form = App.Start();
			FormPpal.Timer1ms.Stop();
			return form;
		}

		static byte[] FirstFrame(StandInUnit unit)
		{
			List<byte[]> frames;
			// Keeps advancing the unit until it yields a frame, so this waits for as long as
			// Advance returns none.
			while ((frames = unit.Advance()).Count == 0)
				System.Threading.Thread.Sleep(10);
			return frames[0];
		}

		static Queue<uint> Packet(IEnumerable<byte> bytes)
		{
			// ProcesarPaquete takes a queue of uint, so each byte is widened.
			return new Queue<uint>(bytes.Select(b => (uint)b));
		}

		[Fact]
		public void AFrameFailingAnyCheckIsDropped()
		{
			FormPpal form = Idle();
			App.Field<ComboBox>(form, "cbDTRList").Items.Add("DTR-5");
			FormPpal.DTRnumber = 5;
			byte[] good = FirstFrame(new StandInUnit(5, false));
			// The broken frames, in order, change the first byte, add one to the third byte,
			// append an extra byte, replace the last byte, and come from unit 6 while unit 5 is
			// selected.
			var broken = new List<byte[]>
			{
				new byte[] { 0xAB }.Concat(good.Skip(1)).ToArray(),
				good.Take(2).Concat(new byte[] { (byte)(good[2] + 1) }).Concat(good.Skip(3)).ToArray(),
				good.Concat(new byte[] { 0xBB }).ToArray(),
				good.Take(good.Length - 1).Concat(new byte[] { 0xBC }).ToArray(),
				FirstFrame(new StandInUnit(6, false)),
			};
			foreach (byte[] frame in broken)
			{
				App.Call(form, "ProcesarPaquete", Packet(frame), false);
				Assert.False(App.Field<bool>(form, "actualizarDatos"));
			}
			// The good frame goes last because nothing here clears actualizarDatos, so an earlier
			// good frame would hide a failed rejection.
			App.Call(form, "ProcesarPaquete", Packet(good), false);
			Assert.True(App.Field<bool>(form, "actualizarDatos"));
			App.CloseAll();
		}

		[Fact]
		public void AReplyIsDecodedByTheCommandLastSent()
		{
			FormPpal form = Idle();
			// The same bytes are expected to give a divider of 10000 (0x10 + 0x27 × 256) and a
			// multiplier of 0x27, depending only on which command was sent.
			byte[] reply = { 0x10, 0x27, 0xAB };
			foreach (byte cmd in new[] { ProtocoloGartato.CMD_GET_DIVIDER, ProtocoloGartato.CMD_GET_MULTIPLIER })
			{
				// These fields are set as an arriving reply would set them, and lecturaUSB then
				// decodes the reply by cmdEnviado.
				App.SetField(form, "cmdEnviado", cmd);
				reply.CopyTo(App.Field<byte[]>(form, "datoRespuesta"), 0);
				App.SetField(form, "lengthRespuesta", reply.Length);
				App.SetField(form, "flagRespuestaRecibida", true);
				form.lecturaUSB();
			}
			Assert.Equal(10000, form.divider);
			Assert.Equal(0x27, form.multiplier);
			App.CloseAll();
		}

		[Fact]
		public void ACommandThatTimesOutIsQueuedAgainUntilTheThirdTry()
		{
			FormPpal form = Idle();
			var queue = App.Field<Queue<(byte, byte[], uint)>>(typeof(FormPpal), "commandQueue");
			FormPpal.OpenedUSB = true;
			App.SetField(form, "arrancarLectura", true);
			App.SetField(form, "cmdEnviado", (byte)0x45);
			App.SetField(form, "bytesDatoEnviado", 0u);
			// Each pass marks a reply as pending with contador1ms at 100, so lecturaUSB treats the
			// command as timed out and raises retryCount.
			for (int attempt = 1; attempt <= 3; attempt++)
			{
				App.SetField(form, "esperandoRespuesta", true);
				FormPpal.contador1ms = 100;
				form.lecturaUSB();
				Assert.Equal(attempt, FormPpal.retryCount);
				// Attempts 1 and 2 put the command back in the queue, but the third does not. The
				// queue is cleared each pass so the count reflects only that attempt.
				Assert.Equal(attempt < 3 ? 1 : 0, queue.Count);
				queue.Clear();
			}
			// OpenedUSB is static, so it is reset to keep it from leaking into other tests.
			FormPpal.OpenedUSB = false;
			App.CloseAll();
		}
	}
}
