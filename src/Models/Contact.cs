/*
 * Entity for one contact query, tied by userid to the user who sent it.
 */
namespace EADWebProject.Models
{
    public partial class Contact
    {
        public int Id { get; set; }
        public string queries { get; set; }
        public int userid { get; set; }
    
        public virtual user user { get; set; }
    }
}
