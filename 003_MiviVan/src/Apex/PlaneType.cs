namespace Apex
{
	public partial class Plan
	{
		/// <summary>
		/// How a clipping plane made by a click is oriented. The embeddable control's own PlaneType
		/// converts by value.
		/// </summary>
		public enum PlaneType
		{
			Horizontal,
			ObjectAlignedVertical,
			ObjectAligned,
			XValueAligned,
			YValueAligned,
			CameraAlignedVertical,
		}
	}
}
