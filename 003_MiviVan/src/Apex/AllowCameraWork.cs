using System;
using System.Linq;
using V3 = System.Numerics.Vector3;

namespace Apex
{
    /// <summary>
    /// Special case state - we need the scene to get out of the way while a tool reactivates, and we need the scene to not refresh from the last tool click.
    /// Both those things are undesirable. Settimg a state causes *this. to get created, so the events get wired, so the special case state gets lost.
    /// 
    /// App.BeginRetool brings us here; followed by a GridView, State_Navigate, ActionIdle
    /// 
    /// </summary>
    /// <summary>
    /// What a click awaited by Plan.View.StartToolOnNextClick met.
    /// </summary>
    internal enum HitState
    {
        NoHit,
        DidHitSomething,
        Dead,
    }

    public class AllowCameraWork
    {


   

    }

    /// <summary>
    /// Carries the chord from a click wait and whatever the handler sets to resume.
    /// </summary>
    public class WaitForClickEventArgs : EventArgs
    {
        public MouseChord Chord;
        /// <summary>
        /// Holds a tool, an AllowCameraWork, or null.
        /// </summary>
        public object Return_Tool_AllowCameraWork_or_Null; // either a tool or an AllowCameraWork
    }
}
