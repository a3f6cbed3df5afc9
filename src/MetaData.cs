/*
 * Holds validation attributes for ad and user fields. ProductMetaData requires only a title.
 * UserMetaData requires name, email, password and phone, and shows the password as a password
 * field labeled "Password".
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace EADWebProject
{
    public class ProductMetaData
    {
        [Required]
        public string title { get; set; }
        public string category { get; set; }
        public string subtype { get; set; }
        public string description { get; set; }
        public int price { get; set; }
        public string file { get; set; }
        public int userId { get; set; }
    }
}

namespace EADWebProject.Models
{
    public class UserMetaData
    {
        public int id { get; set; }

        /// <summary>
        /// StringLength(5) caps the name at five characters, so a six-letter name fails validation.
        /// </summary>
        [Required]
        [StringLength(5)]
        public string name { get; set; }

        [Required]
        public string email { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string password { get; set; }

        [Required]
        public string phone { get; set; }
    }
}
