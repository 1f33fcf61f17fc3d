/*
 * Holds one plane definition: an id, a colour, an active flag, whether a manipulator is shown,
 * whether caps exist, and the plane itself kept in solar coordinates. WorldPlane converts through
 * PlanView in both directions. Read and Write carry the same six fields in the same order, which
 * any format change must keep in step. DeleteResources and GenerateCap are virtual hooks with
 * minimal base behaviour.
 */
using System;
using System.Collections.Generic;

namespace Apex
{
	internal class PlaneDefOnly : ISerializePacket
    {
        internal bool HasCaps;
        bool activated = true;
        uint colour;
        Guid id;
        Plane solarPlane;
        bool showManipulator;

        internal Plan.View PlanView { get; set; }

        internal bool Active { get { return this.activated; } set { this.activated = value; } }
        internal uint Colour { get { return this.colour; } set { this.colour = value; } }
        internal Guid ID { get { return this.id; } set { this.id = value; } }
        internal Plane SolarPlane { get { return this.solarPlane; } set { this.solarPlane = value; } }
        internal Plane WorldPlane { get { return this.PlanView.SolarToWorld(solarPlane); } set { this.SolarPlane = this.PlanView.WorldToSolar(value); } }
		internal bool ShowManipulator { get { return this.showManipulator; } set { this.showManipulator = value; } }

		/// <summary>
		/// Copies every field except Active and PlanView, so the copy starts active and its
		/// PlanView is left unset.
		/// </summary>
		public PlaneDefOnly(PlaneDefOnly other)
        {
            this.HasCaps = other.HasCaps;
            this.Colour = other.Colour;
            this.ID = other.ID;
            this.SolarPlane = other.SolarPlane;
            this.ShowManipulator = other.ShowManipulator;
        }

        public PlaneDefOnly()
        {
        }

        /// <summary>
        /// The new definition starts inactive with its manipulator shown, whereas the parameterless
        /// constructor leaves it active.
        /// </summary>
        internal PlaneDefOnly(in System.Guid id, uint colour)
        {
            this.ID = id;
            this.Active = false;
            this.colour = colour;
            this.showManipulator = true;
        }

        public override string ToString()
        {
            return string.Format("{0}, active {1}, col {2:X8}, show {3}. {4}", id, Active, colour, ShowManipulator, solarPlane);
        }

        internal void Flip()
        {
            this.SolarPlane = this.SolarPlane.Flipped;
        }

        public void Read(ReadPacket rp)
        {
            rp.Read(out this.HasCaps);
            rp.Read(out this.id);
            rp.Read(out this.activated);
            rp.Read(out this.colour);
            rp.Read(out this.solarPlane);
            rp.Read(out this.showManipulator);
        }

        public void Write(WritePacket wp)
        {
            wp.Write(this.HasCaps);
            wp.Write(this.ID);
            wp.Write(this.Active);
            wp.Write(this.Colour);
            wp.Write(this.SolarPlane);
            wp.Write(this.ShowManipulator);
        }

        /// <summary>
        /// The base version only clears HasCaps.
        /// </summary>
        virtual internal void DeleteResources(List<MiviVan.IfcQuickLoad> roots = null)
        {
            this.HasCaps = false;
        }
        virtual internal void GenerateCap(Plan.View planView)
        {
        }
    }
}
