/*
 * Entity for a subtype name, linked through catid to its parent category.
 */
namespace EADWebProject.Models
{
    public partial class subtype
    {
        public int Id { get; set; }
        public string name { get; set; }
        public int catid { get; set; }
    
        public virtual category category { get; set; }
    }
}
