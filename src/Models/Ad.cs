/*
 * Entity for one ad row: category and subtype are stored as plain text, price_ is a whole number,
 * and userid may be null, linking to a user.
 */
namespace EADWebProject.Models
{
    using System;
    
    public partial class Ad
    {
        public int Id { get; set; }
        public string category { get; set; }
        public string subtype { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string file { get; set; }
        public int price_ { get; set; }
        public Nullable<int> userid { get; set; }
    
        public virtual user user { get; set; }
    }
}
