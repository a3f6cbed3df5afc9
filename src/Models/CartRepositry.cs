/*
 * Prices cart lines against the Products table by using each Tittle as the product key and setting
 * Price to unit price times quantity. It skips null lines, unknown products, non-positive
 * quantities and totals that do not fit an int, so the returned list can be shorter.
 */
using System.Collections.Generic;
using System.Web;

namespace EADWebProject.Models
{
    public class CartRepositry : ICart
    {
        public List<Temp> checkOut(List<Temp> list)
        {
            Product p;
            using (shoppingCartEntities4 db = new shoppingCartEntities4()) 
            {
                List<Temp> priced = new List<Temp>();
                foreach(var temp in list){
                    if (temp == null || temp.Tittle == null)
                        continue;
                    p = db.Products.Find(temp.Tittle);
                    int quantity;
                    if (p == null || !int.TryParse(temp.Quantity, out quantity) || quantity <= 0)
                        continue;
                    // Multiplying in long means 100000 × 30000 = 3,000,000,000 is caught by the
                    // range check.
                    long total = (long)p.Price * quantity;
                    if (total < int.MinValue || total > int.MaxValue)
                        continue;
            temp.Price = (int)total;    
                    priced.Add(temp);
            }

                return priced;
            }
             
        }
    }
}
