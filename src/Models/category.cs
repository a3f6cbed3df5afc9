/*
 * Category entity owning its subtypes; the constructor sets an empty set so a new category can
 * take subtypes without a null check.
 */
namespace EADWebProject.Models
{
    using System.Collections.Generic;
    
    public partial class category
    {
        public category()
        {
            this.subtypes = new HashSet<subtype>();
        }
    
        public int Id { get; set; }
        public string name { get; set; }
    
        public virtual ICollection<subtype> subtypes { get; set; }
    }
}
