/*
 * Holds state for resolving node references: a lookup from integer keys to nodes, plus a pending
 * list whose mere presence signals outstanding work.
 */
using MiviVan;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PARAM = System.Object;

namespace Apex
{
	public class ReferenceLookups
	{
		internal List<Node.Reference> oldStyleReferenceList;
		internal Dictionary<int, Node> referenceLookUp;
		internal List<IfcNode.NodeReference> referencesToSolve;

		/// <summary>
		/// True whenever the list exists, even if it is empty.
		/// </summary>
		public bool HasReferencesToSolve => referencesToSolve != null;

		/// <summary>
		/// Leaves oldStyleReferenceList untouched.
		/// </summary>
		public void ResetReferences()
		{
			referencesToSolve = null;
			referenceLookUp = null;
		}
	}
}
