/*
 * A test client for the running site: each instance wraps one HttpClient and its cookie jar, and
 * static helpers create unique names, users, ads and logged-in admins. Every call blocks on
 * Result, so the tests stay synchronous. The base address comes from the SITE environment variable
 * when it is set.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using EADWebProject.Models;
using Xunit;

namespace EADWebProject.Tests
{
    // One visitor of the site that run.sh started: its own cookies, so its own session; redirects are not followed.
    class Browser
    {
        static readonly Uri Site = new Uri(Environment.GetEnvironmentVariable("SITE") ?? "http://127.0.0.1:8080/");
        /// <summary>
        /// With auto-redirect off, a 302 comes back as the response itself, so Location can read
        /// where the site was sending the visitor.
        /// </summary>
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = Site };

        public HttpResponseMessage Get(string path)
        {
            return client.GetAsync(path).Result;
        }

        /// <summary>
        /// Arguments alternate name, value; an odd count throws, for example ("a", "1", "b") fails
        /// when i is 2 and index 3 is read.
        /// </summary>
        public HttpResponseMessage Post(string path, params string[] namesAndValues)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                form.Add(new KeyValuePair<string, string>(namesAndValues[i], namesAndValues[i + 1]));
            return Post(path, new FormUrlEncodedContent(form));
        }

        public HttpResponseMessage Post(string path, HttpContent content)
        {
            return client.PostAsync(path, content).Result;
        }

        public string Page(string path)
        {
            return Text(Get(path));
        }

        public static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        public static string Location(HttpResponseMessage response)
        {
            // Only a 302 counts; a 200, 301 or 303 gives null, which never equals an expected
            // path, so such an assertion fails.
            return response.StatusCode == HttpStatusCode.Redirect ? response.Headers.Location.OriginalString : null;
        }

        public static string Unique()
        {
            // Format N gives 32 hex digits with no dashes; keeping 10 leaves 16^10, about 1.1
            // trillion, values, enough to keep test rows apart.
            return Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        // Signs up a new admin and logs in as it.
        public static Browser Admin()
        {
            Browser browser = new Browser();
            string email = Unique() + "@admin.test";
            browser.Post("Admin/saveUser", "name", "Ann", "email", email, "password", "secret");
            Assert.Equal("/Admin/Additem", Location(browser.Post("Admin/checkAdmin", "name", email, "password", "secret")));
            return browser;
        }

        public static user NewUser()
        {
            // Password and ConfrimPass match because saveUser returns false on a mismatch, as
            // RepositoryTests shows.
            user u = new user { name = "Una", email = Unique() + "@user.test", password = "secret1", ConfrimPass = "secret1", phone = "555" };
            Assert.True(new HomeRepositry().saveUser(u));
            return u;
        }

        public static Ad NewAd(string title, string category)
        {
            // The ad is written straight through HomeRepositry, not the site, and has no userid.
            Ad ad = new Ad { title = title, category = category, subtype = "sub", description = "desc", file = "f.txt", price_ = 10 };
            Assert.True(new HomeRepositry().saveItem(ad));
            return ad;
        }
    }
}
