/*
 * Three Azure Table storage entity types, each derived from TableEntity, so PartitionKey, RowKey,
 * Timestamp and ETag come from the base class and every public get/set property below is saved as
 * one column. Stored values are read back into these properties, so renaming a property changes
 * the column it binds to.
 */
using Microsoft.WindowsAzure.Storage.Table;

namespace SiteProgressSettings
{
    public class SettingsTableEntity : TableEntity
    {
        public bool UseDefaultProgressPeriod { get; set; }
        public bool DisplayRemainingDuration { get; set; }
        public bool RemainingDurationEditable { get; set; }
        public int LookAhead { get; set; }
        public bool UseOverallPercentComplete { get; set; }

        /// <summary>
        /// These four values are stored as plain integer columns, and nothing in this type limits
        /// their range.
        /// </summary>
        public int StatusColouring { get; set; }
        public int NotDueColour { get; set; }
        public int DueColour { get; set; }
        public int OverdueColour { get; set; }
        public string BuildStagesLibrary { get; set; }
        public bool ShortCodeNames { get; set; }
        public bool AutoComplete { get; set; }
        public bool EnableNotes { get; set; }
        public bool ExportUsingAllocations { get; set; }
        public bool ImportRequiresApproval { get; set; }
        public bool ActualsEditable { get; set; }
        public bool DisplayDateAndTime { get; set; }
        public bool ShowForecastDates { get; set; }
        public bool KeepPhotosInCloud { get; set; }
        public bool UseQuantities { get; set; }
        public bool DisplayPreviousNotes { get; set; }
        public bool ActualDurationEditable { get; set; }
        public bool ProgressViaDurationRemaining { get; set; }
        public bool AllowNewTasks { get; set; }
        public bool UseLiveProjectForPlanned { get; set; }
        public bool EnableFederation { get; set; }

    }

    /// <summary>
    /// Holds a single text column. The keys it is filed under are set by whoever creates the
    /// entity.
    /// </summary>
    public class NotesTableEntity : TableEntity
    {
        public string Note { get; set; }
    }

    public class FederatedDomainTableEntity : TableEntity
    {
        public string Domain { get; set; }
    }
  
}
