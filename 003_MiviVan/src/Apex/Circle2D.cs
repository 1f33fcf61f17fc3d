using Apex;
using System;
using System.Drawing;

namespace Apex
{
	[ApexResource(ClassID.Circle2D)]
	partial class Circle2D : Node2D
	{
        public enum GrabHandle
        {
            EdgePoint1 = 0,
            EdgePoint2 = 1,
            EdgePoint3 = 2,
            Centre = 3,
            None, // always keep last
            Max = None
        }

        class NullTool : Tool
        {
            public override bool Init(PickInfo pick) => true;
        }

        class CircleTool : Tool
        {
            protected Circle2D circle;
            protected ViewPort3D portal;
            protected Vector2 prevObjPlaneHit;
            Matrix44 objectToWorld;
            protected GrabHandle grab;

            public override bool Init(PickInfo info)
            {
                circle = info.Node as Circle2D;
                if (circle == null)
                    return false;

                portal = circle.FindAncestralPortal();
                if (portal == null)
                    return false;

                objectToWorld = (Matrix44)dc.ObjectToWorldFor(
                    PlanView.Tool3DDisplayList.ptr, circle.iPlacement);
                grab = circle.IsGrabPrimitive(ref info);
                portal.PickToObjectSpaceXY(
                    pick: info.PickPos, matrix: objectToWorld, xy: out prevObjPlaneHit);
                return true;
            }

            public override void OnRender(RenderContext context)
            {
                DDC ddc = context.DDC;

                DisplayList displayList = ddc.HUDDisplayList;

                if (displayList == null)
                    return;

                ddc.dc.PushTransform(22);
                ddc.dc.Transform = objectToWorld * portal.WorldToPick;
                circle.RenderCircleOnly(ddc, displayList);
                ddc.dc.PopTransform(22);
            }


            public override bool OnUp()
            {
                circle.CauseRebuild();
                return true;
            }
        }

		CircleDefinition def = new CircleDefinition();
		public CircleDefinition Definition
		{
			get
			{
				return def;
			}
			set
			{
				def = value;
			}
		}

		protected float lineWidth;
		protected UInt32 lineColour;
#if true
		private float dashGap;
		private float dashLength1 = 8;
		private float dashLength2;
		private float dashLength3;
#endif
		internal UInt32 iPlacement = UInt32.MaxValue;

		public IntPtr grabDisplayListPtr;
		public uint[] grabHandle = new uint[(int)GrabHandle.Max];

		#region ApexResource attributes

#if true

		[ApexResource(400)]
		public float DashGap
		{
			get
			{
				return this.dashGap;
			}
			set
			{
				this.Transact(ref this.dashGap, value, this, 400, Inval.Properties | Inval.Render);
			}
		}

		[ApexResource(401)]
		public float DashLength1
		{
			get
			{
				return this.dashLength1;
			}
			set
			{
				this.Transact(ref this.dashLength1, value, this, 401, Inval.Properties | Inval.Render);
			}
		}

		[ApexResource(402)]
		public float DashLength2
		{
			get
			{
				return this.dashLength2;
			}
			set
			{
				this.Transact(ref this.dashLength2, value, this, 402, Inval.Properties | Inval.Render);
			}
		}

		[ApexResource(403)]
		public float DashLength3
		{
			get
			{
				return this.dashLength3;
			}
			set
			{
				this.Transact(ref this.dashLength3, value, this, 403, Inval.Properties | Inval.Render);
			}
		}

		#endif

		/// <summary>
		/// Moves one of the three defining points as one undoable step and recalculates the circle.
		/// </summary>
		void SetPoint(ref Vector2 value, int index, int resourceID)
		{
			if (Definition.Points[index].Equals(value))
				return;

			Transact(this, resourceID, Inval.Properties | Inval.Render);
			Definition.Points[index] = value;
			Definition.Recalc();
		}

		[ApexResource(160)]
		public Vector2 Point1
		{
			get
			{
				return Definition.Points[0];
			}
			set
			{
				SetPoint(ref value, 0, 160);
			}
		}

		[ApexResource(161)]
		public Vector2 Point2
		{
			get
			{
				return Definition.Points[1];
			}
			set
			{
				SetPoint(ref value, 1, 161);
			}
		}

		[ApexResource(162)]
		public Vector2 Point3
		{
			get
			{
				return Definition.Points[2];
			}
			set
			{
				SetPoint(ref value, 2, 162);
			}
		}

