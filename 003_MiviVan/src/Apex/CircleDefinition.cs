using System.Windows.Forms;


namespace Apex
{
    public partial class CircleDefinition
    {
        /// <summary>
        /// The three points are always present, so Serialize can index 0 to 2 without checks.
        /// </summary>
        Vector2[] points = new Vector2[3];
        Vector2 centre;
        float radius;
        CircleInputs inputs;
        
        public Vector2[] Points
        {
            get => points;
            set => points = value;
        }
        public Vector2 Centre
        {
            get => centre;
            set => centre = value;
        }
        public CircleDefinition()
        {
        }

        public CircleDefinition(Vector2 centre, float radius)
        {
            Inputs = CircleInputs.CentrePointAndRadius;
            Centre = centre;
            Radius = radius;
            CreateThreeCompatiblePoints();
        }

        public float Radius
        {
            get => radius;
            set => radius = value;
        }
        public CircleInputs Inputs
        {
            get => inputs;
            set => inputs = value;
        }

        /// <summary>
        /// The points array is cloned so the copy does not share its array with this instance.
        /// </summary>
        public CircleDefinition Copy()
        {
            return new CircleDefinition
            {
                Points = (Vector2[])Points.Clone(),
                Centre = this.Centre,
                Radius = this.Radius,
                Inputs = this.Inputs
            };
        }

        /// <summary>
        /// The same method reads or writes, depending on the archive. The order is inputs, then the
        /// three points, then centre, then radius, and both sides must keep it.
        /// </summary>
        public void Serialize(Archive ar)
        {
            int inputsInt = (int)Inputs;
            ar.Serialize(ref inputsInt);
            // Written back so that a read restores the enum from the stored integer.
            Inputs = (CircleInputs)inputsInt;
            Points[0].Serialize(ar);
            Points[1].Serialize(ar);
            Points[2].Serialize(ar);
            centre.Serialize(ar);
            ar.Serialize(ref radius);
        }
    }
}
