// Stand-in for the agent's domain model library.
namespace Torritix.SupportAssist.Client.DomainModel
{
    // Proxy configuration.
    public class Proxy
    {
        public string Address { get; set; }
    }

    // Registration details of the tenant.
    public class RegisterResponse
    {
        public string RegistrationId { get; set; }
    }
}