		[ApexResource(163)]
		public Vector2 Centre
		{
			get
			{
				return Definition.Centre;
			}
		}

		[ApexResource(10)]
		[System.ComponentModel.TypeConverter(
			typeof(LengthConverter))]
		public float Radius
		{
			get
			{
				return Definition.Radius;
			}
			set
			{
				if (Definition.Radius == value)
					return;

				Transact(this, 10, Inval.Properties | Inval.Render);
				Definition.Radius = value;

				Definition.Recalc();
			}
		}

		[ApexResource(20)]
		public CircleInputs Inputs
		{
			get
			{
				return Definition.Inputs;
			}
		}

		[ApexResource(103)]
		public float LineWidth
		{
			get
			{
				return lineWidth;
			}
			set
			{
				if (lineWidth != value)
				{
					Transact(this, 103, Inval.Properties | Inval.Render);
					lineWidth = value;
				}
			}
		}

		[ApexResource(111, Order = ApexResourceAttribute.SortOrder.Text)]
		[System.ComponentModel.TypeConverter(
			typeof(ColorConverter))]
		public Int32 LineColor
		{
			get
			{
				return (Int32)lineColour;
			}
			set
			{
				if ((Int32)lineColour != value)
				{
					Transact(this, 111, Inval.Properties | Inval.Render);
					lineColour = (UInt32)value;
				}
			}
		}
		#endregion

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			Definition.Serialize(ar);

			ar.Serialize(ref lineWidth);
			ar.Serialize(ref lineColour);

			if (ar.Storing || ar.Version >= 2)
			{
				ar.Serialize(ref dashGap);
				ar.Serialize(ref dashLength1);
				ar.Serialize(ref dashLength2);
				ar.Serialize(ref dashLength3);
			}
		}

		public override int Invoke(
			MSG cmd,
			object ip,
			object pp)
		{
			return base.Invoke(cmd, ip, pp);
		}

		protected override void GetBox(Matrix m, ref Range3 box)
		{
			base.GetBox(m, ref box);
		}

		protected override void Render(RenderContext context)
		{
			if (Plan.RenderingForPicking)
			{
				return;
			}

			if (!Plan.RenderHUDOnly)
			{
				var dc = context.DDC.dc;
				dc.PushTransform(20);
				dc.Transform = Transform * dc.Transform;

				RenderInner(context);

				dc.PopTransform(20);

                grabHandle[0] = UInt32.MaxValue;
                grabHandle[1] = UInt32.MaxValue;
                grabHandle[2] = UInt32.MaxValue;
                grabHandle[3] = UInt32.MaxValue;

            }
			else
			{
				RenderGrabHandles(context);
			}
		}

		void RenderGrabHandles(RenderContext context)
		{
			var ddc = context.DDC;

			if (ddc.HUDDisplayList == null)
			{
				throw new Exception("no display list");
			}

			var dc = ddc.dc;
			dc.PushTransform(21);
			dc.Transform = (Matrix)Transform * dc.Transform;

			grabDisplayListPtr = ddc.HUDDisplayList.ptr;

			if (Definition.Inputs == CircleInputs.CentrePointAndRadius)
			{
				grabHandle[(uint)GrabHandle.Centre] =
					RenderGrabHandle(context, Definition.Centre, uint.MaxValue, false);
			}
			else if (this.Definition.Inputs == CircleInputs.OneEdgePointAndCentre)
			{
				grabHandle[(uint)GrabHandle.Centre] =
					RenderGrabHandle(context, Definition.Centre, uint.MaxValue, false);
				grabHandle[(uint)GrabHandle.EdgePoint1] =
					RenderGrabHandle(context, Definition.Points[0], uint.MaxValue, false);
			}
			else if (this.Definition.Inputs == CircleInputs.TwoEdgePointsAndRadius)
			{
				grabHandle[(uint)GrabHandle.EdgePoint1] =
					RenderGrabHandle(context, Definition.Points[0], uint.MaxValue, false);
				grabHandle[(uint)GrabHandle.EdgePoint2] =
					RenderGrabHandle(context, Definition.Points[1], uint.MaxValue, false);
			}
			else if (this.Definition.Inputs == CircleInputs.ThreeEdgePoints ||
				this.Definition.Inputs == CircleInputs.ThreeEdgePointsArc)
			{
				grabHandle[(uint)GrabHandle.EdgePoint1] =
					RenderGrabHandle(context, Definition.Points[0], uint.MaxValue, false);
				grabHandle[(uint)GrabHandle.EdgePoint2] =
					RenderGrabHandle(context, Definition.Points[1], uint.MaxValue, false);
				grabHandle[(uint)GrabHandle.EdgePoint3] =
					RenderGrabHandle(context, Definition.Points[2], Color.Green.ARGB(), false);
			}

			dc.PopTransform(21);
		}


