using System;

namespace Apex
{
    /// <summary>
    /// Exception carrying the quick-load version in CurrentVersion.
    /// </summary>
    public class QuickLoadVersionException : Exception
    {
        private int currentVersion;

        public int CurrentVersion
        {
            get
            {
                return currentVersion;
            }
        }
    }
}
