using System.Windows.Forms;


namespace Apex
{
    [ApexResource(ClassID.Angle2D)]
    partial class Angle2D : Line2D
    {
        /// <summary>
        /// Clearance is written after the base fields, so the order of the archive depends on this
        /// sequence.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref clearance);
        }
        float clearance = 100;
        [ApexResource(90)]
        public float Clearance
        {
            get { return clearance; }
            set
            {
                // Only a real change records a transaction and invalidates properties and
                // rendering.
                if (clearance == value) return;
                Transact(this, 90, Inval.Properties | Inval.Render);
                clearance = value;
            }
        }
        // Render
        protected override void RenderInner(RenderContext context)
        {
            // Angles are not drawn in the picking pass, so they cannot be picked.
            if (Plan.RenderingForPicking) return;
            if (Portal == null) return;
            RenderAngle(context, context.DDC.DisplayList);
        }
    }

}
