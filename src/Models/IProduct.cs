/*
 * Contract for ad searches, implemented by ProductRepositry: by id, inclusive price range,
 * category or title, each returning a list.
 */
using System.Collections.Generic;
using System.Web;


namespace EADWebProject.Models
{
    public interface IProduct
    { 
        List<Ad> getProductData(int id);
        List<Ad> getProductDetailsByRange(int start, int end);
        List<Ad> getProductDetailsByCat(string category);
        List<Ad> getProductDetails(string tittle);
    }
}
