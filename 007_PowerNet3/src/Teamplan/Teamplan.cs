/*
 * Declares enumerations in the Teamplan namespace. None of their members is given an explicit
 * value, so C# numbers each member from zero in declaration order; inserting or reordering members
 * changes the integer that every later member carries.
 */
using System.Runtime.InteropServices;

namespace Teamplan
{
    /// <summary>
    /// The sixteen members run from ppPfs = 0 to ppPrss = 15.
    /// </summary>
    public enum ppCurrencyUnitNegativeCurrencyFormat
    {
        ppPfs,
        ppFhfs,
        ppFsfh,
        ppFsrh,
        ppPrs,
        ppFhrs,
        ppRhrs,
        ppRsrh,
        ppFhsrs,
        ppFhfss,
        ppRssh,
        ppFsfsrh,
        ppFssfh,
        ppRhsrs,
        ppPfss,
        ppPrss,
    }

    public enum ppCurrencyUnitPositiveCurrencyFormat
    {
        ppPfFs,
        ppPfRs,
        ppPfFss,
        ppPfRss,
    }

    /// <summary>
    /// ppDivBy is 0 and ppMulBy is 1.
    /// </summary>
    public enum ppCurrencyUnitRateType
    {
        ppDivBy,
        ppMulBy,
    }

    public enum ppLinkKind
    {
        ppFs,
        ppSs,
        ppFf,
        ppSf,
    }

    public enum ppSortAttributeFieldType
    {
        ppSortInvalidType,
        ppSortFieldType,
        ppSortCodeType,
        ppSortUdfType,
    }

    /// <summary>
    /// ppSttHierarchy is 0 and ppSttConsumableAllocation is 10.
    /// </summary>
    public enum ppSortTokenType
    {
        ppSttHierarchy,
        ppSttWbs,
        ppSttBar,
        ppSttTask,
        ppSttPermanentResource,
        ppSttPermanentSkill,
        ppSttPermanentAllocation,
        ppSttCostCentre,
        ppSttCostAllocation,
        ppSttConsumableResource,
        ppSttConsumableAllocation,
    }

    public enum ppSortViewType
    {
        ppBarTaskSort,
        ppPermanentResourceSort,
        ppCostCentreSort,
        ppConsumableResourceSort,
    }

    /// <summary>
    /// ppTpsNotStarted is 0, ppTpsInProgress is 1 and ppTpsCompleted is 2.
    /// </summary>
    public enum ppTaskProcessState
    {
        ppTpsNotStarted,
        ppTpsInProgress,
        ppTpsCompleted,
    }
}
