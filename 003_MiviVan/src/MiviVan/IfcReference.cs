using Apex;

namespace MiviVan
{
	/// <summary>
	/// This is used to wrap a reference to an IfcNode in the import graph.
	/// </summary>
	[ApexResource(ClassID.IfcReference)]
	public class IfcReference : IfcDefinedType
	{
		/// <summary>
		/// Tree command number that asks for the referenced node to be selected.
		/// </summary>
		private const int SelectObjectCommand = 6309;

		private IfcNode reference;

		/// <summary>
		/// Create a new Reference to an IfcNode, probably an IfcLineNumberReference for imports.
		/// </summary>
		public IfcReference() { }

		/// <summary>
		/// Create a new Reference to an IfcNode, probably an IfcLineNumberReference for imports.
		/// </summary>
		public IfcReference(IfcNode reference, IfcReference replacing = null)
		{
			// Taking over the replaced reference's index keeps its slot in the parent when one
			// reference is swapped for another.
			this.reference = reference;
			if (replacing != null)
				indexInParent = replacing.indexInParent;
		}

		/// <summary>
		/// Selects the referenced node in the tree when asked to.
		/// </summary>
		public override int Invoke(MSG cmd, object ip, object pp)
		{
			switch (cmd)
			{
				case MSG.TreeCommand:
					if (
						(int)ip == SelectObjectCommand
						)
					{
						// Selects only the referent and expands the tree down to it; the message
						// still goes on to the base handler afterwards.
						var PDF = new SelectTheseObjectsOnlyExpandTree_Data
							{ Selection = new Node[] { reference }, Portal = Portal };
						AppRootForm.InvokeCommand(PlanView, Command.SelectThisObjectOnlyExpandingTree, PDF);
					}
					break;
			}
			return base.Invoke(cmd, ip, pp);
		}

		private int indexInParent = -1;

		/// <summary>The index of this reference in its parent.</summary>
		public int IndexInParent { get => indexInParent; set => indexInParent = value; }

		/// <summary>
		/// The referenced node.
		/// </summary>
		public IfcNode Ref { get => reference; set => reference = value; }

		/// <summary>
		/// True when the referent is still an unresolved line number reference.
		/// </summary>
		public bool IsLineNumberReference() => reference is IfcLineNumberReference;


		internal override IfcNode Clone()
		{
			// The clone shares the same referent and starts with index -1, because no reference to
			// replace is given.
			IfcNode node = new IfcReference(this.reference, null);
			CloneNodes(this, node);
			return node;
		}


		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// Writes the referent as a node reference rather than embedding it, so shared nodes
			// are not duplicated.
			ar.SerializeNodeReference(this, () => Ref);
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			// An unresolved line number prints as itself; a reference to a reference counts as
			// unsolved.
			if (IsLineNumberReference())
				return reference.ToString();

			if (reference is IfcReference)
				return "Unsolved";

			return "#" + (reference?.ToString() ?? "null").ToString();
		}

		/// <inheritdoc/>
		protected override void Render(RenderContext context) => Node.RenderNode(context, Ref);
	}
}
