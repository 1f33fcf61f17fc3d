/*
 * Corrects the windings of a set of 2D loops so nested loops alternate direction. Loop2D holds a
 * point array and gets its signed area from a fan of triangles; NestableLoop first turns every
 * loop to the cutter winding, then builds a containment tree under a root with no loop, then
 * reverses loops by depth. Containment between two loops is judged by one vertex only.
 */
#pragma warning disable IDE0060 // Remove unused parameter
#pragma warning disable CS0168 // Variable is declared but never used
#pragma warning disable CA1045 // Do not pass types by reference
#pragma warning disable CA1806 // Do not ignore method results
#pragma warning disable CS0169

using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex.BIM
	{
	class Loop2D
		{
		#region Properties
		public WideVector2[] Points
			{
			get ;
			protected set ;
			}

		/// <summary>
		/// Twice the signed area, summed over the fan of triangles from Points[0]; null or fewer
		/// than three points give 0. Example: (0,0),(1,0),(1,1),(0,1) gives two triangles of 1
		/// each, 2 in all.
		/// </summary>
		public double AreaX2
			{
			get
				{
				if (Points==null)
					return 0;
				double ret=0;
				for (int i=2; i<Points.Length; ++i)
					ret+=WideVector2.SignedAreaOfTriangleX2(in Points[0], in Points[i-1], in Points[i]);
				return ret;
				}
			}
		#endregion

		public Loop2D (WideVector2[] loop)
			{
			Points = loop;
			}

		public bool IsClockwise ()
			{
			return AreaX2 < 0;
			}

		/// <summary>
		/// A null point array counts as containing every point.
		/// </summary>
		public bool Contains (WideVector2 point)
			{
			if (Points==null)
				return true;
			return point.PointInPoly(Points);
			}

		public virtual void Reverse()
			{
			if (Points!=null)
				Array.Reverse(Points);
			}

		public void Visualize ()
			{
			Geometry.LoopyFace face=new Geometry.LoopyFace(4);
			foreach (var p in Points)
				face.undupedVertices.Add(new Geometry.Vertex(p.XY0));
			}
		}

	class NestableLoop
		{
		#region Fields
		private Loop2D					loop;
		private List<NestableLoop>		children = new List<NestableLoop>();
		#endregion

		private NestableLoop(Loop2D loop, bool clockwiseCutters)
			{
			this.loop=loop;
			if (loop==null)
				return;
			// A zero area counts as not clockwise, so such a loop is reversed when
			// clockwiseCutters is true.
			if (this.loop.IsClockwise() != clockwiseCutters) // true if one and only one is applicable. In other words, the opposite
				this.loop.Reverse();
			}

		/// <summary>
		/// Descends into the first child that holds this loop's first point; otherwise adopts every
		/// child whose first point lies inside this loop and joins the outer loop's children.
		/// </summary>
		private void PlaceSomewhereInside (NestableLoop outerLoop)
			{
			List<NestableLoop> inners=new List<NestableLoop>();

			foreach (var existing in outerLoop.children)
				{
				if (existing.loop.Contains(loop.Points[0]))
					{
					this.PlaceSomewhereInside(existing);
					return;
					}
				if (loop.Contains (existing.loop.Points[0]))
					inners.Add (existing);
				}
			foreach (var inner in inners)
				{
				outerLoop.children.Remove(inner);
				this.children.Add (inner);
				}
			outerLoop.children.Add (this);
			}

		private void AlternateWindingsRecursive(bool reverse)
			{
			if (reverse && this.loop!=null)
				this.loop.Reverse();
			foreach (var child in this.children)
				child.AlternateWindingsRecursive(!reverse);
			}

		public static void CorrectLoopWindings (List<Loop2D> loops, bool clockwiseCutters)
			{
			NestableLoop root=new NestableLoop (null, clockwiseCutters);
			foreach (var loop in loops)
				{
				var nl=new NestableLoop(loop, clockwiseCutters);
				nl.PlaceSomewhereInside(root);
				}

			// The root has no loop, so top-level loops keep the cutter winding, loops directly
			// inside them are reversed, and so on alternately down the tree.
			root.AlternateWindingsRecursive(true);
			}
		}
	}
