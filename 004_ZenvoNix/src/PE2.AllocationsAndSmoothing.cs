using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

// Class to organise responsibilities
namespace ZenvoNix;

internal sealed partial class PE2
{
    /// <summary>
    /// Drops the last entry from mPageFilterList and then reads the entry that is now last. A list
    /// whose upper bound is below 1 ends the cycle with false, so the loop stops before the array
    /// can shrink to nothing.
    /// </summary>
    private static bool SetNextJob()
    {

        // This procedure is called several times during the progression cycle.  It sets
        //  global variables to identify and index the next object to analyse, and by doing
        //  so helps to track progress and chances to cancel along the way

        while (true)
        {
            // Checked on every pass so a cancel request also stops the skipping of unreadable
            // objects.
            if (m_AbandonExport == true) { return false; }

            // If there are no objects at all to study, this will happen
            //
            if (mPageFilterList == null) { return false; }

            // Otherwise, check for then allocate the pagefilter value
            int i = Information.UBound(mPageFilterList, 1);
            if (i < 1) { return false; }
            else { i -= 1; }

            // ReSharper disable once RedimIsEvil
            mPageFilterList = (long[])Utils.CopyArray(mPageFilterList, new long[i + 1]);
            // An id of zero or less is not looked up; it leaves CuritemREf null below and still
            // counts as a job.
            m_pageFilter.id = mPageFilterList[i];

            // Process the sum-of-resources/costs alternative
            //
            if (mod_settings.SelectedReport == mod_settings.ReportType.ByCostCenter &
                mod_settings.CostsAsSum == true)
            {
                // In sum mode every selected cost centre goes into the inner filter as one
                // comma-joined id list, so all of them are reported against the single page
                // object.
                m_InnerFilter.subobjects = JoinLongArray(ref m_FilterList_Cost, ",");
            }

            if (mod_settings.SelectedReport == mod_settings.ReportType.ByResource &
                mod_settings.resourcesAsSum == true)
            {
                // The same applies to resources: with two selected ids of 12 and 15 the inner
                // filter becomes "12,15".
                m_InnerFilter.subobjects = JoinLongArray(ref m_FilterList_Res, ",");
            }

            // if it returns something other than zero, then it found an object
            if (m_pageFilter.id > 0)
            {
                try
                {
                    // assign reference to curitem variables
                    m_pageFilter.CuritemREf = m_Proj.ObjectFromID((int)mPageFilterList[i]);
                    // Both the lookup and the dynamic objecttype read can throw. Either failure is
                    // logged and the loop moves on to the next list entry instead of ending the
                    // cycle.
                    m_pageFilter.objecttype = (Teamplan.ppObjectType)Conversions.ToInteger((object)((dynamic)m_pageFilter.CuritemREf).objecttype);
                }
                catch (Exception ex)
                {

                    // The error is logged and this entry is skipped. The return value stays
                    // pending until a readable entry is found or the list runs out.
                    logError(Langs.GT("MissingFilterCriteria"));
                    m_pageFilter.CuritemREf = null;
                    m_pageFilter.objecttype = Teamplan.ppObjectType.ppExtensionData;
                    // move on to the next object in the list
                    continue;
                }
            }
            else
            {
                // Reset as nothing
                m_pageFilter.CuritemREf = null; m_pageFilter.objecttype = Teamplan.ppObjectType.ppExtensionData;
            }
            // The loop only repeats through the catch above; every other path reaches this break
            // once.
            break;
        }

        // populate as required
        if (m_pageFilter.objecttype == Teamplan.ppObjectType.ppCodeLibrary)
        {
            // Only a code library gets sub-objects. Its entry ids become a comma list, so entries
            // 4 and 7 give "4,7" and a count of 2.
            string mystring = "";
            int j = 0;
            foreach (Teamplan.CodeLibraryEntry thing in ((dynamic)m_pageFilter.CuritemREf).Entries)
            {
                mystring = mystring + thing.ID.ToString() + ",";
                j++;
            }
            // Trims the trailing comma. An empty library leaves "" with a count of 0.
            if (mystring.Length > 0) { mystring = Strings.Left(mystring, mystring.Length - 1); }
            m_pageFilter.subobjects = mystring;
            m_pageFilter.subobjectsCount = j;
        }
        else
        {
            // For any other object type, sub-objects left over from the previous job are cleared.
            m_pageFilter.subobjectsCount = 0; m_pageFilter.subobjects = "";
        }

        // hurrah all far, the following is a real object
        return true;
    } // SetnextJob