		protected virtual void RenderInner(RenderContext context)
		{
			if (Nodes.Length != 0)
			{
				RenderSubNodes(context);
			}

			if (Plan.RenderingForPicking)
			{
				return;
			}

			iPlacement = uint.MaxValue;

			if (Portal == null)
				return;

			iPlacement = RenderCircleOnly(context.DDC, context.DDC.DisplayList);
		}

		uint RenderCircleOnly(DDC ddc, DisplayList displayList)
		{
			ddc.dc.LineWidth = lineWidth;

			bool pick = false;

			if (ddc.HUDDisplayList == displayList)
			{
				// If we're rendering into the HUD display list,
				// it's because we're rendering grab-handles.
				// We set a throbbing highlight colour.

				var complementary = this.lineColour.Contrast();
				var amplitude = 0.5f;
				var constant = 0.5f;
				var alpha = constant + amplitude * Math.Cos(DateTime.Now.Millisecond * 2.0 * Math.PI / 1000);
				ddc.Colour(lineColour.Lerp(complementary, (float)alpha));

				var portal = this.FindAncestralPortal();
				if (portal.Perspective)
					ddc.dc.LineWidth *= 100;
			}
			else
			{
				ddc.Colour(lineColour);
			}

			if (def.Inputs == CircleInputs.ThreeEdgePointsArc)
			{
				if (!pick && def.Curvature < 0.01f)
				{
					// Render as a straight line.

					// Otherwise the curvature would be too
					// extreme after all our transformations.

					if (pick)
					{
						ddc.dc.LineWidth = 0.5f;
					}
					else
					{
						ddc.dc.SetDashStyle(dashGap, dashLength1, dashLength2, dashLength3);
					}

					var result = displayList.PlaceLineSegment(
						(Vector3)Definition.Points[0],
						(Vector3)Definition.Points[1]);

					if (!pick)
					{
						ddc.dc.SetDashStyle(0, 1, 0, 0);
					}

					return result.From;
				}

				double sweepStart;
				double sweepEnd;
				Definition.GetSweep(out sweepStart, out sweepEnd);

				if (!pick)
				{
					ddc.dc.SetDashStyle(dashGap, dashLength1, dashLength2, dashLength3);
				}

				var result2 = displayList.PlaceCircle(
					Definition.Centre,
					Definition.Radius,
					pick ? CircleType.Solid : CircleType.Hollow,
					(float)(sweepStart + Math.PI / 2),
					(float)(sweepEnd - sweepStart),
					0);

				if (!pick)
				{
					ddc.dc.SetDashStyle(0, 1, 0, 0);
				}

				return result2;
			}
			else
			{
				if (!pick)
				{
					ddc.dc.SetDashStyle(dashGap, dashLength1, dashLength2, dashLength3);
				}
				var result = displayList.PlaceCircle(
					Definition.Centre,
					Definition.Radius,
					pick ? CircleType.Solid : CircleType.Hollow,
					0,
					(float)(2 * Math.PI),
					0);
				if (!pick)
				{
					ddc.dc.SetDashStyle(0, 1, 0, 0);
				}

				return result;

			}
		}

		public virtual GrabHandle IsGrabPrimitive(ref PickInfo pick)
		{
			if (!pick.IsBatched)
				return GrabHandle.None;

			if ((IntPtr)grabDisplayListPtr != pick.DisplayListPtr)
				return GrabHandle.None;

            foreach (var handle in new []
				     {
					     GrabHandle.EdgePoint1,
					     GrabHandle.EdgePoint2,
					     GrabHandle.EdgePoint3,
					     GrabHandle.Centre
				     })
            {
	            if ((grabHandle[(int)handle] == (ulong)pick.Primitive) ||
	                (grabHandle[(int)handle] == (ulong)pick.Primitive - 1))
		            return handle;
            }

            return GrabHandle.None;
		}
	}
}
