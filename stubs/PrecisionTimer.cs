// Stand-in for PrecisionTimer.NET's PrecisionTimer (a wrapper of Windows' multimedia timer, not
// served here): runs an action every given number of milliseconds on a background thread, one
// call at a time; an exception from the action is written out and the ticks go on. Ticks missed
// while the action ran late are made up, so the number of calls follows the milliseconds gone
// by; after a stall of over a second the count starts afresh.
using System;
using System.Diagnostics;
using System.Threading;

namespace PrecisionTiming
{
	public class PrecisionTimer
	{
		Action action;
		int periodMs = 1;
		Thread ticking;

		public void SetInterval(Action action, int periodMs)
		{
			this.action = action;
			this.periodMs = periodMs;
		}

		public void Start()
		{
			lock (this)
			{
				if (ticking != null || action == null)
					return;
				ticking = new Thread(Run) { IsBackground = true, Name = "PrecisionTimer" };
				ticking.Start();
			}
		}

		public void Stop()
		{
			Thread stopped;
			lock (this)
			{
				stopped = ticking;
				ticking = null;
			}
			if (stopped != null && stopped != Thread.CurrentThread)
				stopped.Join(200);
		}

		void Run()
		{
			Stopwatch clock = Stopwatch.StartNew();
			long next = 0;
			while (ticking == Thread.CurrentThread)
			{
				try
				{
					action();
				}
				catch (Exception ex)
				{
					Console.WriteLine("PrecisionTimer action failed: " + ex);
				}
				next += periodMs;
				long now = clock.ElapsedMilliseconds;
				if (now - next > 1000)
					next = now;
				else if (next > now)
					Thread.Sleep((int)(next - now));
			}
		}
	}
}