    // Ancillary procedures to support PE2 exports
    //

    private static bool setupProgressIndicators()
    {

        // Against this list (of jobcards, resources - whatever) add 5 to the
        // number of cycles for the progress bar that appears at the foot of the
        // wizard

        int numPageFilters = Microsoft.VisualBasic.Information.UBound(mPageFilterList, 1) + 1;

        // Each page filter accounts for five progress steps. An upper bound of 3 means 4 filters
        // and a total of 20.
        mod_settings.c_frm_Wizard.UI30Total(numPageFilters * 5);
        mod_settings.c_frm_Wizard.WriteOverallProgress(Langs.GT("OverallProgress"));

        return true;

    }  // setupProgressIndicators

    private static void ReadResourcesOnTask(Teamplan.TaskBase tbase, mod_settings.ReportAgainst bslnIndicator)
    {

        // put all the allocations for which this activity is the source into the filtering hash
        //
        foreach (object allocation in tbase.Allocations)
        {
            dynamic allobj = allocation;
            var allocType = (Teamplan.ppObjectType)Conversions.ToInteger((object)allobj.objecttype);
            // don't waste time with cost allocations
            if (!(allocType == Teamplan.ppObjectType.ppPermanentDemandAllocation | allocType == Teamplan.ppObjectType.ppPermanentScheduledAllocation)) { continue; }
            // skip if its not in the set of resources or cost centers that are to be used
            if (!isFilteredResource(allobj.AllocationOf.id)) { continue; }

            // With neither chosen, the allocation passes the filters but adds nothing.
            switch (bslnIndicator)
            {
                case mod_settings.ReportAgainst.neither:
                    break;
                case mod_settings.ReportAgainst.asap:
                    GetAllocationEffortASAP(ref allobj);
                    break;
                case mod_settings.ReportAgainst.alap:
                    GetAllocationEffortALAP(ref allobj);
                    break;
            }
        }
    }

    private static void GetAllocationEffortALAP(ref dynamic allobj)
    {

        long startIndex_t, endIndex_t;
        int curBox, totalfloat;
        double plannedUnits_single;
        DateTime m_start, m_end;


        // get float and duration
        totalfloat = Conversions.ToInteger((object)allobj.AllocatedTo.TotalFloat.Hours);

        //  adjust start and end according to choice
        if (mod_settings.ALAPasFloat == false | totalfloat == 0)
        {
            m_start = allobj.Start;
            m_end = allobj.End;
        }
        else
        {
            m_start = AddFloat((DateTime)allobj.Start, totalfloat);
            m_end = AddFloat((DateTime)allobj.End, totalfloat);
        }

        // calculate box index for start and end of planned effort interval
        startIndex_t = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, m_start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
        // Day index from the first slice. With slice 0 on the 1st and a start on the 4th the index
        // is 3; dates before slice 0 clamp to 0.
        if (startIndex_t < 0) { startIndex_t = 0; }
        endIndex_t = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, m_end, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
        if (endIndex_t < 0) { endIndex_t = 0; }


        // Test for wide extent
        if (startIndex_t < m_CT.PlannedUnitsALAP_StartIndex) { m_CT.PlannedUnitsALAP_StartIndex = startIndex_t; }
        if (endIndex_t > m_CT.PlannedUnitsALAP_EndIndex) { m_CT.PlannedUnitsALAP_EndIndex = endIndex_t; }

        // test for the array columns to be initialised
        if (startIndex_t < m_CT.dateSlice_StartIndex) { m_CT.dateSlice_StartIndex = startIndex_t; }
        // The slice array must reach endIndex_t before the loop below indexes into it.
        if (endIndex_t > m_CT.dateSlice_EndIndex) { ExtendRangeEnd(endIndex_t); }

        // now calc a factor and add the values for each cycle
        // start all over again with this import once I get to here -- the
        // code below is imported from version 6.
        //
        // it might also be that this section is what has been neutered and
        // I will angst about what and why endlessly if I'm not careful!

        endIndex_t = m_CT.dateSlice_EndIndex;

        plannedUnits_single = 0;

        for (curBox = (int)startIndex_t; curBox <= (int)endIndex_t; curBox++)
        {
            // check if there is an intersection and if so, add the effort for this day
            // assignment runs from dtboxbeg to allocatedto.start  --  studied for other
            // jiggerypokery
            if (m_DateSlices[curBox].Slicedate <= m_end)
            { plannedUnits_single = allobj.GetPlannedActualEffort(m_DateSlices[curBox].Slicedate.AddDays(1.0)).hours; }

            // add it to the box
            m_DateSlices[curBox].PlannedUnitsALAP = m_DateSlices[curBox].PlannedUnitsALAP + plannedUnits_single;
        }
    }

