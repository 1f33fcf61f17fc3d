using System.Collections.Generic;

namespace Apex
{
	/// <summary>
	/// One end of a distance measurement: a point (0), a line (1), a face (2) or a whole mesh (3).
	/// Faces and meshes give their world triangles.
	/// </summary>
	public interface IMeasurementTerminal
	{
		int Dimensionality { get; }
		List<IGroup<WideVector3>> Triangles { get; }
	}
}
