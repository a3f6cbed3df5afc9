/*
 * Read-only ad queries behind IProduct. Each method opens a context and runs a Where filter.
 * ToList materializes the results before the finally block disposes the context. A search with no
 * match gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace EADWebProject.Models
{
    public class ProductRepositry : IProduct
    {
        public List<Ad> getProductData(int id)
        {
            mydbEntities1 dbobj = new mydbEntities1();
            try
            {
                return dbobj.Ads.Where(c => c.Id == id).ToList();
            }
            finally
            {
                if (dbobj != null)
                {
                    dbobj.Dispose();
                }
            }
        }

        public List<Ad> getProductDetailsByRange(int start, int end)
        {
            mydbEntities1 dbobj = new mydbEntities1();
            try
            {
                // Both bounds are inclusive: start 100 and end 500 return ads priced 100, 250 and
                // 500 but not 501; if start is greater than end the list is empty.
                return dbobj.Ads.Where(c => c.price_ >= start && c.price_ <= end).ToList();
            }
            finally
            {
                if (dbobj != null)
                {
                    dbobj.Dispose();
                }
            }
        }

        public List<Ad> getProductDetailsByCat(string cat)
        {
            mydbEntities1 dbobj = new mydbEntities1();
            try
            {
                return dbobj.Ads.Where(c => c.category.Equals(cat)).ToList();
            }
            finally
            {
                if (dbobj != null)
                {
                    dbobj.Dispose();
                }
            }
        }

        public List<Ad> getProductDetails(string tittle)
        {
            mydbEntities1 dbobj = new mydbEntities1();
            try
            {
                // Title match is whole-value equality, not a substring search, so "Bike" does not
                // find "Red Bike".
                return dbobj.Ads.Where(c => c.title.Equals(tittle)).ToList();
            }
            finally
            {
                if (dbobj != null)
                {
                    dbobj.Dispose();
                }
            }
        }
    }
}