    /// <summary>
    /// Same as the ALAP version but uses the allocation's own dates with no float shift, and writes
    /// PlannedUnitsASAP.
    /// </summary>
    private static void GetAllocationEffortASAP(ref dynamic allobj)
    {

        long startIndex_t, endIndex_t;
        int curBox;
        double plannedUnits_single;

        // calculate box index for start and end of planned effort interval
        startIndex_t = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, (DateTime)allobj.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
        if (startIndex_t < 0) { startIndex_t = 0; }
        endIndex_t = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, (DateTime)allobj.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
        if (endIndex_t < 0) { endIndex_t = 0; }

        // Test for wide extent
        if (startIndex_t < m_CT.PlannedUnitsASAP_StartIndex) { m_CT.PlannedUnitsASAP_StartIndex = startIndex_t; }
        if (endIndex_t > m_CT.PlannedUnitsASAP_EndIndex) { m_CT.PlannedUnitsASAP_EndIndex = endIndex_t; }

        // test for the array columns to be initialised
        if (startIndex_t < m_CT.dateSlice_StartIndex) { m_CT.dateSlice_StartIndex = startIndex_t; }
        if (endIndex_t > m_CT.dateSlice_EndIndex) { ExtendRangeEnd(endIndex_t); }

        // now calc a factor and add the values for each cycle
        // start all over again with this import once I get to here -- the
        // code below is imported from version 6.
        //
        // it might also be that this section is what has been neutered and
        // I will angst about what and why endlessly if I'm not careful!

        endIndex_t = m_CT.dateSlice_EndIndex;

        plannedUnits_single = 0;
        for (curBox = (int)startIndex_t; curBox <= (int)endIndex_t; curBox++)
        {
            // check if there is an intersection and if so, add the effort for this day
            // assignment runs from dtboxbeg to allocatedto.start  --  studied for other
            // jiggerypokery
            if (m_DateSlices[curBox].Slicedate <= (DateTime)allobj.End)
            { plannedUnits_single = allobj.GetPlannedActualEffort(m_DateSlices[curBox].Slicedate.AddDays(1.0)).hours; }

            // add it to the box
            m_DateSlices[curBox].PlannedUnitsASAP = m_DateSlices[curBox].PlannedUnitsASAP + plannedUnits_single;
        }
    }

