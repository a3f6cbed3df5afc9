/*
 * Tests of the session cart and checkout over HTTP. Each new Browser is its own session, so its
 * cart starts empty; Rows turns every table row of a returned page into one line of text for
 * comparison. Checkout prices come from products written straight into the catalogue through
 * shoppingCartEntities4 with unique titles.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using EADWebProject.Models;
using Xunit;

namespace EADWebProject.Tests
{
    public class CartTests
    {
        static string[] Rows(string page)
        {
            // Since . does not match a newline, each <tr>...</tr> must sit on one line. Every <td>
            // and </td> becomes a space before trimming, so a row with cells Pen and 3 reads "Pen
            // 3", with two spaces.
            return Regex.Matches(page, "<tr>(.*)</tr>").Cast<Match>().Select(m => Regex.Replace(m.Groups[1].Value, "</?td>", " ").Trim()).ToArray();
        }

        [Fact]
        public void ShowcartAddsEachLineWithItsOwnId()
        {
            Browser browser = new Browser();
            browser.Post("Cart/Showcart", "tittle", "Pen", "quantity", "3");
            string[] rows = Rows(Browser.Text(browser.Post("Cart/Showcart", "tittle", "Book", "quantity", "2")));
            Assert.Equal(2, rows.Length);
            // EndsWith skips the first cell, the line's own id, and the next assertion requires
            // the two ids to differ.
            Assert.EndsWith("Pen  3", rows[0]);
            Assert.EndsWith("Book  2", rows[1]);
            Assert.NotEqual(rows[0].Split(' ')[0], rows[1].Split(' ')[0]);
        }

        [Fact]
        public void ShowcartRejectsAMissingTitleOrABadQuantity()
        {
            Browser browser = new Browser();
            browser.Post("Cart/Showcart", "tittle", "Pen", "quantity", "1");
            // A missing title, a quantity of 0 and a non-number each give 400, and the final count
            // of 2 (Pen, then Ink) shows none of them added a line.
            Assert.Equal(HttpStatusCode.BadRequest, browser.Post("Cart/Showcart", "quantity", "1").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, browser.Post("Cart/Showcart", "tittle", "Pen", "quantity", "0").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, browser.Post("Cart/Showcart", "tittle", "Pen", "quantity", "x").StatusCode);
            Assert.Equal(2, Rows(Browser.Text(browser.Post("Cart/Showcart", "tittle", "Ink", "quantity", "1"))).Length);
        }

        [Fact]
        public void CheckoutPricesTheLinesAndDropsTheUnknownOnes()
        {
            string pen = "Pen" + Browser.Unique(), book = "Book" + Browser.Unique();
            using (shoppingCartEntities4 catalogue = new shoppingCartEntities4())
            {
                catalogue.Products.Add(new Product { Tittle = pen, Price = 250 });
                catalogue.Products.Add(new Product { Tittle = book, Price = 40 });
                catalogue.SaveChanges();
            }
            Browser browser = new Browser();
            browser.Post("Cart/Showcart", "tittle", pen, "quantity", "3");
            browser.Post("Cart/Showcart", "tittle", book, "quantity", "2");
            browser.Post("Cart/Showcart", "tittle", "Unknown" + Browser.Unique(), "quantity", "1");
            // Each priced line is quantity times price: 3 × 250 = 750 and 2 × 40 = 80; the unknown
            // title has no product, so it gets no row.
            Assert.Equal(new[] { pen + "  3  750", book + "  2  80" }, Rows(browser.Page("Cart/Checkout")));
            // Three rows after adding Ink means the two priced lines stayed in the cart while the
            // unknown one was removed from it, not just hidden on the checkout page.
            Assert.Equal(3, Rows(Browser.Text(browser.Post("Cart/Showcart", "tittle", "Ink", "quantity", "1"))).Length);
        }
    }
}
