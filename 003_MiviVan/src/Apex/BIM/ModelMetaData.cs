/*
 * Node holding a model-to-world transform and its cached inverse. It is serialized as a version
 * integer followed by the matrix. SaveToMetaTest writes it into a product root's test metadata
 * file, replacing any similar nodes there.
 */
using MiviVan;
using System;

namespace Apex.BIM
{
    [ApexResource(ClassID.ModelMetaData)]
    public class ModelMetaData : Node
    {
        public static readonly int Version = 1;

        private WideMatrix43 m2w;
        private WideMatrix43 w2m;

        /// <summary>
        /// Setting the matrix always recomputes the inverse, so WorldToModel stays consistent only
        /// if writes go through this property and not through m2w directly.
        /// </summary>
        public WideMatrix43 ModelToWorld { get { return m2w; } set { m2w = value; w2m = value.Inverted; } }

        public WideMatrix43 WorldToModel { get { return w2m; } }

        public ModelMetaData()
        {
            ModelToWorld = WideMatrix43.Identity;
        }

        public void SaveToMetaTest(IIfcProductRoot productRoot, bool activateDescendants)
        {
            String testFileDirectory;
            MetaData additionalData = MetaData.LoadTestFile(productRoot, out testFileDirectory);
            additionalData.ReplaceSimilarNodesWith(this);
            additionalData.SaveAsTestFile(productRoot, activateDescendants, testFileDirectory);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            int version = Version;
            ar.Serialize(ref version);
            {
                var m2w = ModelToWorld;
                m2w.Serialize(ar);
                // On load the matrix is read into a local copy and assigned back through the
                // property, so the inverse is rebuilt from the loaded value.
                if (!ar.Storing)
                    ModelToWorld = m2w;
            }
        }
    }
}
