/*
 * Registered user entity with MVC validation rules for sign-up, plus its ads and contact queries;
 * the constructor starts both collections empty so a new user can take items without a null check.
 */
namespace EADWebProject.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web;

    public partial class user
    {
        public user()
        {
            this.Ads = new HashSet<Ad>();
            this.Contacts = new HashSet<Contact>();
        }

        public int Id { get; set; }

        [Required(ErrorMessage = "Name Required")]
        public string name { get; set; }
        [DataType(DataType.EmailAddress)]
        [Required(ErrorMessage = "Email Required")]
        public string email { get; set; }
        /// <summary>
        /// Length must be 5 to 255 characters: "abcd" fails and "abcde" passes.
        /// </summary>
        [DataType(DataType.Password)]
        [StringLength(255, ErrorMessage = "Must be between 5 and 255 characters", MinimumLength = 5)]
        [Required(ErrorMessage = "Password Required")]
        public string password { get; set; }
        /// <summary>
        /// Compare fails validation unless this value equals password exactly, so a mismatched
        /// retype stops the form.
        /// </summary>
        [DataType(DataType.Password)]
        [Required(ErrorMessage = " Retype Password Required")]
        [StringLength(255, ErrorMessage = "Must be between 5 and 255 characters", MinimumLength = 5)]
        [Compare("password")]
        public string ConfrimPass { get; set; }
        [Required(ErrorMessage = "Phone no Required")]
        public string phone { get; set; }
    
        public virtual ICollection<Ad> Ads { get; set; }
        public virtual ICollection<Contact> Contacts { get; set; }
    }
}
