/*
 * Shares one periodic precision timer among any number of tick subscribers, counting references so
 * that the timer exists only while someone holds one. IncRef and DecRef add and remove a Tick
 * handler. IncRef creates the timer on the first reference, and DecRef stops and drops it on the
 * last. Pause nests: the first pause stops the timer, and undoing the last pause restarts it.
 * Every member takes timerLock, so the period, the pause depth and the timer are read and changed
 * under one lock. A timer created while paused is left stopped.
 */
using System;
using PrecisionTimers;

namespace Apex
{
	public static class GlobalTimer
	{
		static int refCount = 0;
		static object timerLock = new object();
		static PrecisionTimers.Timer timer;

		static int approximateFPS = 60;
		/// <summary>
		/// Integer division gives 16, not 16.67, for the default of 60.
		/// </summary>
		static int period = 1000 / approximateFPS;

		public static int Period
		{
			get
			{
				lock (timerLock)
				{
					return period;
				}
			}
			set
			{
				lock (timerLock)
				{
					period = value;
					// A running timer picks up the new period at once; otherwise CreateGlobalTimer
					// reads it when it builds the next timer.
					if (timer != null) timer.Period = value;
				}
			}
		}

		public static void IncRef(EventHandler tickHandler)
		{
			lock (timerLock)
			{
				int previous = System.Threading.Interlocked.Increment(ref refCount);
				// Interlocked.Increment returns the new count, so 1 marks the first reference, and
				// the timer must exist before the handler is attached.
				if (previous == 1)
				{
					CreateGlobalTimer();
				}
				timer.Tick += tickHandler;
			}
		}

		/// <summary>
		/// Depth of Pause(true) calls not yet undone; it outlives timer recreation.
		/// </summary>
		static int pausedness = 0;

		public static void DecRef(EventHandler tickHandler)
		{
			lock (timerLock)
			{
				int previous = System.Threading.Interlocked.Decrement(ref refCount);
				if (previous < 0)
				{
					throw new Exception("DecRef: mmtimer refcount is " + refCount);
				}
				if (timer != null)
				{
					timer.Tick -= tickHandler;
					// The last reference stops the timer and nulls it, so the next IncRef builds a
					// fresh one.
					if (refCount == 0)
					{
						timer.Stop();
						timer = null;
					}
				}
			}
		}

		public static void Pause(bool pause)
		{
			lock (timerLock)
			{
				if (pause)
				{
					// Only the outermost pause stops the timer, and only the matching last unpause
					// restarts it; two pauses then one unpause leaves it stopped.
					if (1 == System.Threading.Interlocked.Increment(ref pausedness))
					{
						if (timer != null) timer.Stop();
					}
				}
				else
				{
					if (0 == System.Threading.Interlocked.Decrement(ref pausedness))
					{
						if (timer != null) timer.Start();
					}
				}
			}
		}

		private static void CreateGlobalTimer()
		{
			timer = new PrecisionTimers.Timer();
			timer.Mode = TimerMode.Periodic;
			timer.Period = period;
			// Honours a pause taken while no timer existed.
			if (pausedness < 1) timer.Start();
		}
	}
}
