/*
 * Top-level shape of a community response: class names, a property bag and lists of entities,
 * actions and links.
 */
using System.Collections.Generic;

namespace FensaNix.Model.ResponseModels
{
    public class CommunityResponseModel
    {
        public List<string> Class { get; set; }
        public PropertiesResponseModel Properties { get; set; }
        public List<EntitiesResponseModel> Entities { get; set; }
        public List<ActionsResponseModel> Actions { get; set; }
        public List<LinkResponseModel> Links { get; set; }
    }
}
