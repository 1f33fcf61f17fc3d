/*
 * Holds which statistics areas to generate and how long each area took, as a default set plus
 * optional per-class overrides kept in a PerSTA object. An override starts as a copy of the
 * default's switches; For falls back to the default when a class has none, and Add creates one.
 * Every switch change marks its object unsent and raises the static anyChanges flag, and
 * SendUpdateToUnity then writes only unsent objects into one packet. Per-area stopwatches are
 * created on demand and paused across system suspend.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;

using MiviVan;

namespace Apex
{
	public class StatsOptions
	{
		/// <summary>
		/// generate is indexed by (int)StatsArea, so areas used as switches must have values below
		/// NumSwitches.
		/// </summary>
		private const int NumAreas = 11;
		private const int NumSwitches = 4;

		/// <summary>
		/// A plain static field outside PerSTA, so it is one flag shared by every PerSTA set.
		/// </summary>
		public static bool anyChanges;

		private bool sentToUnity;
		private Stopwatch[] timer;
		private bool[] generate = new bool[NumSwitches];

		public class PerSTA
		{
			public static PerSTA Get
			{
				get{ return PerSTAThreadData.Get.StatsOptionsShared; }
			}

			public bool unityCleared = false;

			public Dictionary<ClassID, StatsOptions> perClassOptions = new Dictionary<ClassID, StatsOptions>();
			public StatsOptions defaultOptions = new StatsOptions();
			public List<Stopwatch> suspendedTimers = new List<Stopwatch>();
		}

		public static StatsOptions DefaultOptions
		{
			get { return PerSTA.Get.defaultOptions; }
		}

		public static void SendUpdateToUnity(Unity unity)
		{
			if (!anyChanges)
			{
				return;
			}
			PerSTA shared = PerSTA.Get;
			WritePacket packet = new WritePacket(PacketCommand.StatsOptions, PacketType.Neither);
			// The packet holds a clear flag, true only on the first send after Reset, then whether
			// default switches follow, then those four bools. After that come the count of unsent
			// overrides and, for each, its class ID as an int and its four switches.
			packet.Write(!shared.unityCleared);
			shared.unityCleared = true;
			packet.Write(!shared.defaultOptions.sentToUnity);
			if (!shared.defaultOptions.sentToUnity)
			{
				foreach (bool on in shared.defaultOptions.generate)
				{
					packet.Write(on);
				}
				shared.defaultOptions.sentToUnity = true;
			}
			// This uses the same filter as the loop below, so the count written matches the
			// entries that follow.
			int changedCount = shared.perClassOptions.Count(pair => !pair.Value.sentToUnity);
			packet.Write(changedCount);
			foreach (KeyValuePair<ClassID, StatsOptions> pair in shared.perClassOptions.Where(pair => !pair.Value.sentToUnity))
			{
				packet.Write((int)pair.Key);
				foreach (bool on in pair.Value.generate)
				{
					packet.Write(on);
				}
				pair.Value.sentToUnity = true;
			}
			Exception error;
			packet.Deliver(unity, out error);
			anyChanges = false;
		}

		public static void Reset(bool on, bool individuate)
		{
			PerSTA shared = PerSTA.Get;
			shared.perClassOptions.Clear();
			// With unityCleared false, the next packet tells Unity to drop what it holds.
			shared.unityCleared = false;
			anyChanges = true;
			shared.defaultOptions = new StatsOptions();
			// on turns all four switches on. Otherwise only BuildMesh is on, as the constructor
			// already sets, and the call flags the change.
			if (on)
			{
				for (int idx = 0; idx < NumSwitches; idx++)
				{
					shared.defaultOptions.generate[idx] = true;
				}
			}
			else
			{
				shared.defaultOptions.Generate(StatsArea.BuildMesh, true);
			}
			if (individuate)
			{
				foreach (ClassID statsID in TypeExtensions.AllStatsIDs())
				{
					StatsOptions options = new StatsOptions(shared.defaultOptions);
					shared.perClassOptions.Add(statsID, options);
				}
			}
		}

		public static void GetSummaryTimings(out long[] msecs)
		{
			msecs = new long[NumAreas];
			PerSTA shared = PerSTA.Get;
			// Raw ticks are summed over every override plus the defaults before they are
			// converted.
			foreach (StatsOptions options in shared.perClassOptions.Values.Concat(new StatsOptions[] { shared.defaultOptions }))
			{
				for (int idx = 0; idx < NumAreas; idx++)
				{
					msecs[idx] += options.ElapsedTicks((StatsArea)idx);
				}
			}
			// With a Frequency of 10,000,000 this is 10,000 ticks per millisecond; integer
			// division drops the fraction, so 25,000 ticks give 2 ms.
			long ticksPerMsec = Stopwatch.Frequency / 1000L;
			for (int idx = 0; idx < NumAreas; idx++)
			{
				msecs[idx] /= ticksPerMsec;
			}
		}

		public static bool GetIndividuatedTimings(string productTypeOrNull, out long[] msecs)
		{
			PerSTA shared = PerSTA.Get;
			StatsOptions options = shared.defaultOptions;
			if (!string.IsNullOrEmpty(productTypeOrNull))
			{
				ClassID? statsID = TypeExtensions.ProductTypeNameToStatsID(productTypeOrNull);
				if (statsID.HasValue)
				{
					options = For(statsID.Value);
				}
				// A named type with no override, whether the name is known or not, returns false
				// with null msecs. A null or empty name reads the defaults.
				if (options == shared.defaultOptions)
				{
					msecs = null;
					return false;
				}
			}
			msecs = options.GetMsecs();
			return true;
		}

		public static bool EnablePerProductTypeQuantities(string productTypeOrNull, bool? gross, bool? net, bool? boundingBoxes)
		{
			StatsOptions options = PerSTA.Get.defaultOptions;
			if (!string.IsNullOrEmpty(productTypeOrNull))
			{
				ClassID? statsID = TypeExtensions.ProductTypeNameToStatsID(productTypeOrNull);
				if (!statsID.HasValue)
				{
					return false;
				}
				// Add gives the class its own copy first, so the change never touches the
				// defaults. A null argument leaves its switch as it was.
				options = Add(statsID.Value);
			}
			if (gross.HasValue)
			{
				options.Generate(StatsArea.Gross, gross.Value);
			}
			if (net.HasValue)
			{
				options.Generate(StatsArea.Net, net.Value);
			}
			if (boundingBoxes.HasValue)
			{
				options.Generate(StatsArea.BoundingBox, boundingBoxes.Value);
			}
			return true;
		}

		public static bool EnableGeometryForProductType(string productType, bool build)
		{
			if (string.IsNullOrEmpty(productType))
			{
				return false;
			}
			ClassID? statsID = TypeExtensions.ProductTypeNameToStatsID(productType);
			if (!statsID.HasValue)
			{
				return false;
			}
			Add(statsID.Value).Generate(StatsArea.BuildMesh, build);
			return true;
		}

		public static StatsOptions For(ClassID statsID)
		{
			StatsOptions options;
			PerSTA shared = PerSTA.Get;
			if (shared.perClassOptions.TryGetValue(statsID, out options))
			{
				return options;
			}
			return shared.defaultOptions;
		}

		public static StatsOptions Add(ClassID statsID)
		{
			PerSTA shared = PerSTA.Get;
			StatsOptions options = For(statsID);
			// Reference equality with the defaults is how a missing override is spotted. The copy
			// takes the switches only, not the timers.
			if (options == shared.defaultOptions)
			{
				options = new StatsOptions(options);
				shared.perClassOptions.Add(statsID, options);
			}
			return options;
		}

		public static void AddAll()
		{
			foreach (ClassID statsID in TypeExtensions.AllStatsIDs())
			{
				Add(statsID);
			}
		}

		public static void GetStatsAreaNames(out string[] names)
		{
			names = Enum.GetNames(typeof(StatsArea)).Where(s => s[0] != '_').ToArray();
		}

		private StatsOptions(StatsOptions copySettingsFrom)
		{
			for (int idx = 0; idx < NumSwitches; idx++)
			{
				// sentToUnity stays false, so the copy goes out in the next packet.
				generate[idx] = copySettingsFrom.generate[idx];
			}
		}

		public StatsOptions()
		{
			Generate(StatsArea.BuildMesh, true);
			GenerateStats = false;
			GenerateGrossStats = false;
			GenerateNetStats = false;
		}

		public long[] GetMsecs()
		{
			long[] msecs = new long[NumAreas];
			for (int idx = 0; idx < NumAreas; idx++)
			{
				msecs[idx] = ElapsedTicks((StatsArea)idx);
			}
			long ticksPerMsec = Stopwatch.Frequency / 1000L;
			for (int idx = 0; idx < NumAreas; idx++)
			{
				msecs[idx] /= ticksPerMsec;
			}
			return msecs;
		}

		public bool GenerateStats
		{
			set
			{
				GenerateGrossStats = value;
				GenerateNetStats = value;
				GenerateBoundingBoxStats = value;
				sentToUnity = false;
			}
		}

		public bool Generating(StatsArea area)
		{
			return generate[(int)area];
		}

		public bool Generate(StatsArea area, bool on)
		{
			generate[(int)area] = on;
			sentToUnity = false;
			anyChanges = true;
			return on;
		}

		public Stopwatch Time(StatsArea area, bool on)
		{
			Stopwatch stopwatch = Timer(area);
			if (on)
			{
				stopwatch.Start();
			}
			else
			{
				stopwatch.Stop();
			}
			return stopwatch;
		}

		public Stopwatch Timer(StatsArea area)
		{
			if (timer == null)
			{
				// The array and each stopwatch are made on first request, so untimed areas
				// allocate nothing.
				timer = new Stopwatch[NumAreas];
			}
			if (timer[(int)area] == null)
			{
				timer[(int)area] = new Stopwatch();
			}
			return timer[(int)area];
		}

		private long ElapsedTicks(StatsArea area)
		{
			// Reads without creating anything, so an area never timed reports 0.
			Stopwatch stopwatch = timer?[(int)area];
			if (stopwatch == null)
			{
				return 0L;
			}
			return stopwatch.ElapsedTicks;
		}

		public static bool GenerateLargeAggregateStats
		{
			// Reads the net switch of IfcBuildingStorey's override, or of the defaults when that
			// class has none. The setter changes gross and net, not bounding boxes.
			get { return For(ClassID.IfcBuildingStorey).Generating(StatsArea.Net); }
			set
			{
				foreach (string productType in new string[] { "project", "site", "building", "buildingstorey", "space" })
				{
					EnablePerProductTypeQuantities(productType, value, value, null);
				}
			}
		}

		public bool GenerateGrossStats
		{
			get { return Generating(StatsArea.Gross); }
			set { Generate(StatsArea.Gross, value); }
		}

		public bool GenerateNetStats
		{
			get { return Generating(StatsArea.Net); }
			set { Generate(StatsArea.Net, value); }
		}

		public bool GenerateBoundingBoxStats
		{
			get { return Generating(StatsArea.BoundingBox); }
			set { Generate(StatsArea.BoundingBox, value); }
		}

		public bool GenerateMeshes
		{
			get { return Generating(StatsArea.BuildMesh); }
			set { Generate(StatsArea.BuildMesh, value); }
		}

		public static void NoticePowerEvents()
		{
			SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
		}

		private static void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
		{
			// The switch on the power mode runs in the delegate handed to
			// Plan.View.RunAccessingDC, not directly in the event handler.
			Plan.View.RunAccessingDC(() =>
			{
				switch (e.Mode)
				{
					case PowerModes.Resume:
						ReinstateSuspendedTimers();
						break;
					case PowerModes.Suspend:
						SuspendActiveTimers();
						break;
				}
			}, true);
		}

		private static void ReinstateSuspendedTimers()
		{
			PerSTA shared = PerSTA.Get;
			foreach (Stopwatch stopwatch in shared.suspendedTimers)
			{
				stopwatch.Start();
			}
			shared.suspendedTimers.Clear();
		}

		private static void SuspendActiveTimers()
		{
			// Only stopwatches running at suspend are stopped and remembered, so on resume those
			// alone restart and deliberately stopped timers stay stopped; time asleep is not
			// counted.
			PerSTA shared = PerSTA.Get;
			var allTimers = shared.perClassOptions.Values
				.Concat(new StatsOptions[] { shared.defaultOptions })
				.Select(options => options.timer)
				.Where(timers => timers != null);
			foreach (Stopwatch[] timers in allTimers)
			{
				for (int idx = 0; idx < timers.Length; idx++)
				{
					if (timers[idx]?.IsRunning ?? false)
					{
						timers[idx].Stop();
						shared.suspendedTimers.Add(timers[idx]);
					}
				}
			}
		}
	}
}
