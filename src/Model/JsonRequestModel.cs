/*
 * Wraps a list of UnsupportedLanguageModel entries in a single object.
 */
using System.Collections.Generic;

namespace FensaNix.Model
{
    public class JsonRequestModel
    {
        public List<UnsupportedLanguageModel> UnsupportedLanguageModelList { get; set; }
    }
}