    /// <summary>
    /// Adds live effort for every resource allocation on tbase, optionally scaled against the
    /// matching baseline allocation in Rbase.
    /// </summary>
    private static void GetAllocationEffortLive(Teamplan.TaskBase tbase, Teamplan.TaskBase Rbase)
    {

        foreach (dynamic allobj in tbase.Allocations)
        {
            var allocType = (Teamplan.ppObjectType)Conversions.ToInteger((object)allobj.objecttype);
            // don't waste time with cost allocations
            if (!(allocType == Teamplan.ppObjectType.ppPermanentDemandAllocation | allocType == Teamplan.ppObjectType.ppPermanentScheduledAllocation)) { continue; }
            // skip if its not in the set of resources or cost centers that are to be used
            if (!isFilteredResource(allobj.AllocationOf.id)) { continue; }

            // calculate box index for start and end of planned effort interval
            long startIndex_t = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, (DateTime)allobj.Start, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
            if (startIndex_t < 0) { startIndex_t = 0; }
            long endIndex_t = DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, (DateTime)allobj.End, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
            if (endIndex_t < 0) { endIndex_t = 0; }

            // Test for wide extent
            if (startIndex_t < m_CT.LiveUnits_StartIndex) { m_CT.LiveUnits_StartIndex = startIndex_t; }
            if (endIndex_t > m_CT.LiveUnits_EndIndx) { m_CT.LiveUnits_EndIndx = endIndex_t; }

            // test for the array columns to be initialised
            if (startIndex_t < m_CT.dateSlice_StartIndex) { m_CT.dateSlice_StartIndex = startIndex_t; }
            if (endIndex_t > m_CT.dateSlice_EndIndex) { ExtendRangeEnd(endIndex_t); }

            // In truth mode the live effort is taken as it stands; otherwise it is
            // scaled by the ratio of baseline effort to live effort.

            endIndex_t = m_CT.dateSlice_EndIndex;
            double factr;
            // Outside truth mode the live figure is scaled by baseline effort over live effort.
            // For example, a baseline of 80 against a live effort of 100 gives 0.8.
            if (mod_settings.Truthmode == true || (double)allobj.Effort == 0)
            { factr = 1; }
            else
            { factr = (double)(getBaselineAllocEffort(Rbase, allobj) / allobj.Effort); }

            double interimResult = 0;

            for (int curBox = (int)startIndex_t; curBox <= (int)endIndex_t; curBox++)
            {
                // check if there is an intersection and if so, add the effort for this day
                // assignment runs from dtboxbeg to allocatedto.start  --  studied for other
                // jiggerypokery
                if (m_DateSlices[curBox].Slicedate <= (DateTime)allobj.End)
                {
                    // Effort is read as at the start of the next day, and interimResult keeps its
                    // last value for slices after the allocation's end.
                    interimResult = allobj.GetPlannedActualEffort(m_DateSlices[curBox].Slicedate.AddDays(1.0)).hours;
                    interimResult *= factr;
                }

                // add it to the box
                m_DateSlices[curBox].LiveUnits = m_DateSlices[curBox].LiveUnits + interimResult;
            }
        }

    }

    /// <summary>
    /// Returns the localised Yes or No text for a flag.
    /// </summary>
    private static string CYN(bool state)
    {

        string buildString;

        if (state == true)
        { buildString = Langs.GT("Yes"); }
        else { buildString = Langs.GT("No"); }

        return buildString;
    }

    /// <summary>
    /// Writes the name for each id in lst down column colNo. Array index i lands on sheet row i +
    /// 4.
    /// </summary>
    private static void listListsToExcel(ref long[] lst, int colNo)
    {

        // ReSharper disable once RedundantCast
        for (int i = (int)Information.LBound(lst, 1); i <= (int)Information.UBound(lst, 1); i++)
        {
            try
            {
                long tt = lst[i];
                // -99, -45 and 0 are list markers rather than object ids and leave their cell
                // blank.
                if ((tt != NOFILTER) && (tt != TERMINUS) && (tt != 0))
                {
                    dynamic curitem = m_Proj.ObjectFromID((int)lst[i]);
                    // Allocations and resource skills show the name of their Player rather than
                    // their own name.
                    if (curitem.objecttype == Teamplan.ppObjectType.ppPermanentDemandAllocation | curitem.objecttype == Teamplan.ppObjectType.ppPermanentScheduledAllocation | curitem.objecttype == Teamplan.ppObjectType.ppPermResourceSkill)
                    {
                        ((dynamic)m_xlSheet).Cells[i + 4, colNo].value = curitem.Player.name;
                    }
                    else
                    {
                        ((dynamic)m_xlSheet).Cells[i + 4, colNo].value = curitem.name;
                    }
                }
            }
            catch (Exception ex)
            { logError(Langs.GT("FatalError")); }
        }
    }

