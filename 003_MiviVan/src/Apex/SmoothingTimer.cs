using System.Diagnostics;

namespace Apex
{
	/// <summary>
	/// Times a repeated piece of work and keeps a smoothed average in milliseconds for the debug text.
	/// </summary>
	public class SmoothingTimer
	{
		readonly Stopwatch stopwatch = new Stopwatch();
		float smoothed;

		public void Start()
		{
			stopwatch.Start();
		}

		public void Stop()
		{
			stopwatch.Stop();
		}

		/// <summary>
		/// Takes the time gathered since the last update into the average and, with restart, starts
		/// gathering again.
		/// </summary>
		/// <returns>The smoothed time in milliseconds.</returns>
		public float Update(bool restart)
		{
			float msecs = (float)stopwatch.Elapsed.TotalMilliseconds;
			smoothed = smoothed == 0 ? msecs : smoothed * 0.9f + msecs * 0.1f;
			if (restart)
			{
				bool running = stopwatch.IsRunning;
				stopwatch.Reset();
				if (running)
					stopwatch.Start();
			}
			return smoothed;
		}

		public string ReadOut
		{
			get { return smoothed.ToString("0.00").PadLeft(6); }
		}
	}
}
