/*
 * Tests that call the repositories directly, without the site, against the shared database.
 * Titles, categories and emails carry a Browser.Unique tag, so counts and lookups see only this
 * test's rows even when the tables hold older data.
 */
using System.Collections.Generic;
using System.Linq;
using EADWebProject.Models;
using Xunit;

namespace EADWebProject.Tests
{
    public class RepositoryTests
    {
        [Fact]
        public void SavedUserLogsInOnlyWithItsPassword()
        {
            HomeRepositry home = new HomeRepositry();
            string email = Browser.Unique() + "@user.test";
            // A ConfrimPass that differs from password makes saveUser return false, and
            // checkUserName then shows that no row was written.
            Assert.False(home.saveUser(new user { name = "Una", email = email, password = "secret1", ConfrimPass = "other11", phone = "555" }));
            Assert.False(home.checkUserName(email));
            Assert.True(home.saveUser(new user { name = "Una", email = email, password = "secret1", ConfrimPass = "secret1", phone = "555" }));
            Assert.True(home.checkUserName(email));
            Assert.True(home.checkLogin(email, "secret1"));
            Assert.False(home.checkLogin(email, "wrong"));
            // An unknown email fails login just as a wrong password does.
            Assert.False(home.checkLogin("nobody" + email, "secret1"));
        }

        [Fact]
        public void SavedAdsAreListedAndFoundByTitle()
        {
            HomeRepositry home = new HomeRepositry();
            string tag = Browser.Unique();
            // Two ads go in through saveData and a third through saveItem in NewAd, so index must
            // list all three with the tag prefix.
            home.saveData(new List<Ad> { new Ad { title = tag + "a", category = "c", price_ = 5 }, new Ad { title = tag + "b", category = "c", price_ = 6 } });
            Browser.NewAd(tag + "c", "c");
            Assert.Equal(3, home.index().Count(a => a.title.StartsWith(tag)));
            // getDetails finds an ad by its exact title.
            Ad b = home.getDetails(tag + "b");
            Assert.Equal(6, b.price_);
            Assert.Equal("c", b.category);
        }

        [Fact]
        public void SaveQueryStoresTheQueryUnderTheUsersEmailOnly()
        {
            user u = Browser.NewUser();
            HomeRepositry home = new HomeRepositry();
            Assert.True(home.saveQuery(new Contact { queries = "known " + u.email }, u.email));
            // An email that no user has makes saveQuery return false, and the DoesNotContain check
            // shows nothing was stored.
            Assert.False(home.saveQuery(new Contact { queries = "unknown " + u.email }, "nobody" + u.email));
            List<Contact> queries = new AdminRepositry().disp();
            // The stored query's userid must be the Id of the user whose email was given.
            Assert.Equal(u.Id, queries.Single(c => c.queries == "known " + u.email).userid);
            Assert.DoesNotContain(queries, c => c.queries == "unknown " + u.email);
        }

        [Fact]
        public void ProductRepositryFindsAdsByIdPriceRangeCategoryAndTitle()
        {
            string tag = Browser.Unique();
            // Makes four ads in one new category, titled tag followed by their price: tag10,
            // tag50, tag90 and tag91.
            new HomeRepositry().saveData(new[] { 10, 50, 90, 91 }.Select(p => new Ad { title = tag + p, category = tag, price_ = p }).ToList());
            ProductRepositry products = new ProductRepositry();
            Assert.Equal(4, products.getProductDetailsByCat(tag).Count);
            // Both bounds are inclusive, so 50 and 90 are kept while 10 and 91 drop out; filtering
            // on category ignores other tests' ads that fall in the same range.
            Assert.Equal(new[] { 50, 90 }, products.getProductDetailsByRange(50, 90).Where(a => a.category == tag).Select(a => a.price_).OrderBy(p => p));
            // Finding the ad by title and then loading it by Id must lead back to the same title.
            Ad ad = products.getProductDetails(tag + 90).Single();
            Assert.Equal(tag + 90, products.getProductData(ad.Id).Single().title);
        }
    }
}
