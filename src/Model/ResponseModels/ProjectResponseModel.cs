/*
 * Minimal shape of a projects response: a list of entities keeping only each one's title and id,
 * which ProjectService reads to build Organization entries.
 */
using System.Collections.Generic;

namespace FensaNix.Model.ResponseModels
{
    public class ProjectEntitesResponseModel
    {
        public ProjectPropertiesResponseModel Properties { get; set; }
    }

    public class ProjectPropertiesResponseModel
    {
        public string Title { get; set; }
        public string Id { get; set; }
    }

    public class ProjectResponseModel
    {
        public List<ProjectEntitesResponseModel> Entities { get; set; }
    }
}
