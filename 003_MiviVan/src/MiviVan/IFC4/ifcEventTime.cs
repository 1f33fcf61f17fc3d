/*
 * Stores the four dates of an IFC4 event time as the strings read from slots 3 to 6, with no
 * parsing into date types. Serialize writes them after the base data in the order actual, early,
 * late, schedule.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcEventTime4)]
	public class IfcEventTime : IfcSchedulingTime {
		public new const string	TypeName = "IFCEVENTTIME";
		private string actualDate;
		private string earlyDate;
		private string lateDate;
		private string scheduleDate;
		[Apex.ApexResource(320)]
		public string ActualDate	{	get { return actualDate; }		}
		[Apex.ApexResource(321)]
		public string EarlyDate	{	get { return earlyDate; }		}
		[Apex.ApexResource(322)]
		public string LateDate	{	get { return lateDate; }		}
		[Apex.ApexResource(323)]
		public string ScheduleDate	{	get { return scheduleDate; }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// "" is passed as the default for an absent slot. Values are kept exactly as read, so
			// any date format check is left to callers.
			actualDate	= IfcNode.GetOptionalValue((IfcNode)this, 3, "");
			earlyDate	= IfcNode.GetOptionalValue((IfcNode)this, 4, "");
			lateDate	= IfcNode.GetOptionalValue((IfcNode)this, 5, "");
			scheduleDate	= IfcNode.GetOptionalValue((IfcNode)this, 6, "");
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref actualDate);
			ar.Serialize(ref earlyDate);
			ar.Serialize(ref lateDate);
			ar.Serialize(ref scheduleDate);
		}
	}
}
