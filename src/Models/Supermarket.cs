/*
 * Declares the model classes. Temp carries one cart line between CartController and CartRepositry.
 * Table and Customer take their data annotations from separate metadata classes, which are
 * attached through MetadataType.
 */
using System;
using System.Web;
using System.Web.Mvc;

using System.ComponentModel.DataAnnotations;

namespace EADWebProject.Models
{
    public class Temp//it is data transfer object
    {
        public int Id { get; set; }

        public String Tittle { get; set; }
        
        /// <summary>
        /// Kept as the posted text; checkOut parses it.
        /// </summary>
        public String Quantity {get; set;}

        /// <summary>
        /// Line total, unit price times quantity; it is set only by checkOut.
        /// </summary>
        public int Price { get; set; }
    }
    
    
    /// <summary>
    /// MetadataType makes attributes placed on matching TableMetaData properties count for Table
    /// properties.
    /// </summary>
    [MetadataType(typeof(TableMetaData))]
    public class Table
    {
        public int Id { get; set; }
        public String Tittle { get; set; }
        public int SalePrice { get; set; }
        public int Purchase { get; set; }
        public int Profit { get; set; }
        public DateTime Date { get; set; }
    }
    public class TableMetaData
    {
        public int Id { get; set; }
        
        

        public String Tittle { get; set; }

        public int SalePrice { get; set; }

        public int Purchase { get; set; }

        public int Profit { get; set; }
        
        public DateTime Date { get; set; }
    }
    [MetadataType(typeof(CustomerMetaData))]
    public class Customer
    {
        public string Name { get; set; }

        
        
        [Remote("IsUID_Available", "Remote")]
        public string Email { get; set; }
        
        public string Password { get; set; }
    }
    public class CustomerMetaData
    {
        public string Name { get; set; }
        /// <summary>
        /// Through MetadataType, this label and the required rule apply to Customer.Email.
        /// </summary>
        [Display(Name = "User Name")]
        [Required(ErrorMessage = "User name is required")]
        [Remote("IsUID_Available", "Remotee")]
        public string Email { get; set; }
       

         
        
        public string Password { get; set; }
    }
}
