/*
 * Integration tests that drive the running site's admin pages over HTTP through Browser, then
 * check the stored rows with the repositories and mydbEntities1. Each test creates its own admin,
 * user or ads, named with Browser.Unique, so rows left by other tests or earlier runs do not
 * collide with its lookups. Redirects are read with Browser.Location, which gives null for
 * anything but a 302, so an assertion on "/" means the site sent the request back to the root
 * login form.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using EADWebProject.Models;
using Xunit;

namespace EADWebProject.Tests
{
    public class AdminTests
    {
        [Fact]
        public void RootShowsTheLoginForm()
        {
            // An empty path requests the site root, which the default route sends to Admin/Index.
            string page = new Browser().Page("");
            Assert.Contains("action=\"/Admin/checkAdmin\"", page);
            Assert.Contains("name=\"password\"", page);
        }

        [Fact]
        public void AdminPagesRedirectToTheLoginWithoutASession()
        {
            Browser browser = new Browser();
            // A fresh Browser carries no session cookie, so each of these pages must answer with a
            // 302 to the root.
            foreach (string page in new[] { "Admin/Additem", "Admin/Deleteitem", "Admin/Edititem", "Admin/dispQuery", "Admin/Menu", "Admin/Update?id=1" })
                Assert.Equal("/", Browser.Location(browser.Get(page)));
            // The form actions get the same check, each posted with a throwaway id=1 field.
            foreach (string action in new[] { "Admin/saveItem", "Admin/getTittles", "Admin/deleteProduct", "Admin/editProduct" })
                Assert.Equal("/", Browser.Location(browser.Post(action, "id", "1")));
        }

        [Fact]
        public void SignedUpAdminLogsInOnlyWithItsPassword()
        {
            Browser browser = new Browser();
            string email = Browser.Unique() + "@admin.test";
            Assert.Contains("action=\"/Admin/saveUser\"", browser.Page("Admin/Signup"));
            // Signing up redirects to Additem, but the check at the Additem GET below shows this
            // does not open a session.
            Assert.Equal("/Admin/Additem", Browser.Location(browser.Post("Admin/saveUser", "name", "Ann", "email", email, "password", "secret")));
            // The stored password must differ from the one typed, so it is not kept as plain text.
            using (mydbEntities1 db = new mydbEntities1())
                Assert.NotEqual("secret", db.Admins.Single(a => a.email == email).password);
            Assert.Equal("/", Browser.Location(browser.Get("Admin/Additem")));
            // A wrong password and an empty one both bounce to the root, and the Menu check after
            // them shows neither left a session behind.
            Assert.Equal("/", Browser.Location(browser.Post("Admin/checkAdmin", "name", email, "password", "wrong")));
            Assert.Equal("/", Browser.Location(browser.Post("Admin/checkAdmin", "name", email, "password", "")));
            Assert.Equal("/", Browser.Location(browser.Get("Admin/Menu")));
            // Only the signed-up password opens the session, after which Menu renders with its
            // link to dispQuery.
            Assert.Equal("/Admin/Additem", Browser.Location(browser.Post("Admin/checkAdmin", "name", email, "password", "secret")));
            Assert.Contains("/Admin/dispQuery", browser.Page("Admin/Menu"));
        }

        [Fact]
        public void CheckUserNameAnswersWhetherAUserOrAnAdminHasTheEmail()
        {
            // One email belongs to a user saved through HomeRepositry and the other to an admin
            // signed up over HTTP, so CheckUserName is shown to search both.
            user u = Browser.NewUser();
            Browser browser = new Browser();
            string admin = Browser.Unique() + "@admin.test";
            browser.Post("Admin/saveUser", "name", "Ann", "email", admin, "password", "secret");
            Assert.Equal("true", browser.Page("Admin/CheckUserName?email=" + Uri.EscapeDataString(u.email)));
            Assert.Equal("true", browser.Page("Admin/CheckUserName?email=" + Uri.EscapeDataString(admin)));
            // Prefixing "nobody" to a unique email gives an address no one registered; the
            // endpoint answers with the bare text true or false.
            Assert.Equal("false", browser.Page("Admin/CheckUserName?email=nobody" + u.email));
        }

        [Fact]
        public void IsUidAvailableAnswersTrueOrSuggestsAFreeName()
        {
            user u = Browser.NewUser();
            Browser browser = new Browser();
            Assert.Equal("true", browser.Page("Validation/IsUID_Available?Username=free" + u.email));
            Assert.Equal("\"" + u.email + " is not available. Try " + u.email + "1.\"", browser.Page("Validation/IsUID_Available?Username=" + u.email));
        }

        /// <summary>
        /// Builds the multipart body saveItem reads, with fields tittle, cat, sub, des, id and a
        /// fixed price of 25; each file name becomes a part named files whose bytes are "content of
        /// " plus that name, so a later fetch can be compared with it.
        /// </summary>
        static MultipartFormDataContent Item(string title, string category, int userId, params string[] files)
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            form.Add(new StringContent(title), "tittle");
            form.Add(new StringContent(category), "cat");
            form.Add(new StringContent("sub"), "sub");
            form.Add(new StringContent("desc"), "des");
            form.Add(new StringContent(userId.ToString()), "id");
            form.Add(new StringContent("25"), "price");
            foreach (string file in files)
                form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("content of " + file)), "files", file);
            return form;
        }

        [Fact]
        public void SaveItemStoresTheAdAndItsFiles()
        {
            Browser browser = Browser.Admin();
            user u = Browser.NewUser();
            string tag = Browser.Unique();
            Assert.Contains("action=\"/Admin/saveItem\"", browser.Page("Admin/Additem"));
            Assert.Equal(HttpStatusCode.OK, browser.Post("Admin/saveItem", Item(tag + "a", tag, u.Id, tag + "1.txt")).StatusCode);
            // A user id of 0 is expected to be stored as a null userid, as the ads[1] assertion
            // checks.
            browser.Post("Admin/saveItem", Item(tag + "b", tag, 0, tag + "2.txt", tag + "3.txt"));
            // An empty title must not be stored: the list below holds only the a, b and c ads.
            browser.Post("Admin/saveItem", Item("", tag, u.Id, tag + "4.txt"));
            // This reuses the file name of the first ad, so the ads[2] assertions check that the
            // second upload gets a different stored name that still serves its content.
            browser.Post("Admin/saveItem", Item(tag + "c", tag, u.Id, tag + "1.txt"));

            // Ordering by title fixes ads[0], ads[1] and ads[2] as the a, b and c ads.
            Ad[] ads = new ProductRepositry().getProductDetailsByCat(tag).OrderBy(a => a.title).ToArray();
            Assert.Equal(new[] { tag + "a", tag + "b", tag + "c" }, ads.Select(a => a.title));
            Assert.Equal(u.Id, ads[0].userid);
            Assert.Null(ads[1].userid);
            // Several files are recorded as one field, their names joined by ';' in upload order.
            Assert.Equal(tag + "2.txt;" + tag + "3.txt", ads[1].file);
            // Uploaded files are served back under Files/ by their stored name.
            Assert.Equal("content of " + tag + "3.txt", browser.Page("Files/" + tag + "3.txt"));
            Assert.NotEqual(ads[0].file, ads[2].file);
            Assert.Equal("content of " + tag + "1.txt", browser.Page("Files/" + ads[2].file));
        }

        [Fact]
        public void DeleteitemListsFiltersAndDeletesAds()
        {
            Browser browser = Browser.Admin();
            string tag = Browser.Unique();
            // The two ads sit in different categories, tag and "other" + tag, so filtering on tag
            // must keep one and drop the other.
            Ad kept = Browser.NewAd(tag + "kept", tag), deleted = Browser.NewAd(tag + "deleted", "other" + tag);
            string all = browser.Page("Admin/Deleteitem");
            Assert.Contains(kept.title, all);
            Assert.Contains(deleted.title, all);
            // getTittles takes the category in a field spelled catagory and answers with text that
            // lists the matching titles.
            string filtered = Browser.Text(browser.Post("Admin/getTittles", "catagory", tag));
            Assert.Contains(kept.title, filtered);
            Assert.DoesNotContain(deleted.title, filtered);
            // deleteProduct answers 200 with the Delete item page rather than a redirect.
            HttpResponseMessage response = browser.Post("Admin/deleteProduct", "id", deleted.Id.ToString());
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("Delete item", Browser.Text(response));
            // Only the posted id is removed; the other ad is still found once.
            Assert.Empty(new ProductRepositry().getProductData(deleted.Id));
            Assert.Single(new ProductRepositry().getProductData(kept.Id));
        }

        [Fact]
        public void UpdateShowsTheAdAndEditProductSavesIt()
        {
            Browser browser = Browser.Admin();
            user u = Browser.NewUser();
            Ad ad = Browser.NewAd(Browser.Unique(), "edit");
            // The closing quote makes the match exact, so an ad with id 12 is not satisfied by a
            // link to id 123.
            Assert.Contains("/Admin/Update?id=" + ad.Id + "\"", browser.Page("Admin/Edititem"));
            Assert.Contains("value=\"" + ad.title + "\"", browser.Page("Admin/Update?id=" + ad.Id));
            // Names and values alternate as Browser.Post expects; fields[1] is the value paired
            // with Id.
            string[] fields = { "Id", ad.Id.ToString(), "title", ad.title + "2", "category", "edited", "price", "99",
                "subtype", "s", "description", "d", "userid", u.Id.ToString(), "file", "f.txt" };
            // A GET to editProduct must give 404, and the title check after it shows that the GET
            // changed nothing.
            Assert.Equal(HttpStatusCode.NotFound, browser.Get("Admin/editProduct?Id=" + ad.Id + "&title=x&category=c&price=1&subtype=s&description=d&userid=" + u.Id + "&file=f").StatusCode);
            Assert.Equal(ad.title, new ProductRepositry().getProductData(ad.Id).Single().title);
            Assert.Equal("/Admin/Additem", Browser.Location(browser.Post("Admin/editProduct", fields)));
            Ad saved = new ProductRepositry().getProductData(ad.Id).Single();
            Assert.Equal(ad.title + "2", saved.title);
            Assert.Equal(99, saved.price_);
            Assert.Equal(u.Id, saved.userid);
            // Setting the Id value to 0 makes the post take the other outcome, back to Edititem
            // instead of Additem.
            fields[1] = "0";
            Assert.Equal("/Admin/Edititem", Browser.Location(browser.Post("Admin/editProduct", fields)));
        }

        [Fact]
        public void DispQueryListsTheCustomersQueries()
        {
            user u = Browser.NewUser();
            string query = "Where is my order " + Browser.Unique();
            // saveQuery files the query under the user whose email is given, and dispQuery must
            // then show its text to an admin.
            Assert.True(new HomeRepositry().saveQuery(new Contact { queries = query }, u.email));
            Assert.Contains(query, Browser.Admin().Page("Admin/dispQuery"));
        }

        [Fact]
        public void LogoutShowsTheHomePageAndEndsTheSession()
        {
            Browser browser = Browser.Admin();
            string home = browser.Page("Admin/Logout");
            // Logout renders the home page directly, with its admin-login image link, instead of
            // redirecting.
            Assert.Contains("<a href=\"/\"><img alt=\"Admin login\"", home);
            Assert.Contains("src=\"/Content/admin.gif\"", home);
            Assert.Equal("/", Browser.Location(browser.Get("Admin/Menu")));
        }
    }
}
