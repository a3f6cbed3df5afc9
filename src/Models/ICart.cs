/*
 * Defines the pricing step CartController receives and calls at checkout.
 */
using System.Collections.Generic;
using System.Web;

namespace EADWebProject.Models
{
    public interface ICart
    {
         List<Temp> checkOut(List<Temp> list);
    }
}
