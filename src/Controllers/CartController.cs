/*
 * Builds a per-session shopping cart from posted title and quantity fields and prices it through
 * the injected ICart. Showcart checks the input, appends a new Temp line to the list kept under
 * Session["data"] and renders that list. Checkout hands the same session list to checkOut and
 * stores the returned list in its place.
 */
using EADWebProject.Models;
using System.Collections.Generic;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace EADWebProject.Controllers
{
    /// <summary>
    /// The static count numbers the cart lines across requests, so each line gets its own Id.
    /// </summary>
    public class CartController : Controller
    {
        private ICart obj;
        private static int count;

        public CartController(ICart i)
        {
            obj = i;
        }
        [HttpPost]
        public ActionResult Showcart()
        {
            string tittle = Request["tittle"];
            string Quantity = Request["quantity"];
            int parsedQuantity;
            // Rejects an empty title or a quantity such as "abc", "0" or "-2" with 400, before the
            // session is touched.
            if (string.IsNullOrEmpty(tittle) || !int.TryParse(Quantity, out parsedQuantity) || parsedQuantity <= 0)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Temp t = new Temp();
            // Increment is atomic and returns the new value, so subtracting one makes Ids start at
            // 0: count 4 becomes 5 and this line gets Id 4.
            t.Id = System.Threading.Interlocked.Increment(ref count) - 1;
            t.Tittle = tittle;
            // Stored as the raw posted string; checkOut parses it again.
            t.Quantity = Quantity;
            if (Session["data"] == null)
            {
                List<Temp> temp = new List<Temp>();
                temp.Add(t);
                Session["data"] = temp;
            }
            else
            {
                List<Temp> temp = (List<Temp>)Session["data"];
                temp.Add(t);
                Session["data"] = temp;
            }
            return View(Session["data"]);
        }
        public ActionResult Checkout()
        {
            
            // The returned list holds only lines that could be priced, so any dropped lines also
            // leave the session cart.
            Session["data"] = obj.checkOut((List<Temp>)Session["data"]);
            return View(Session["data"]);
        }
    }
}
