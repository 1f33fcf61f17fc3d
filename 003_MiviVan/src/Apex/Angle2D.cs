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
        /// <summary>
        /// The line, and an arc of radius Clearance round its start from the X axis to the line,
        /// showing its angle.
        /// </summary>
        void RenderAngle(RenderContext context, DisplayList displayList)
        {
            iPlacement = RenderLine(context, displayList);
            // PlaceCircle measures its angles a quarter turn on from the X axis, as Circle2D allows for.
            float angle = (float)System.Math.Atan2(End.Y - Start.Y, End.X - Start.X);
            displayList.PlaceCircle(Start, clearance, CircleType.Hollow, System.Math.Min(0, angle) + (float)(System.Math.PI / 2), System.Math.Abs(angle), 0);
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