    /// <summary>
    /// Only ACWP and non-working gaps are smoothed here. ACWP runs first so that its widened start
    /// index is already in dateSlice_StartIndex when the gap smoother reads it.
    /// </summary>
    private static bool SmoothCurves()
    {

        if (mod_settings.SmoothGraph == false)
        {
            return true;
        }

        //  These are problematic curves:
        //
        //    L/A  (Only moves when things move on the ALAP plan, which is artificially firm anyway)
        //    P/V  (Only moves when things move on the live plan, so in the middle during the other curves serve a useful purpose)
        //    ACWP (not motivated to do all that is required, for limited benefit.  Super duper useful data though.)
        //

        SmoothACWP();

        // This step also interpolates live, ALAP, ASAP and earned-forecast units.
        SmoothNonWorkingTime();

        return true;
    }


    /// <summary>
    /// Same algorithm as SmoothACWP, applied to EarnedUnits.
    /// </summary>
    private static bool SmoothActuals()
    {

        // Start above end means no earned data was recorded.
        if (m_CT.Earned_StartIndex > m_CT.Earned_EndIndex)
        {
            logDebug("No earned data to smooth in procedure Smooth actuals");
            return true;
        }
        double pastVal = m_DateSlices[(int)m_CT.Earned_StartIndex].EarnedUnits;
        long dB = m_CT.Earned_StartIndex;
        long dE;
        double newVal = 0;

        // get the slice index of the start of the preceding progress period.  Used to be the data date
        //  before 23Feb18.  Now the start of the progress period.
        //
        int cutoffdate = (int)DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, m_Proj.ProjectStart, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
        // The project start is the fallback cutoff when no progress-period slice precedes the
        // first earned value.
        if (cutoffdate < 0) { cutoffdate = 0; }
        for (long j = m_CT.Earned_StartIndex - 1; j >= 0; j += -1)
        {
            if (m_DateSlices[(int)j].IsProgressPeriod == true)
            {
                cutoffdate = (int)j;
                break;
            }
        }

        // calculate the linear smoother for this critter -- calc start by working backwards then continue forwards
        //
        int linearIterate_st, hrscount;
        double factor;

        // With no usable cutoff, smoothing starts at the first recorded slice and no ramp is drawn
        // before it.
        if ((cutoffdate == 0) | cutoffdate > m_CT.Earned_StartIndex)
        { cutoffdate = (int)(m_CT.Earned_StartIndex + 1); linearIterate_st = (int)m_CT.Earned_StartIndex; }
        else
        {
            // ReSharper disable once RedundantCast
            hrscount = (int)(m_CT.Earned_StartIndex - cutoffdate);
            if (hrscount > 0)
            {
                // Ramp step from the cutoff up to the first value. Each slice after the cutoff
                // adds it to the slice before.
                factor = m_DateSlices[(int)m_CT.Earned_StartIndex].EarnedUnits / hrscount;
            }
            else { factor = 0; }
            for (long j = cutoffdate + 1; j <= m_CT.Earned_StartIndex - 1; j++)
            {
                checked
                {
                    m_DateSlices[(int)j].EarnedUnits = m_DateSlices[(int)(j - 1)].EarnedUnits + factor;
                }
            }

            linearIterate_st = cutoffdate;

        }

        // Now just run the rest
        //
        for (long j = m_CT.Earned_StartIndex; j <= m_CT.Earned_EndIndex; j++)
        {
            // Only a rise above the last node counts as a new node. Slices in between are filled
            // linearly; with 40 at slice 6 and 60 at slice 10 the step is 5, giving 45, 50 and 55.
            if (m_DateSlices[(int)j].EarnedUnits > pastVal)
            {
                // for anything that is not a date slice boundary, run the smoother
                // forwards until the next data node
                newVal = m_DateSlices[(int)j].EarnedUnits;
                dE = j;
                factor = (newVal - pastVal) / checked(dE - dB);
                for (long hrs = dB + 1; hrs <= dE - 1; hrs++)
                {
                    checked
                    {
                        m_DateSlices[(int)hrs].EarnedUnits = m_DateSlices[(int)(hrs - 1)].EarnedUnits + factor;
                    }
                }

                dB = j; pastVal = newVal;
            }
        }

        // Moves the start back to the ramp start so later writers include the ramped slices.
        m_CT.Earned_StartIndex = linearIterate_st;

        // keep chain for subsequent smoother functions

        if (linearIterate_st < m_CT.dateSlice_StartIndex)
        { m_CT.dateSlice_StartIndex = linearIterate_st; }

        return true;
    }

