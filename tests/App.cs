using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace depthMonitorPC.Tests
{
	/// <summary>
	/// Starts the program's main window as Program.Main does, with the stand-ins' variables set,
	/// answers its dialogs by button text and reaches its private members.
	/// </summary>
	internal static class App
	{
		public static readonly List<string> Dialogs = new List<string>();
		static readonly Queue<string> answers = new Queue<string>();
		static readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
		static readonly HashSet<Form> answered = new HashSet<Form>();
		static readonly List<Func<bool>> whenOpen = new List<Func<bool>>();
		static System.Windows.Forms.Timer answerer;
		static Exception failure;
		static bool closing;

		public static FormPpal Start(string usbUnits = null, string bleNames = null)
		{
			CloseAll();
			Environment.SetEnvironmentVariable("STANDIN_USB_UNITS", usbUnits);
			Environment.SetEnvironmentVariable("STANDIN_BLE_NAMES", bleNames);
			FormPpal.DTRnumber = 0;
			FormPpal.device = 0;
			FormPpal.depth = FormPpal.speed = 0;
			FormPpal.simulandoDepth = false;
			FormPpal.fg_DTRVersionAnterior = false;
			FormPpal.esperandoRespuestaBLE = false;
			FormPpal.retryCount = 0;
			Field<Queue<(byte, byte[], uint)>>(typeof(FormPpal), "commandQueue").Clear();
			lock (answers) { answers.Clear(); Dialogs.Clear(); }
			whenOpen.Clear();
			if (answerer == null)
			{
				answerer = new System.Windows.Forms.Timer { Interval = 50 };
				answerer.Tick += (s, e) => AnswerDialogs();
				answerer.Start();
			}
			FormPpal form = new FormPpal();
			form.Show();
			return form;
		}

		/// <summary>
		/// Closes every window, answering Yes to any question. Dialogs that other threads show are
		/// left to close on their own threads first: Mono's X11 driver deadlocks when one thread
		/// closes another's window.
		/// </summary>
		public static void CloseAll()
		{
			closing = true;
			WaitFor(() => !OpenForms().Any(f => f.InvokeRequired), 5000);
			foreach (Form f in OpenForms().Where(f => !f.InvokeRequired).Reverse())
			{
				f.Close();
				f.Dispose();
			}
			Pump(300);
			closing = false;
			lock (answers) answers.Clear();
		}

		static List<Form> OpenForms()
		{
			while (true)
			{
				try { return Application.OpenForms.Cast<Form>().ToList(); }
				catch (InvalidOperationException) { }
			}
		}

		/// <summary>The coming dialogs are answered with these buttons, in order.</summary>
		public static void Answer(params string[] buttons)
		{
			lock (answers)
				foreach (string b in buttons)
					answers.Enqueue(b);
		}

		/// <summary>
		/// Runs the action once a window of that type is open, posted to the message loop so it can
		/// work a modal window while dialogs are still answered; Rethrow passes on what it threw.
		/// </summary>
		public static void WhenOpen<T>(Action<T> action) where T : Form
		{
			whenOpen.Add(() =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null)
					return false;
				form.BeginInvoke(new Action(() =>
				{
					try { action(form); }
					catch (Exception ex) { failure = ex; }
					finally { form.Close(); }
				}));
				return true;
			});
		}

		public static void Rethrow()
		{
			Exception ex = failure;
			failure = null;
			if (ex != null)
				throw new Exception("In an open window: " + ex.Message, ex);
		}

		static void AnswerDialogs()
		{
			foreach (Func<bool> pending in whenOpen.ToList())
			{
				whenOpen.Remove(pending);
				if (!pending())
					whenOpen.Add(pending);
			}
			foreach (Form f in OpenForms())
			{
				bool dialog = f is FormMessageBox || f.GetType().Name == "MessageBoxForm";
				if (!dialog || f.IsDisposed || answered.Contains(f))
					continue;
				if (!seen.ContainsKey(f))
				{
					seen[f] = DateTime.Now;
					lock (answers) Dialogs.Add(DialogText(f));
				}
				// A box takes its answer once a button of it can take a click (see Click).
				if (!Buttons(f).Any(b => b.CanSelect))
					continue;
				string answer = null;
				lock (answers)
					if (answers.Count > 0)
						answer = answers.Dequeue();
				if (answer == null && (closing || (DateTime.Now - seen[f]).TotalSeconds > 20))
					answer = "Yes";
				Button button = answer == null ? null : Buttons(f).FirstOrDefault(b => b.Text == answer) ?? Buttons(f).FirstOrDefault();
				if (button != null)
				{
					answered.Add(f);
					f.BeginInvoke(new Action(() => button.PerformClick()));
				}
			}
		}

		static IEnumerable<Button> Buttons(Control c)
		{
			foreach (Control child in c.Controls)
			{
				if (child is Button b)
					yield return b;
				foreach (Button inner in Buttons(child))
					yield return inner;
			}
		}

		public static string DialogText(Form f)
		{
			return f is FormMessageBox ? Field<Label>(f, "lblMensaje").Text : Field<string>(f, "msgbox_text");
		}

		/// <summary>Runs the message loop until the condition holds or the time is up.</summary>
		public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				if (condition())
					return true;
				Thread.Sleep(10);
			}
			return condition();
		}

		public static void Pump(int milliseconds)
		{
			WaitFor(() => false, milliseconds);
		}

		public static bool DialogShown(string text)
		{
			lock (answers)
				return Dialogs.Any(d => d != null && d.Contains(text));
		}

		static MemberInfo Member(Type type, string name)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null; t = t.BaseType)
			{
				MemberInfo m = (MemberInfo)t.GetField(name, all) ?? t.GetProperty(name, all);
				if (m != null)
					return m;
			}
			throw new MissingMemberException(type.Name, name);
		}

		/// <summary>A field or property of an object, or a static one when target is a Type.</summary>
		public static T Field<T>(object target, string name)
		{
			Type type = target as Type ?? target.GetType();
			object owner = target is Type ? null : target;
			MemberInfo m = Member(type, name);
			return (T)(m is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)m).GetValue(owner));
		}

		public static void SetField(object target, string name, object value)
		{
			Type type = target as Type ?? target.GetType();
			object owner = target is Type ? null : target;
			MemberInfo m = Member(type, name);
			if (m is FieldInfo f) f.SetValue(owner, value); else ((PropertyInfo)m).SetValue(owner, value);
		}

		public static object Call(object target, string method, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.First(x => x.Name == method && x.GetParameters().Length == args.Length);
			return m.Invoke(target is Type ? null : target, args);
		}

		/// <summary>The stand-in unit heard on the USB radio with that number.</summary>
		public static Stubs.StandInUnit UsbUnit(int number)
		{
			return Field<List<Stubs.StandInUnit>>(typeof(SIUSBXP), "heardUnits").First(u => u.Number == number);
		}

		/// <summary>The stand-in unit behind a BLE name.</summary>
		public static Stubs.StandInUnit BleUnit(string name)
		{
			return (Stubs.StandInUnit)Call(typeof(InTheHand.Bluetooth.BluetoothDevice), "UnitNamed", name);
		}

		/// <summary>Types text into a number box and leaves it, as the user would.</summary>
		public static void Type(NumericUpDown box, string text)
		{
			box.Text = text;
			Call(box, "ValidateEditText");
		}

		/// <summary>
		/// Clicks a button of a form, as the user would, once it can take a click: Mono's PerformClick
		/// does nothing on a button that can't be selected, and a modal box, on whatever thread, leaves
		/// every other window disabled until it has closed.
		/// </summary>
		public static void Click(object form, string button)
		{
			Control control = Field<Control>(form, button);
			if (!control.CanSelect)
				WaitFor(() => control.CanSelect);
			control.Invoke(new Action(() => ((IButtonControl)control).PerformClick()));
		}
	}
}
