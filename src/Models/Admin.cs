/*
 * Administrator account entity; AdminRepositry stores a hashed password here and matches logins on
 * email.
 */
namespace EADWebProject.Models
{
    public partial class Admin
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
    }
}
