/*
 * Scans a task list for the highest and lowest CalculatedPrecedence and the highest BarRowOrder,
 * each as a simple linear pass with a fixed starting value.
 */
using System;
using System.Collections.Generic;

namespace PowerNet3
{
    /// <summary>
    /// Houses a suite of static routines useful to all kinds of
    /// network rendering engines
    /// </summary>
    public class PNLayoutCommonRoutines
    {
        /// <summary>
        /// Starts at 1, so an empty list, or one where every precedence is 1 or less, returns 1.
        /// </summary>
        internal Int32 FindLargestPrecedence(List<TaskBaseData> ALLTASKS)
        {
            Int32 Highestphase = 1;
            foreach (TaskBaseData td in ALLTASKS)
            {
                if (td.CalculatedPrecedence > Highestphase) Highestphase = td.CalculatedPrecedence;
            }
            return Highestphase;
        }

        /// <summary>
        /// Starts at HighBound, so the result never exceeds it, and an empty list returns HighBound
        /// itself; passing FindLargestPrecedence's result gives the true minimum.
        /// </summary>
        internal Int32 FindSmallestPrecedence(List<TaskBaseData> ALLTASKS, Int32 HighBound)
        {
            Int32 SmallestPhase = HighBound;
            foreach (TaskBaseData td in ALLTASKS)
            {
                if (td.CalculatedPrecedence < SmallestPhase) SmallestPhase = td.CalculatedPrecedence;
            }
            return SmallestPhase;
        }

        /// <summary>
        /// Like FindLargestPrecedence, this has a floor of 1, so an empty list returns 1.
        /// </summary>
        internal Int32 FindLargestBarLineRownumber(List<TaskBaseData> ALLTASKS)
        {
            Int32 HighestRowNumber = 1;
            foreach (TaskBaseData td in ALLTASKS)
            {
                if (td.BarRowOrder > HighestRowNumber) HighestRowNumber = td.BarRowOrder;
            }
            return HighestRowNumber;
        }
    }
}
