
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

		public override bool	OnUp ()
			{
			return base.OnUp();
			}
		#endregion
		}
	}
