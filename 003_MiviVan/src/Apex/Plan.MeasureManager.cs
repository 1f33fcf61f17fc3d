/*
 * Turns the chain of terminals picked in measurement mode into one stored distance measurement.
 * Each consecutive pair of terminals is measured as a segment, segments that yield nothing are
 * dropped, and the rest are combined. A result of positive length gets the action's axes, a new
 * Guid and the start and end models, is added to measurements and is announced through
 * OnMeasurementAdded; anything else restores the cursor. Measurement mode ends either way.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MiviVan;

namespace Apex
{
	public partial class Plan
	{
		public partial class MeasureManager
		{
			public delegate void MeasurementAddedEventHandler(object sender, Guid id);  

			void FinishMeasurementInner(GizmoPickAction action)
			{
				planView.SetCursor(planView.CompositeCursor(true, firstDimensionality, measurementDimensionality), true);
				var measures = new List<DistanceMeasurement>();
				// Pairs are (0,1), (1,2) and so on, so three terminals give up to two segments.
				for (int n = 1; n < terminals.Count; n++)
				{
					var overrideShapes = new WideLine3(terminals[n - 1].RepresentativePointSolar, terminals[n].RepresentativePointSolar);
					var measure = DistanceMeasurement.FindSegmentGeneral(planView, planView.CursorAction, terminals[n - 1].Terminal, terminals[n].Terminal, overrideShapes);
					if (measure != null)
					{
						measures.Add(measure);
					}
				}
				var cMeasure = DistanceMeasurement.CombineMeasures(measures);
				if (cMeasure != null)
				{
					for (int n = 0; n < terminals.Count; n++)
					{
						cMeasure.worldQuats.Add(terminals[n].WorldQuat);
					}
				}
				if (cMeasure != null && cMeasure.Length > 0)
				{
					cMeasure.PullForVisibility(planView);
					// MeasureHoriz gives 2, MeasureVert gives 1, and any other action gives 3.
					byte axesActedOn = action == GizmoPickAction.MeasureHoriz ? (byte)2 :
					                   action == GizmoPickAction.MeasureVert  ? (byte)1 : (byte)3;
					cMeasure.SetDefinitionDimensions(axesActedOn, firstDimensionality, measurementDimensionality);
					cMeasure.Identity = Guid.NewGuid();
					cMeasure.StartModel = terminals[0].Product.ProductsRoot.CloudModelStringID;
					// Reading the last terminal relies on a positive-length measure always having at
					// least two terminals.
					cMeasure.EndModel = terminals[terminals.Count - 1].Product.ProductsRoot.CloudModelStringID;
					cMeasure.ImplicitlyHidden = false;
					measurements.Add(cMeasure);
					OnMeasurementAdded(cMeasure.Identity);
				}
				else
				{
					planView.RevertCursor();
					View.ShowNOCursor();
				}
				EndMeasurementMode();
			}
        }
	}
}
