/*
 * A catalogue product: its Tittle and an integer Price.
 */
namespace EADWebProject.Models
{
    public partial class Product
    {
        public string Tittle { get; set; }
        public int Price { get; set; }
    }
}
