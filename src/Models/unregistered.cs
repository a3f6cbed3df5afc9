/*
 * Entity holding only an email and phone for an entry in unregistereds.
 */
namespace EADWebProject.Models
{
    public partial class unregistered
    {
        public int Id { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
    }
}
