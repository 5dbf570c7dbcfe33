using System.Collections.Generic;

namespace FensaNix.Model.ResponseModels
{
    /// <summary>
    /// A link with its relation names and target address.
    /// </summary>
    public class LinkResponseModel
    {
        public List<string> Rel { get; set; }
        public string Href { get; set; }
    }
}
