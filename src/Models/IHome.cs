/*
 * Contract for the public site's data, implemented by HomeRepositry: user login and sign-up, email
 * checks, ad lookup by title, and saving ads and queries.
 */
using System.Collections.Generic;
using System.Web;


namespace EADWebProject.Models
{
    public interface IHome
    {
        bool checkLogin(string name, string password);
        List<Ad> index();
        bool saveUser(user cus);
        bool checkUserName(string username);
        Ad getDetails(string title);
        void saveData(List<Ad> list);
        bool saveItem(Ad p);
        bool saveQuery(Contact con,string uid);
    }
}
