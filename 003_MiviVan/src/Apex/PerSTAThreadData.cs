/*
 * Keeps one record per STA thread and lets worker threads find the record of the STA thread they
 * serve. Each record holds the thread's synchronization context, a thread handle, a stack of
 * pending UI actions and two wait handles. An STA thread gets its record lazily through Get or
 * EnsurePerSTADataCreated. A worker must first be tied to an STA id with RememberSTA, after which
 * Get on that worker returns the STA's record. Both lookups live in static concurrent dictionaries
 * shared by all threads.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.Win32.SafeHandles;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using MiviVan;

namespace Apex
{
	internal class PerSTAThreadData
	{
		internal int STAThreadID { get; set; }
		internal IntPtr ThreadHandle;
		internal SynchronizationContext Context;
		/// <summary>
		/// A ConcurrentStack, so queued actions are taken last in, first out.
		/// </summary>
		internal readonly ConcurrentStack<Action> uiActions = new ConcurrentStack<Action>();
		/// <summary>
		/// Both are created manual-reset and unsignalled when the record is made.
		/// </summary>
		internal EventWaitHandle uiTaskPresentWaitHandle, uiTaskFinishedWaitHandle;
		internal StatsOptions.PerSTA StatsOptionsShared = new StatsOptions.PerSTA();

		static ConcurrentDictionary<int, int> threadIDToSTAThreadID = new ConcurrentDictionary<int, int>();
		static ConcurrentDictionary<int, PerSTAThreadData> staThreadIDToData = new ConcurrentDictionary<int, PerSTAThreadData>();
		internal static PerSTAThreadData Get
		{
			get
			{
				var thread = Thread.CurrentThread;
				if (thread.GetApartmentState() == ApartmentState.STA) return EnsurePerSTADataCreated(thread);
				// On a non-STA thread never registered through RememberSTA, the dictionary indexer
				// throws KeyNotFoundException.
				var staThreadID = threadIDToSTAThreadID[thread.ManagedThreadId];
				return staThreadIDToData[staThreadID];
			}
		}
		internal static void RememberSTA(Thread workerThread, int staID)
		{
			threadIDToSTAThreadID[workerThread.ManagedThreadId] = staID;
		}
		internal static PerSTAThreadData EnsurePerSTADataCreated(Thread callingThread = null)
		{
			callingThread = callingThread ?? Thread.CurrentThread;
			var tid = callingThread.ManagedThreadId;
			// Keyed by callingThread's managed id; the context and handle stored below are taken
			// from the thread running this call.
			if (!staThreadIDToData.TryGetValue(tid, out var perSTADataForCurrentThread))
			{
				// Installs a plain SynchronizationContext when the thread has none, so Context is
				// never null.
				if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

				perSTADataForCurrentThread = new PerSTAThreadData() { STAThreadID = tid, ThreadHandle = Win32.GetCurrentThread(), Context = SynchronizationContext.Current };
				staThreadIDToData[tid] = perSTADataForCurrentThread;
				// Mapping the STA id to itself lets the worker-path lookup in Get also resolve for
				// the STA thread.
				threadIDToSTAThreadID[tid] = tid;

				perSTADataForCurrentThread.uiTaskPresentWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
				perSTADataForCurrentThread.uiTaskFinishedWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
			}

			return perSTADataForCurrentThread;
		}

	}
}
