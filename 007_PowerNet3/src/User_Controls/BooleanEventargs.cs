using System;

namespace PowerNet3.User_Controls
{
    /// <summary>
    /// Creates a class for  the Boolean eventargs
    /// usefull for passing the bool value
    /// </summary>
    public class BooleanEventArgs : EventArgs
    {
        /// <summary>
        /// Sets the default property
        /// </summary>
        public BooleanEventArgs()
        {
        }

        /// <summary>
        /// Sets the bool value to exposed value
        /// </summary>
        /// <param name="Val"></param>
        public BooleanEventArgs(bool Val)
        {
            // The parameterless constructor leaves ChildControlHasFocus false; this one sets it
            // from the caller's focus state.
            ChildControlHasFocus = Val;
        }

        /// <summary>
        /// Creates the expose for 
        /// childcontorlhasfocus event
        /// </summary>
        public bool ChildControlHasFocus { get; set; }
    }
}
