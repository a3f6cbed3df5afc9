/*
 * Mirrors the four fields of Admin with no validation attribute on any of them.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
namespace EADWebProject.Models
{
    public class AdminMetaData
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
    }
}
