// Stands in for the PrecisionTimers library's multimedia timer (winmm on Windows): a periodic timer over System.Threading.Timer, with only the members Apex calls.
using System;
using System.Threading;

namespace PrecisionTimers
{
	public enum TimerMode
	{
		Periodic
	}

	/// <summary>
	/// Raises Tick every Period milliseconds on a thread-pool thread, between Start and Stop.
	/// </summary>
	public class Timer
	{
		readonly System.Threading.Timer timer;
		readonly object sync = new object();
		int period = 1;
		bool running;

		public Timer()
		{
			timer = new System.Threading.Timer(_ => Tick?.Invoke(this, EventArgs.Empty));
		}

		public event EventHandler Tick;

		public TimerMode Mode { get; set; }

		public int Period
		{
			get { return period; }
			set
			{
				lock (sync)
				{
					period = value;
					if (running) timer.Change(period, period);
				}
			}
		}

		public void Start()
		{
			lock (sync)
			{
				running = true;
				timer.Change(period, period);
			}
		}

		public void Stop()
		{
			lock (sync)
			{
				running = false;
				timer.Change(Timeout.Infinite, Timeout.Infinite);
			}
		}
	}
}
