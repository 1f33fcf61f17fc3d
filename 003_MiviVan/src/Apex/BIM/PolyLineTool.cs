
namespace Apex.BIM
	{
	/// <summary>
	/// A tool that allows movement of points in a PolyLine
	/// </summary>
	class PolyLineTool : Tool
		{
		#region Properties

		private CookieCutter PolyLine
			{
			get;
			set;
			}
		private int MovingPoint
			{
			get;
			set;
			}
		private Matrix44 WorldTo01
			{
			get;
			set;
			}

		private Matrix44 O1ToWorld
			{
			get;
			set;
			}

		private float boxZ;
		#endregion
		#region Methods and private

		private ViewPort3D Portal => PlanView.Plan.Portal;
		private Plane movementPlaneWorld;
		private Vector2 gripPickOffset;
		private bool preInited;

		/// <summary>
		/// Do state setup before OnBegin gets its first chance to process a mouse-drag start
		/// </summary>
		/// <returns>
		/// Plane that we'll define movement on
		/// </returns>
		public Plane PreInit(CookieCutter polyLine, int movingPoint, in Matrix44 o1ToWorld, in Matrix44 worldTo01, float boxZ)
			{
			this.PolyLine=polyLine;
			this.MovingPoint=movingPoint;
			WorldTo01=worldTo01;
			O1ToWorld=o1ToWorld;
			this.boxZ=boxZ;
			preInited=true;
			movementPlaneWorld=new Plane (new WideVector3 (0, 0, 1), new WideVector3 (0, 0, boxZ));
			movementPlaneWorld=movementPlaneWorld.Transform (o1ToWorld.Wide);
			return movementPlaneWorld;
			}

		/// <summary>
		/// The drag starts where the press meets the movement plane; the point keeps its offset
		/// from there.
		/// </summary>
		public override bool Init (PickInfo pick)
			{
			if (!preInited || !PlanePos01(pick, out Vector2 grip))
				return false;
			gripPickOffset=grip-PolyLine.Points[MovingPoint].Narrow;
			return true;
			}

		public override void OnMove (PickInfo pick)
			{
			if (PlanePos01(pick, out Vector2 at))
				PolyLine.SetPoint(MovingPoint, (at-gripPickOffset).Wide, Portal);
			}

		/// <summary>
		/// Where the pick's ray meets the movement plane, in the line's 0..1 space.
		/// </summary>
		private bool PlanePos01 (PickInfo pick, out Vector2 pos01)
			{
			Portal.PickToWorldSpaceRay(pick.PickPos.Wide, out WideVector3 origin, out WideVector3 direction, true);
			double? t=movementPlaneWorld.ParametricLineIntersect(origin, origin+direction);
			pos01=t==null ? default(Vector2) : WorldTo01.Wide.TransformCoord(origin+direction*t.Value).XY.Narrow;
			return t!=null;
			}

		public override bool	OnUp ()
			{
			return base.OnUp();
			}
		#endregion
		}
	}
