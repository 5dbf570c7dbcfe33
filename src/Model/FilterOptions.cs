/*
 * Collects task filter criteria: community id, paging through Limit and Offset, assignee, status,
 * organization, language pair, priority, and a date range whose nullable bounds may each be left
 * unset.
 */
using System;

namespace FensaNix.Model
{
    public class FilterOptions
    {
        public string CommnunityId { get; set; }
        public int Limit { get; set; }
        public int Offset { get; set; }
        public Assigned Assigned { get; set; }
        public DramemexStatus Status { get; set; }
        public Organization Organization { get; set; }
        public LanguageModel SourceLanguage { get; set; }
        public LanguageModel TargetLanguage { get; set; }
        public Priority Priority { get; set; }
        public string DataRangeType { get; set; }
        public DateTime? MinimumDate { get; set; }
        public DateTime? MaximumDate { get; set; }
    }
}
