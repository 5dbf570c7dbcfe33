/*
 * Describes one field by its name, type and whether it is required.
 */
namespace FensaNix.Model.ResponseModels
{
    public class FieldsResponseModel
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public bool Required { get; set; }
    }
}
