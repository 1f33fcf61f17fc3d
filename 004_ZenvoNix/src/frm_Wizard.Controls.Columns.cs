/*
 * Declares the wizard form's callback delegate types and its ordered page list, and exposes its
 * option checkboxes, colour labels and colour dialog as properties over backing fields. Each
 * control setter unhooks a fixed event handler from the control currently stored, stores the new
 * control, then hooks the handler onto it. Swapping a control therefore moves its wiring with it,
 * and assigning null just disconnects it. Each checkbox drives its own CheckedChanged handler,
 * while all colour labels share one Click handler.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using AddIn;
using System.Runtime.CompilerServices;
using System.Windows.Forms.VisualStyles;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace ZenvoNix
{
	internal partial class frm_Wizard : Form
	{
		/// <summary>
		/// Callback shape that carries a single completion flag.
		/// </summary>
		internal delegate void BoolDeligate(bool Complete);

		internal delegate void NoArgsDeligate();

		/// <summary>
		/// Members take implicit values from their order, Intro = 0 through Options = 8, so
		/// inserting or reordering a member renumbers every later page.
		/// </summary>
		private enum PageNames
		{
			Intro,
			chooseReportType,
			Scope,
			baseline,
			Costs,
			Codes,
			Resources,
			Progress,
			Options,
		}

		/// <summary>
		/// Log-writing signature that takes the message text and an int index.
		/// </summary>
		internal delegate void SetLogText(string msg, int Indx);

		internal delegate void UI30Delegate(long setSize);

		/// <summary>
		/// Passes a whole ListView item collection in one call rather than one item at a time.
		/// </summary>
		internal delegate void WriteBulkToLog(ListView.ListViewItemCollection LstItems);

		/// <summary>
		/// Signature for a single-string status update.
		/// </summary>
		internal delegate void WriteStatus(string msg);

		internal virtual CheckBox chk_ShowALAPCurve
		{
			get
			{
				return _chk_ShowALAPCurve;
			}
			// Synchronized locks on the form instance for the whole detach, store and attach
			// sequence, so two concurrent assignments cannot interleave and leave the handler on
			// the wrong control.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The handler delegate is built fresh on each call. Delegate removal matches by
				// target and method, so it still unsubscribes the handler added by an earlier
				// assignment.
				EventHandler value2 = chk_ShowALAPCurve_CheckedChanged;
				CheckBox chk_ShowALAPCurve = _chk_ShowALAPCurve;
				// On the first assignment nothing has been stored yet, so this is null and nothing
				// is unhooked.
				if (chk_ShowALAPCurve != null)
				{
					chk_ShowALAPCurve.CheckedChanged -= value2;
				}
				// The field is re-read after storing, so assigning null leaves the handler
				// detached and skips the attach.
				_chk_ShowALAPCurve = value;
				chk_ShowALAPCurve = _chk_ShowALAPCurve;
				if (chk_ShowALAPCurve != null)
				{
					chk_ShowALAPCurve.CheckedChanged += value2;
				}
			}
		}

		internal virtual CheckBox chk_ShowASAPCurve
		{
			get
			{
				return _chk_ShowASAPCurve;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same detach, store and attach sequence as chk_ShowALAPCurve, with the ASAP
				// handler.
				EventHandler value2 = chk_ShowASAPCurve_CheckedChanged;
				CheckBox chk_ShowASAPCurve = _chk_ShowASAPCurve;
				if (chk_ShowASAPCurve != null)
				{
					chk_ShowASAPCurve.CheckedChanged -= value2;
				}
				_chk_ShowASAPCurve = value;
				chk_ShowASAPCurve = _chk_ShowASAPCurve;
				if (chk_ShowASAPCurve != null)
				{
					chk_ShowASAPCurve.CheckedChanged += value2;
				}
			}
		}

		internal virtual CheckBox chk_ShowActualForecast
		{
			get
			{
				return _chk_ShowActualForecast;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Identical sequence; only the actual-forecast handler differs.
				EventHandler value2 = chk_ShowActualForecast_CheckedChanged;
				CheckBox chk_ShowActualForecast = _chk_ShowActualForecast;
				if (chk_ShowActualForecast != null)
				{
					chk_ShowActualForecast.CheckedChanged -= value2;
				}
				_chk_ShowActualForecast = value;
				chk_ShowActualForecast = _chk_ShowActualForecast;
				if (chk_ShowActualForecast != null)
				{
					chk_ShowActualForecast.CheckedChanged += value2;
				}
			}
		}

		internal virtual CheckBox chk_ShowEarnedForecast
		{
			get
			{
				return _chk_ShowEarnedForecast;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// This checkbox is wired to chk_EarnedForecast_CheckedChanged, whose name omits
				// Show, so trace it by that name.
				EventHandler value2 = chk_EarnedForecast_CheckedChanged;
				CheckBox chk_ShowEarnedForecast = _chk_ShowEarnedForecast;
				if (chk_ShowEarnedForecast != null)
				{
					chk_ShowEarnedForecast.CheckedChanged -= value2;
				}
				_chk_ShowEarnedForecast = value;
				chk_ShowEarnedForecast = _chk_ShowEarnedForecast;
				if (chk_ShowEarnedForecast != null)
				{
					chk_ShowEarnedForecast.CheckedChanged += value2;
				}
			}
		}

		internal virtual Label lbl_ColourASAP
		{
			get
			{
				return _lbl_ColourASAP;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// One ChangeLabelBackcolour handler serves every colour label, so the clicked
				// label reaches it only as the event sender.
				EventHandler value2 = ChangeLabelBackcolour;
				Label lbl_ColourASAP = _lbl_ColourASAP;
				if (lbl_ColourASAP != null)
				{
					lbl_ColourASAP.Click -= value2;
				}
				_lbl_ColourASAP = value;
				lbl_ColourASAP = _lbl_ColourASAP;
				if (lbl_ColourASAP != null)
				{
					lbl_ColourASAP.Click += value2;
				}
			}
		}

		internal virtual ColorDialog ColourDlg
		{
			get
			{
				return _ColourDlg;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Plain store with no event hookup, unlike the control properties around it.
				_ColourDlg = value;
			}
		}

		internal virtual Label lbl_ColourActualForecast
		{
			get
			{
				return _lbl_ColourActualForecast;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = ChangeLabelBackcolour;
				Label lbl_ColourActualForecast = _lbl_ColourActualForecast;
				if (lbl_ColourActualForecast != null)
				{
					lbl_ColourActualForecast.Click -= value2;
				}
				_lbl_ColourActualForecast = value;
				lbl_ColourActualForecast = _lbl_ColourActualForecast;
				if (lbl_ColourActualForecast != null)
				{
					lbl_ColourActualForecast.Click += value2;
				}
			}
		}

		internal virtual Label lbl_ColourActual
		{
			get
			{
				return _lbl_ColourActual;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = ChangeLabelBackcolour;
				Label lbl_ColourActual = _lbl_ColourActual;
				if (lbl_ColourActual != null)
				{
					lbl_ColourActual.Click -= value2;
				}
				_lbl_ColourActual = value;
				lbl_ColourActual = _lbl_ColourActual;
				if (lbl_ColourActual != null)
				{
					lbl_ColourActual.Click += value2;
				}
			}
		}

		internal virtual Label lbl_ColourEarnedForecast
		{
			get
			{
				return _lbl_ColourEarnedForecast;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = ChangeLabelBackcolour;
				Label lbl_ColourEarnedForecast = _lbl_ColourEarnedForecast;
				if (lbl_ColourEarnedForecast != null)
				{
					lbl_ColourEarnedForecast.Click -= value2;
				}
				_lbl_ColourEarnedForecast = value;
				lbl_ColourEarnedForecast = _lbl_ColourEarnedForecast;
				if (lbl_ColourEarnedForecast != null)
				{
					lbl_ColourEarnedForecast.Click += value2;
				}
			}
		}

		internal virtual Label lbl_ColourEarned
		{
			get
			{
				return _lbl_ColourEarned;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = ChangeLabelBackcolour;
				Label lbl_ColourEarned = _lbl_ColourEarned;
				if (lbl_ColourEarned != null)
				{
					lbl_ColourEarned.Click -= value2;
				}
				_lbl_ColourEarned = value;
				lbl_ColourEarned = _lbl_ColourEarned;
				if (lbl_ColourEarned != null)
				{
					lbl_ColourEarned.Click += value2;
				}
			}
		}

		internal virtual Label lbl_ColourLive
		{
			get
			{
				return _lbl_ColourLive;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = ChangeLabelBackcolour;
				Label lbl_ColourLive = _lbl_ColourLive;
				if (lbl_ColourLive != null)
				{
					lbl_ColourLive.Click -= value2;
				}
				_lbl_ColourLive = value;
				lbl_ColourLive = _lbl_ColourLive;
				if (lbl_ColourLive != null)
				{
					lbl_ColourLive.Click += value2;
				}
			}
		}

		internal virtual Label lbl_ColourALAP
		{
			get
			{
				return _lbl_ColourALAP;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = ChangeLabelBackcolour;
				Label lbl_ColourALAP = _lbl_ColourALAP;
				if (lbl_ColourALAP != null)
				{
					lbl_ColourALAP.Click -= value2;
				}
				_lbl_ColourALAP = value;
				lbl_ColourALAP = _lbl_ColourALAP;
				if (lbl_ColourALAP != null)
				{
					lbl_ColourALAP.Click += value2;
				}
			}
		}

		internal virtual CheckBox chk_NoReschedule
		{
			get
			{
				return _chk_NoReschedule;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Same sequence for the reschedule checkbox: unhook from the old control, store
				// the new one, then hook onto it.
				EventHandler value2 = chk_NoReschedule_CheckedChanged;
				CheckBox chk_NoReschedule = _chk_NoReschedule;
				if (chk_NoReschedule != null)
				{
					chk_NoReschedule.CheckedChanged -= value2;
				}
				_chk_NoReschedule = value;
				chk_NoReschedule = _chk_NoReschedule;
				if (chk_NoReschedule != null)
				{
					chk_NoReschedule.CheckedChanged += value2;
				}
			}
		}
	}
}
