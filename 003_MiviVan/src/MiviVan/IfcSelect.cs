/*
 * Wraps one IFC select value as a node whose first child, or that child's reference target, is the
 * chosen value.
 */
using System;
using Apex;

namespace MiviVan
{
	/// <summary>Wrapper for IFC Selects.</summary>
	public abstract class IfcSelect : IfcEntity
	{
		/// <summary>Value.</summary>
		/// <resource classIndex='301' index='0'/>
		[ApexResource(301)]
		public virtual IfcNode Value
		{
			get 
			{
				var nodes = Nodes;
				if (nodes.Length == 0)
					return null;

				// A reference child is resolved to its target; other children are returned as they
				// are.
				var n = (nodes[0] as IfcReference)?.Ref ?? nodes[0];
				return n as IfcNode;
			}
		}

		public static void AssignAttributes<T>(IfcNode node, int index, AssignContext context, bool compress) where T : IfcSelect
	{
			var nodes = node.Nodes;
			// A data group holds a list, so each of its children is wrapped in its own select.
			if (index < nodes.Length && nodes[index] is IfcDataGroup)
			{
				var dataGroup = (IfcNode)nodes[index];
				var count = dataGroup.Nodes.Length;
				for (var childIndex = 0; childIndex < count; childIndex++)
					AssignAttributes<T>(dataGroup, childIndex, context, compress);
			}
			else
			{
				var select = Activator.CreateInstance<T>();

				IfcNode.ArrangeNode(select, context);

				if (index < nodes.Length)
				{
					// A null child leaves the select empty, so Value returns null. The select then
					// takes the slot's place.
					if (!(nodes[index] is IfcNull))
						select.AddNodes(nodes[index]);
					nodes[index] = select;
				}

				select.AssignAttributes(node, context, compress);
			}
		}

		/// <summary>Converts to string.</summary>
		public override string ToString()
		{
			return base.ToString() + "=" + (Value?.ToString() ?? "Null");
		}

		/// <summary> Invoke component command. </summary>
		public override int Invoke(MSG cmd, object ip, object pp)
	{
			// user processing
			if (cmd == MSG.TreeCommand && ((int)ip) == 6309) // Selection options
			{
				// Selects only the wrapped value and expands the tree to it. Base handling still
				// runs afterwards.
				AppRootForm.InvokeCommand
				(
					PlanView,
					Command.SelectThisObjectOnlyExpandingTree,
					new SelectTheseObjectsOnlyExpandTree_Data
					{
						Selection = new[] { Value },
						Portal = Portal
					}
				);
			}

			return base.Invoke(cmd, ip, pp);
		}
	}
}
