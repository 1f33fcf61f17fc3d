using System;

namespace Apex
{
    /// <summary>
    /// Represents the properties of a texture to apply to a 2D object
    /// </summary>
    [ApexResource(ClassID.Texture2D)]
    class Texture2D : Node
    {
        #region Fields
        /// <summary>
        /// Name of the texture to use
        /// </summary>
        string textureName;

        /// <summary>
        /// Offset value for the texture
        /// </summary>
        Vector2 offs;

        /// <summary>
        /// Scaling values for the texture
        /// </summary>
        Vector2 scale;

        #endregion

        #region Serialization
        /// <summary>
        /// Serialise state
        /// </summary>
        /// <param name="ar">Archive to serialise to or from.</param>
        public override void Serialize(Archive ar) 
        {
            // Field order must match for reading and writing.
            base.Serialize(ar);

            ar.Serialize(ref textureName);
            this.offs.Serialize(ar);
            this.scale.Serialize(ar);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Draw this object and all its children on given device context.
        /// </summary>
        /// <param name="context">Rendering context.</param>
        protected override void Render(RenderContext context)
        {
            
        }

        /// <summary>
        /// Process mouse click associated with object by passing it on to the parent.
        /// </summary>
        /// <param name="pick">Pick point information.</param>
        /// <param name="chord">The mouse event that took place (single, double, doubledown, etc).</param>
        /// <returns></returns>
        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            // A texture has no click handling of its own, and a parentless texture ignores clicks.
            if (Parent == null)
                return null;

            return Parent.OnMouse(pick, chord);
        }
        #endregion

        #region Properties

        #region Node properties

        #region sizes&colors
        /// <summary>
        /// Gets or sets the texture of the object
        /// </summary>
        [ApexResource(100)]
        public string Texture
        {
            get { return textureName; }
            set
            {
                // Whitespace is trimmed, and a blank or empty name is stored as null.
                if (value != null)
                    value = value.Trim();
                if (String.IsNullOrEmpty(value))
                    value = null;
                // Transact runs before the field changes, so it sees the old name.
                Transact(this, 100, Inval.Properties | Inval.Render);
                textureName = value;
            }
        }

        /// <summary>
        /// Gets the scaling coefficient per axis for the texture
        /// </summary>
        [ApexResource(101)]
        public Vector2 Scaling
        {
            get { return scale; }
        }

        /// <summary>
        /// Gets the offset from 0,0 for applying the texture
        /// </summary>
        [ApexResource(102)]
        private Vector2 Offset
        {
            get { return offs; }
        }
        
        /// <summary>
        /// Gets the transformation for the object
        /// </summary>
        private Matrix Transform
        {
            get
            {
                // Scaling is applied first, then the translation by Offset.
                return Matrix.IdScale(this.Scaling).Translate(this.Offset);
            }
        }
        #endregion

        #endregion

        #endregion
    }
}
