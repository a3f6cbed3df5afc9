/*
 * Contract for admin operations, implemented by AdminRepositry: admin login and registration, ad
 * listing, lookup, add, edit and delete, and listing contact queries.
 */
using System.Collections.Generic;
using System.Web;

namespace EADWebProject.Models
{
    public interface IAdmin
    {
        bool checkAdmin(string name, string password);
        bool saveItem(Ad p);
        List<Ad> getTittles(string category);
        bool editProduct(Ad p);
        bool deleteProduct(int id);
        List<Ad> index();
        Ad getDetails(int id);
        bool saveUser(Admin admin);
        List<Contact> disp();
    }
}
