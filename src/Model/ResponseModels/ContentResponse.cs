/*
 * Holds the list of message strings returned in a content response.
 */
using System.Collections.Generic;

namespace FensaNix.Model.ResponseModels
{
    public class ContentResponse
    {
        public List<string> Messages { get; set; }
    }
}
