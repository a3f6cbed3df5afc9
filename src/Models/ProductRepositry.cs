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
                var data = dbobj.Ads.Where(c => c.Id == id).ToList();
                return data;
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
                List<Ad> list = dbobj.Ads.Where(c => c.price_ >= start && c.price_ <= end).ToList();
                return list;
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
                List<Ad> list = dbobj.Ads.Where(c => c.category.Equals(cat)).ToList();
                return list;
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
                var data = dbobj.Ads.Where(c => c.title.Equals(tittle)).ToList();
                return data;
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
