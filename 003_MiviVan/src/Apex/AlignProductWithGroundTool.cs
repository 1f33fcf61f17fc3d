/*
 * Aligns a selected product with the plane under the mouse pick. Init rejects the pick unless it
 * hit an IfcStub, the selection summarises to exactly one product, that product is not the picked
 * node, and base initialisation succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiviVan;

namespace Apex
{
    internal class AlignProductWithGroundTool : ICamera
    {
        private IfcStub[] products;

        public AlignProductWithGroundTool(IEnumerable<IfcStub> products) => this.products = products.ToArray();

        public override bool Init(PickInfo pick)
        {
            if (!(pick.Node is IfcStub stub))
            {
                return false;
            }

            var summary = products.SummaryProducts().ToList();
            if (summary.Count() != 1)
            {
                return false; // if selection is entirely part of the same group we can proceed
            }
            if(summary[0] == pick.Node)
            {
                return false; // don't snap to self!
            }

            if (!base.Init(pick))
            {
                return false;
            }

            // The tool's success is whatever the alignment call reports, so a failed snap also
            // fails Init.
            return portal.AlignProductWithPickPlane(summary[0], pick);
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
        }

    }
}
