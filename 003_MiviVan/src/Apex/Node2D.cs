using System;

namespace Apex
	{
	/// <summary>
	/// Base class to resources that can display themselves in a portal as part of a 2D plan drawing.
	/// </summary>
	[ApexResource (ClassID.Node2D)]
	public class Node2D : Node
		{
		#region Fields
		string name;
		Transform2D trans;
		internal const float grabCircleSize = 5.0f;

		#endregion
		#region Constants

		const uint white=0xffffffff;
		#endregion

		/// <summary>
		/// Gets or sets the name of the object.
		/// </summary>
		[ApexResource(1)]
		public string Name
			{
			get 
				{
				// The getter flags the value as default whenever no name is stored, so the class
				// name it returns is only a fallback.
				ClassInfo.IsDefaultValue = name==null;
				return name!=null ? name : ClassInfo.GetClassName (this);
				}
			set
				{
				Transact(this, 1, Inval.Names|Inval.Properties);
				// An empty or null name is stored as null, which makes Name fall back to the class
				// name again.
				name=string.IsNullOrEmpty(value) ? null : value;
				}
			}

		/// <summary>
		/// Returns a string that represents the Node2D.
		/// </summary>
		public override string ToString()
			{
			return Name;	// Convenient, but may simply become long
			}

		[ApexResource(-123)]
		internal Transform2D Transform => trans;
		[ApexResource(100)]
		internal Vector2 Location => Transform.Location;

		[ApexResource(102)]
		internal float Angle
			{
			get
				{
				return trans.Angle;
				}
			set
				{
				// An unchanged angle returns before Transact, so a no-op assignment records no
				// transaction or invalidation.
				if (trans.Angle == value)
					return;
				Transact (this, 102, Inval.Properties|Inval.Render);
				trans.Angle = value;
				}
			}

		/// <summary>
		/// Name, base data, location, then angle: reads and writes share this sequence, so
		/// reordering breaks archives written earlier.
		/// </summary>
		public override void Serialize(Archive ar)
			{
			ar.Serialize (ref name);
			base.Serialize (ar);
			trans.Location.Serialize (ar);
			ar.Serialize(ref trans.Angle);
			}

		internal ViewPort3D FindAncestralPortal ()
			{
			return this.GetAncestral<ViewPort3D>();
			}
		#region Rendering
		protected override void Render (RenderContext context)
			{
			IDC dc=context.DDC.dc;
			dc.PushTransform(TransformID.OBJECT);
			// Children are rendered in this node's space; the PopTransform at the end must stay
			// paired with this push.
			dc.Transform=(Matrix)this.Transform * dc.Transform;
			base.Render(context);
			if (IsSelected)
				{
				Range3 box=Range3.Empty;
				object[] objectArray=Nodes;
				// The box covers only child Node2Ds, measured in this node's own space.
				GetBox(objectArray, Matrix.Identity, ref box);
				if (!box.IsEmpty)
					{
					dc.LineOrFigureColour=0xff8888ff;
					dc.LineWidth=0;
					dc.Transform=dc.Transform;
					dc.DrawRectangle (box.Min.X, box.Min.Y, box.Max.X-box.Min.X, box.Max.Y-box.Min.Y);
					// Grab handles are left out of the picking pass; only the rectangle is drawn
					// there.
					if (!Plan.RenderingForPicking)
						{
						RenderGrabHandle(context, new Vector2(box.Min.X, box.Min.Y), dc.LineOrFigureColour);
						RenderGrabHandle(context, new Vector2(box.Max.X, box.Min.Y), dc.LineOrFigureColour);
						RenderGrabHandle(context, new Vector2(box.Min.X, box.Max.Y), dc.LineOrFigureColour);
						RenderGrabHandle(context, new Vector2(box.Max.X, box.Max.Y), dc.LineOrFigureColour);
						}
					}
				}
			dc.PopTransform(TransformID.OBJECT);
			}

		public uint RenderGrabHandle(RenderContext context, in Vector2 objectSpaceGrabPos, uint innerColour = white, bool usePortal = false)
			{
			DDC ddc = context.DDC;
			IDC dc = ddc.dc;
			dc.PushTransform(TransformID.GRABCIRCLE);
			Vector3 v = Matrix.TransformCoord(objectSpaceGrabPos, dc.Transform);
			// ^^^ Grab handles in whatever space we're passed.

			if (usePortal)
				{
				var portal = Portal;
				if (portal != null)
					v = Matrix.TransformCoord(v, portal.WorldToPick);
				// ^^^ Grab handles shunt to the portal
				}

			// The transform is replaced by a uniform scale about the already-transformed position,
			// so the handle keeps radius 5 whatever the object's scale or rotation.
			dc.Transform = Matrix.IdScale(grabCircleSize).Translate(v);
			ddc.Colour(System.Drawing.Color.Black);
			uint dispID=context.DDC.HUDDisplayList.PlaceUnitCircle(CircleType.SolidLate, (float)(2.0 * Math.PI)); 
			// The inner circle is half size, radius 2.5 over the black radius-5 disc; the returned
			// ID is the black circle's.
			dc.Transform = Matrix.Scale(0.5f, dc.Transform);
			ddc.Colour(innerColour);
			context.DDC.HUDDisplayList.PlaceUnitCircle(CircleType.SolidLate, (float)(2.0*Math.PI));
			dc.PopTransform(TransformID.GRABCIRCLE);

			return dispID;
			}

		/// <param name="m">
		/// Transform applied to subnodes at the time of the call. The box is assumed
		/// to lie in the parent's (this) space. 
		///</param>
		///<param name="box">
		/// A box that's already accumulated some stuff from other source(s).
		///</param>
		protected virtual void GetBox(Matrix m, ref Range3 box)
			{
			object[] nodeArray=Nodes;
			GetBox(nodeArray, m, ref box);
			}
		/// <remarks>
		/// This is exposed because we also want to use it for Plan, to get the scope.
		///</remarks>
		public static void GetBox (object[] nodes, Matrix m, ref Range3 box)
			{
			// An empty array leaves the box untouched; entries that aren't Node2D are skipped.
			int n = nodes.Length;
			if (n!=0)
				{
				Matrix44 m44 = m.Values;
				for (int i=0; i<n; ++i)
					{
					if (nodes[i] is Node2D node)
						{
						Transform2D trans=node.Transform;
						node.GetBox((Matrix)trans * (Matrix)m44, ref box);
						}
					}
				}
			}
		#endregion Rendering
		}
	}
