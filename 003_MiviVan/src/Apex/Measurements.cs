/*
 * Keeps the list of measurement nodes for one plan view. Changes through Add, Remove and Clear ask
 * that view to repaint. Save and load deal only with DistanceMeasurements relevant to a given
 * model ID, and loading merges the stream's measurements into the list instead of replacing it.
 * The remaining methods look up distance measurements by Identity to report, zoom to, show or
 * hide, relabel or delete them.
 */
namespace Apex
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using MiviVan;

    public class Measurements
	{
		public IEnumerable<Apex.Node> GetMeasurements ()
		{
			return measurements;
		}

		List<Apex.Node> measurements = new List<Apex.Node>();
		readonly Plan.View planView;

		public Measurements (Plan.View planView)
		{
			this.planView = planView;
		}

		public void Remove (Apex.Node node)
		{
			// Repaints only when the node was actually in the list.
			if (measurements.Remove (node))
			{
				planView.RequestRepaint();
			}
		}

		public void Remove (Guid measurementID)
		{
			// ToArray takes a snapshot first, because removing from the list while enumerating it
			// directly would invalidate the enumerator.
			foreach (DistanceMeasurement measurement in measurements.OfType<DistanceMeasurement>()
				.Where (dm => dm.Identity.Equals (measurementID))
				.ToArray())
			{
				measurements.Remove (measurement);
				planView.RequestRepaint();
			}
		}

		public void Add (Node node)
		{
			measurements.Add (node);
			planView.RequestRepaint();
		}

		public void Clear ()
		{
			measurements.Clear();
			planView.RequestRepaint();
		}

		public bool SaveToStream (Stream stream, string modelID)
		{
			Archive ar = new Archive (stream, storing:true);
			// Version 60 is written ahead of the data, and LoadFromStream refuses anything newer.
			ar.Version = 60;
			ar.Serialize (ref ar.Version);
			// Only DistanceMeasurements relevant to the model are written. The count written must
			// equal the number of records that follow.
			var relDMs = measurements.OfType<DistanceMeasurement>()
				.Where (dm => dm.RevelantToModel (modelID)).ToArray();
			int count = relDMs.Count();
			ar.SerializeCount (ref count);
			foreach (var dm in relDMs)
			{
				dm.Serialize (ar);
			}
			return true;
		}

		public bool LoadFromStream (Stream stream, string modelID)
		{
			Archive ar = new Archive (stream, storing: false);
			ar.Serialize(ref ar.Version);

            // A newer archive is rejected before anything is read into the list, so the list stays
            // unchanged.
            if (ar.Version > 60)
            {
                return false;
            }

			int count = 0;
			ar.SerializeCount (ref count);
			List<Node> newDms = new List<Node>();
            List<Guid> ids    = new List<Guid>();
			for (int i = 0; i < count; ++i)
			{
				DistanceMeasurement dm = new DistanceMeasurement();
				dm.Serialize(ar);
				newDms.Add (dm);
				ids.Add (dm.Identity);
			}

			// Keeps existing measurements for other models and those for this model whose ID was
			// not loaded, then appends the loaded ones. With A and B for model M and C for another
			// model, loading A' and D for M gives B, C, A', D. Only DistanceMeasurement entries
			// survive the merge.
			IEnumerable<Node> relevant = measurements.OfType<DistanceMeasurement>()
				.Where (dm => !dm.RevelantToModel (modelID) || !ids.Contains (dm.Identity));
			IEnumerable<Node> all = relevant.Concat (newDms);
			measurements = all.ToList();
			return true;
		}

		public int GetModelMeasurements(string modelID, out Guid [] id, out string [] label,
			out double [] distance, out byte [] dimensions)
		{
			// All four arrays share one order, so index i in each describes the same measurement,
			// and the returned count equals their length.
			DistanceMeasurement[] dms = measurements.OfType<DistanceMeasurement>()
				.Where (dm => dm.RevelantToModel (modelID))
				.ToArray();
			int count = dms.Count();
			id         = dms.Select (dm => dm.Identity)          .ToArray();
			label      = dms.Select (dm => dm.Label)             .ToArray();
			distance   = dms.Select (dm => dm.Length)            .ToArray();
			dimensions = dms.Select (dm => dm.MeasurementTypeSummary).ToArray();
			return count;
		}

		public void ZoomToMeasurement(Guid id, bool preferSavedCameraAngle)
		{
			foreach (DistanceMeasurement measurement in measurements.OfType<DistanceMeasurement>()
				.Where (dm => dm.Identity.Equals (id) && dm.Length > 0))
			{
				var solWayPoints = measurement.SolarPolyLine.Select (pos => planView.SolarToWorld (pos)).ToList();
				if (preferSavedCameraAngle && measurement.worldQuats.Count > 0)
				{
					var wqs = measurement.worldQuats;
					// With a saved angle wanted and available, the camera orientation is taken
					// halfway, by slerp, between the first and last saved quaternions and is
					// passed on as Euler angles.
					Vector4 pitchq = wqs.First().Slerp (wqs.Last(), 0.5);
                    double roll, pitch, yaw;
					pitchq.ToEulerAngles (out roll, out pitch, out yaw);
					var worldEulerAngles = new WideVector3 {
						Roll  = roll,
						Pitch = pitch,
						Yaw   = yaw,
					};
					planView.Plan.Portal.PolyLineToGoodWorldToCamera (solWayPoints, worldEulerAngles);
				}
				else
				{
					planView.Plan.Portal.PolyLineToGoodWorldToCamera (solWayPoints);
				}
				measurement.RequestRepull();
			}
		}

		public void ShowMeasurements(Plan.View planView, Guid[] ids, bool show)
		{
			bool changedAtLeastOne = false;
			// Joining against the distinct IDs picks up each matching measurement once even if an
			// ID is repeated. Zero-length ones are skipped.
			DistanceMeasurement [] relMs = measurements.OfType<DistanceMeasurement>()
				.Join (ids.Distinct(), dm => dm.Identity, id => id, (dm, id) => dm)
				.Where (dm => dm.Length > 0)
				.ToArray();
			foreach (DistanceMeasurement measurement in relMs)
			{
				// The flag is flipped only where it disagrees with the request: with show true, a
				// measurement with explicitlyHidden true becomes visible.
				if (measurement.explicitlyHidden == show)
				{
					measurement.explicitlyHidden = !show;
					changedAtLeastOne = true;
				}
			}
			if (changedAtLeastOne)
			{
				// Visibility update and repaint happen only if a flag changed, and they act on the
				// planView argument, not the constructor's.
				planView.MeasurementManager.UpdateMeasurementVisibilities (relMs);
				planView.RequestRepaint();
			}
		}

		public void SetLabel (Guid id, string label)
		{
			foreach (DistanceMeasurement measurement in measurements.OfType<DistanceMeasurement>()
				.Where (dm => dm.Identity.Equals (id)))
			{
				measurement.Label = label;
			}
		}

        public void DeleteMeasurementsSolelyFor (IIfcProductRoot root)
        {
	    	string modelID = root.CloudModelStringID;
			// Walks backwards so RemoveAt does not shift entries that have not been visited yet.
			// Nodes that are not DistanceMeasurements count as false and are kept.
			for (int i = measurements.Count - 1; i >= 0; --i)
			{
				if ((measurements [i] as DistanceMeasurement)?.RevelantToModelOnly (modelID) ?? false)
				{
					measurements.RemoveAt (i);
				}
			}
        }
    }
}
