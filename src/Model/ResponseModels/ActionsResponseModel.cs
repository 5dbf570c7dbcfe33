using System.Collections.Generic;

namespace FensaNix.Model.ResponseModels
{
    /// <summary>
    /// An action of a reply, with the fields it takes.
    /// </summary>
    public class ActionsResponseModel
    {
        public List<FieldsResponseModel> Fields { get; set; }
    }
}
