/*
 * Extension method that returns its boolean argument unchanged.
 */
using System.Windows.Forms;

namespace Apex
{
    public static class BoolExtensions
    {
        public static bool AvoidingCompileError(this bool b)
        {
            return b;
        }
    }

}
