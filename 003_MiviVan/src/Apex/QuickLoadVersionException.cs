/*
 * Exception that carries a message and exposes a CurrentVersion integer held in a private field.
 */
using System;

namespace Apex
{
    public class QuickLoadVersionException : Exception
    {
        private int currentVersion;

        public QuickLoadVersionException(string message) : base(message)
        {
        }

        public int CurrentVersion
        {
            get
            {
                return currentVersion;
            }
        }
    }
}
