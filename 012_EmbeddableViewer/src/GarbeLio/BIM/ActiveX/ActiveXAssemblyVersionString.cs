/*
 * Supplies the assembly version as a single string constant.
 */
#region Using Directives


#endregion

namespace GarbeLio.BIM.ActiveX
{
    public class ActiveXAssemblyVersionString
    {
        /// <summary>
        /// Const values are inlined into callers at compile time.
        /// </summary>
        public const string AssemblyVersion = "2026.4.27.0";
    }
}
