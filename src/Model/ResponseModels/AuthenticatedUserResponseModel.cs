namespace FensaNix.Model.ResponseModels
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    public class AuthenticatedUserResponseModel
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
    }
}
