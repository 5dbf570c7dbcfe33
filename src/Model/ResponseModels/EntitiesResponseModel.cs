/*
 * One entity of a response; its Entities list holds the same type, so entities nest to any depth,
 * each with class, rel, properties, actions and links.
 */
using System.Collections.Generic;

namespace FensaNix.Model.ResponseModels
{
    public class EntitiesResponseModel
    {
        public List<string> Class { get; set; }
        public List<string> Rel { get; set; }
        public PropertiesResponseModel Properties { get; set; }
        public List<ActionsResponseModel> Actions { get; set; }
        public List<LinkResponseModel> Links { get; set; }
        public List<EntitiesResponseModel> Entities { get; set; }
    }
}