    /// <summary>
    /// Fills gaps in the cumulative ACWP curve with straight lines between recorded values. A ramp
    /// is also drawn back to the last progress-period slice.
    /// </summary>
    private static bool SmoothACWP()
    {

        if (m_CT.ACWP_StartIndex > m_CT.ACWP_EndIndex)
        {
            logDebug("No Actual Cost of work Performed data to smooth in procedure SmoothACWP");
            return true;
        }
        double pastVal = m_DateSlices[(int)m_CT.ACWP_StartIndex].acwp;
        long dB = m_CT.ACWP_StartIndex;
        long dE;
        double newVal = 0;

        // get the slice index of the start of the preceding progress period.  Used to be the data date
        //  before 23Feb18.  Now the start of the progress period.
        //
        int cutoffdate = (int)DateAndTime.DateDiff(DateInterval.Day, m_DateSlices[0].Slicedate, m_Proj.ProjectStart, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
        if (cutoffdate < 0) { cutoffdate = 0; }
        // Walks back from the first ACWP slice to the nearest slice flagged as a progress period.
        for (long j = m_CT.ACWP_StartIndex - 1; j >= 0; j += -1)
        {
            if (m_DateSlices[(int)j].IsProgressPeriod == true)
            {
                cutoffdate = (int)j;
                break;
            }
        }

        // calculate the linear smoother for this critter -- calc start by working backwards then continue forwards
        //
        int linearIterate_st, hrscount;
        double factor;

        if ((cutoffdate == 0) | cutoffdate > m_CT.ACWP_StartIndex)
        { cutoffdate = (int)(m_CT.ACWP_StartIndex + 1); linearIterate_st = (int)m_CT.ACWP_StartIndex; }
        else
        {
            // ReSharper disable once RedundantCast
            hrscount = (int)(m_CT.ACWP_StartIndex - cutoffdate);
            if (hrscount > 0)
            {
                // For example, with a cutoff of 2, a start of 6 and 40 at slice 6, the step is 10.
                // Slices 3 to 5 become the value at slice 2 plus 10, 20 and 30.
                factor = (double)m_DateSlices[(int)m_CT.ACWP_StartIndex].acwp / hrscount;
            }
            else { factor = 0; }
            for (long j = cutoffdate + 1; j <= m_CT.ACWP_StartIndex - 1; j++)
            {
                checked
                {
                    m_DateSlices[(int)j].acwp = m_DateSlices[(int)(j - 1)].acwp + factor;
                }
            }

            linearIterate_st = cutoffdate;

        }

        // Now just run the rest
        //
        for (long j = m_CT.ACWP_StartIndex; j <= m_CT.ACWP_EndIndex; j++)
        {
            // A flat or falling value is not a node. It is overwritten when the next rise closes
            // its interval.
            if (m_DateSlices[(int)j].acwp > pastVal)
            {
                // for anything that is not a date slice boundary, run the smoother
                // forwards until the next data node
                newVal = m_DateSlices[(int)j].acwp;
                dE = j;
                factor = (newVal - pastVal) / checked(dE - dB);
                for (long hrs = dB + 1; hrs <= dE - 1; hrs++)
                {
                    checked
                    {
                        m_DateSlices[(int)hrs].acwp = m_DateSlices[(int)(hrs - 1)].acwp + factor;
                    }
                }

                dB = j; pastVal = newVal;
            }
        }

        // The start index moves back to the first ramped slice.
        m_CT.ACWP_StartIndex = linearIterate_st;

        // keep chain for subsequent smoother functions

        if (linearIterate_st < m_CT.dateSlice_StartIndex)
        { m_CT.dateSlice_StartIndex = linearIterate_st; }

        return true;
    }

    /// <summary>
    /// Bridges runs of zero-hour slices with straight lines from the last working slice (dB) to the
    /// next working one (dE). With a live value of 10 at slice 4 and 16 at slice 7 the step is 2,
    /// giving 12 and 14.
    /// </summary>
    private static void SmoothNonWorkingTime()
    {

        // If the range opens with non-working slices, slice 0 is used as the left anchor.
        long dB = 0;
        // At least two slices are needed to have a gap between them.
        if (m_CT.dateSlice_StartIndex >= m_CT.dateSlice_EndIndex)
        {
            logDebug("No active date range to smooth in procedure SmoothNonWorkingTime");
            return;
        }


        // The hours calculation in non-working time may only access LiveUnits or PlannedUnits.  This
        //      is to allow maximum calling flexibility in the instances when the smoother must be
        //      employed.
        //
        long dE, j;
        double factor;
        for (long i = m_CT.dateSlice_StartIndex + 1; i <= m_CT.dateSlice_EndIndex; i++)
        {

            // skip forward until next non-working time
            if (m_DateSlices[(int)i].ThisDaysRelativeHrs > 0) { dB = i; continue; }

            // then skip over the non-working time
            bool pastEnd = false;
            // A run reaching the last slice has no right anchor and ends all smoothing.
            while (m_DateSlices[(int)i].ThisDaysRelativeHrs == 0)
            {
                i++;
                if (i >= m_CT.dateSlice_EndIndex) { pastEnd = true; break; }
            }
            if (pastEnd) { break; }

            // now mark the sync time
            dE = i;

            // work forwards until smooth inclusive of this range
            factor = checked((m_DateSlices[(int)dE].LiveUnits - m_DateSlices[(int)dB].LiveUnits) / (dE - dB));
            for (j = dB + 1; j <= dE - 1; j++)
            {
                checked
                {
                    m_DateSlices[(int)j].LiveUnits = m_DateSlices[(int)(j - 1)].LiveUnits + factor;
                }
            }

            // now PlannedHours if required, and then across to earnedUnits_all
            factor = checked((m_DateSlices[(int)dE].PlannedUnitsALAP - m_DateSlices[(int)dB].PlannedUnitsALAP) / (dE - dB));
            for (j = dB + 1; j <= dE - 1; j++)
            {
                checked
                {
                    m_DateSlices[(int)j].PlannedUnitsALAP = m_DateSlices[(int)(j - 1)].PlannedUnitsALAP + factor;
                }
            }

            // now PlannedHours if required, and then across to earnedUnits_all
            factor = checked((m_DateSlices[(int)dE].PlannedUnitsASAP - m_DateSlices[(int)dB].PlannedUnitsASAP) / (dE - dB));
            for (j = dB + 1; j <= dE - 1; j++)
            {
                checked
                {
                    m_DateSlices[(int)j].PlannedUnitsASAP = m_DateSlices[(int)(j - 1)].PlannedUnitsASAP + factor;
                }
            }

            // can't smooth earned or forecast before the progress date
            if (dB > m_CT.EarnedForecast_StartIndex)
            {
                // Earned forecast is only bridged when the left anchor lies after its start index.
                factor = checked((m_DateSlices[(int)dE].EarnedForecastUnits - m_DateSlices[(int)dB].EarnedForecastUnits) / (dE - dB));
                for (j = dB + 1; j <= dE - 1; j++)
                {
                    checked
                    {
                        m_DateSlices[(int)j].EarnedForecastUnits = m_DateSlices[(int)(j - 1)].EarnedForecastUnits + factor;
                    }
                }
            }

            // the working slice that closed this gap anchors the next one
            dB = dE;

        }
    }
    private static bool GetOpenBaselines()
    {

        // Records how many baseline projects the schedule holds.
        maxOpenBaseline = m_Proj.BslnProjects.Count;

        return true;
    }
}
