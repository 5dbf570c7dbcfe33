/*
 * Holds two enums whose members each carry a Description with spaced, capitalized display text
 * that EnumHelper.GetEnumDescription returns in place of the member name.
 */
using System.ComponentModel;

namespace FensaNix.Helpers
{
    public class Enums
    {
        /// <summary>
        /// Reasons numbered 0 to 6; the explicit values keep each member's number fixed even if the
        /// order of declarations changes.
        /// </summary>
        public enum PhaseReason
        {
            [Description("Technical Issue")]
            TECHNICAL_ISSUE = 0,
            [Description("Force Majeure")]
            FORCE_MAJEURE = 1,
            [Description("Human Error")]
            HUMAN_ERROR = 2,
            [Description("Translation Bandwidth")]
            TRANSLATION_BANDWIDTH = 3,
            [Description("Eng Bandwidth")]
            ENG_BANDWIDTH = 4,
            [Description("Review Bandwidth")]
            REVIEW_BANDWIDTH = 5,
            [Description("Prioritization")]
            PRIORITIZATION = 6
        }

        /// <summary>
        /// Seven date kinds, also fixed at 0 to 6; the descriptions are the display texts, for
        /// example "Task Due Date" for TASK_DUE_DATE.
        /// </summary>
        public enum DateRangeType
        {
            [Description("Task Created Date")]
            TASK_CREATED_DATE = 0,
            [Description("Task Started Date")]
            TASK_STARTED_DATE = 1,
            [Description("Task Completed Date")]
            TASK_COMPLETED_DATE = 2,
            [Description("Document Due Date")]
            DOCUMENT_DUE_DATE = 3,
            [Description("Translation Due Date")]
            TRANSLATION_DUE_DATE = 4,
            [Description("Task Due Date")]
            TASK_DUE_DATE = 5,
            [Description("Last Uploaded date")]
            LAST_UPLOADED_DATE = 6
        }
    }
}
