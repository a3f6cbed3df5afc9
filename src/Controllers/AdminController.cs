/*
 * An ASP.NET MVC controller for the admin area. checkAdmin verifies the posted name and password
 * through the injected IAdmin service and stores both in Session. Every other admin page tests
 * Session["email"] first. If it is set, the page copies the session values into ViewBag and then
 * either renders a view or delegates the work to IAdmin; otherwise it redirects to the login form.
 * saveItem also writes uploaded files under ~/Files and opens the database context directly to
 * look up the owning user. Logout clears the session keys, and CheckUserName answers JSON lookups
 * for registered emails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using EADWebProject.Models;

namespace EADWebProject.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// The service that checks admins and saves, edits, deletes and lists items. Only saveItem
        /// and CheckUserName reach the database without going through it.
        /// </summary>
        IAdmin obj;
        public AdminController(IAdmin i)
        {
            obj = i;
        }
        [HttpPost]
        public ActionResult checkAdmin()
        {
            string name = Request["name"];
            string password = Request["password"];
            // If either field is empty, the login form is shown again and checkAdmin is not
            // called.
            if (name.Length > 0 && password.Length > 0)
            {
                if (obj.checkAdmin(name, password))
                {
                    // The "email" key is the login marker that every guarded action tests. The
                    // "pass" key is only copied into ViewBag.
                    Session.Add("email", name);
                    Session.Add("pass", password);
                    return RedirectToAction("Additem");
                }
                else
                    return RedirectToAction("index");
            }
            else
                return RedirectToAction("index");
        }

        //loads login form
        public ActionResult Index()
        {
            return View();
        }

        //saves data into database
        [HttpPost]
        public ActionResult saveItem()
        {
            // Same guard as every admin page: without the "email" session key the caller is sent
            // to the login form.
            if (Session["email"] != null)
            {
                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                // These request keys must match the posting form's field names exactly, including
                // their spelling.
                string title = Request["tittle"], category = Request["cat"], subtype = Request["sub"], description = Request["des"];
                // Both id and price must parse as integers before the validation below is reached.
                int userid = int.Parse(Request["id"]);
                int price = int.Parse(Request["price"]);


                // The save goes ahead only if every text field is non-empty, price is positive and
                // at least one file was posted. Otherwise the Additem view is shown again and
                // nothing is saved.
                if (title.Length > 0 && subtype.Length > 0 && price > 0
                    && category.Length > 0 && description.Length > 0
                    && Request.Files.Count > 0)
                {
                    // Collects the stored file names into a single semicolon-separated string,
                    // which becomes the item's file field.
                    string combinedFile = null;
                    for (int i = 0; i < Request.Files.Count; i++)
                    {


                        HttpPostedFileBase file = Request.Files[i];
                        string filename = string.Empty;
                        if (file != null)
                        {
                            // GetFileName keeps only the name part, so any client-side folder path
                            // is dropped.
                            filename = System.IO.Path.GetFileName(file.FileName);
                            // If a file with that name already exists, the new name gets a
                            // 32-hex-digit GUID and an underscore in front, so photo.jpg becomes
                            // "<guid>_photo.jpg" and the older file is not overwritten.
                            if (System.IO.File.Exists(Server.MapPath("~/Files/" + filename)))
                                filename = Guid.NewGuid().ToString("N") + "_" + filename;
                            file.SaveAs(Server.MapPath("~/Files/" + filename));
                        }

                        // The first name starts the list and later names are appended after ";".
                        // For example, a.jpg then b.png gives "a.jpg;b.png", and a null entry adds
                        // an empty name, such as "a.jpg;".
                        if (i == 0)
                        {
                            combinedFile = filename;
                        }
                        else
                        {
                            combinedFile = combinedFile + ";" + filename;
                        }

                    }
                    Ad e = new Ad();
                    e.title = title;
                    e.price_ = price;
                    e.category = category;
                    e.subtype = subtype;
                    e.file = combinedFile;
                    // The context is opened only to check that the user id exists. It is disposed
                    // once SingleOrDefault has run the query.
                    mydbEntities1 mydb = new mydbEntities1();
                    var user = (from x in mydb.users
                                where x.Id == userid
                                select x).SingleOrDefault();
                    mydb.Dispose();
                    // If no user has that id, userid is left unset and the item is still saved.
                    if (user != null)
                    {
                        e.userid = user.Id;
                    }

                    e.description = description;
                    // Whatever saveItem returns, the Additem view is shown afterwards.
                    obj.saveItem(e);
                    return View("Additem");
                }
                else
                    return View("Additem");

            }
            else
                return RedirectToAction("Index");
        }

        //Method to load DeleteItem page with the titles of a category
        [HttpPost]
        public ActionResult getTittles()
        {
            if (Session["email"] != null)
            {
                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                string catagory = Request["catagory"];
                // Renders the Deleteitem view, using the titles for the posted category as its
                // model.
                return View("Deleteitem", obj.getTittles(catagory));
            }
            else
                return RedirectToAction("Index", "Admin");
        }

        //method for EditProduct
        [HttpPost]
        public ActionResult editProduct()
        {
            if (Session["email"] != null)
            {
                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                Ad e = new Ad();
                // The whole item is rebuilt from form fields. The file list is taken as posted, so
                // an existing semicolon list passes through unchanged.
                e.Id = int.Parse(Request["Id"]);
                e.title = Request["title"];
                e.category = Request["category"];
                e.price_ = int.Parse(Request["price"]);
                e.subtype = Request["subtype"];
                e.description = Request["description"];
                e.userid = int.Parse(Request["userid"]);
                e.file = Request["file"];
                // A successful edit goes to Additem; a failed one goes back to Edititem.
                if (obj.editProduct(e))
                {
                    return RedirectToAction("Additem");
                }
                else
                {
                    return RedirectToAction("Edititem");
                }

            }
            else
                return RedirectToAction("Index", "Admin");

        }

        //method for Delete product
        [HttpPost]
        public ActionResult deleteProduct()
        {
            if (Session["email"] != null)
            {
                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                int id = int.Parse(Request["id"]);
                obj.deleteProduct(id);
                // The view is rendered without a model, whereas the Deleteitem action passes
                // obj.index().
                return View("Deleteitem");
            }
            else
                return RedirectToAction("Index", "Admin");
        }

        public ActionResult Additem()
        {
            if (Session["email"] != null)
            {
                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                return View();
            }
            else
                return RedirectToAction("Index", "Admin");

        }

      
        public ActionResult Edititem()
        {
            if (Session["email"] != null)
            {

                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                // Edititem and Deleteitem both list the items returned by obj.index().
                return View(obj.index());
            }
            else
                return RedirectToAction("Index", "Admin");
        }


        public ActionResult Deleteitem()
        {
            if (Session["email"] != null)
            {

                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                return View(obj.index());
            }
            else
                return RedirectToAction("Index", "Admin");
        }

        public ActionResult dispQuery()
        {
            if (Session["email"] != null)
            {

                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                // Uses obj.disp() as the model for the query listing.
                return View(obj.disp());
            }
            else
                return RedirectToAction("Index", "Admin");
        }
        public ActionResult Menu()
        {
            if (Session["email"] != null)
            {
                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                return View();
            }
            else
                return RedirectToAction("Index", "Admin");
        }

        public ActionResult Update()
        {
            if (Session["email"] != null)
            {
                ViewBag.email = Session["email"];
                ViewBag.pass = Session["pass"];
                // The id is read from the form or the query string. The details go into ViewBag.X
                // instead of being passed as the view's model.
                int id = int.Parse(Request["id"]);
                ViewBag.X = obj.getDetails(id);
                return View();
            }
            else
                return RedirectToAction("Index", "Admin");

        }
        //method for Logout
        public ActionResult Logout()
        {
            // Clears the forms-authentication cookie and nulls both session keys, so the guard
            // fails on the next request. The home page view is rendered directly rather than
            // through a redirect.
            FormsAuthentication.SignOut();

            Session["email"] = null;
            Session["pass"] = null;

            return View("~/Views/Home/Index.cshtml");
        }

        //method for Sign Up
        public ActionResult Signup()
        {
            return View();
        }

        //save User admin detail from signup form
        [HttpPost]
        public ActionResult saveUser()
        {
            Admin e = new Admin();
            e.password = Request["password"];
            e.email = Request["email"];
            e.name = Request["name"];
            // Signing up does not set the session keys, so the redirect to Additem reaches the
            // page only if the caller is already logged in; otherwise Additem sends them to the
            // login form.
            if (obj.saveUser(e))
            {
                return RedirectToAction("Additem");
            }
            else
                return RedirectToAction("Signup");

        }

        //method to check whether an email is already registered by a user or an admin
        public JsonResult CheckUserName()
        {
            // Loads every user and every admin into memory and compares emails with case-sensitive
            // string.Equals. The result is true when the email is already taken by either kind of
            // account. AllowGet lets the check be made with a GET request.
            mydbEntities1 mydb = new mydbEntities1();
            List<user> users = mydb.users.ToList();
            List<Admin> admins = mydb.Admins.ToList();
            mydb.Dispose();
            string email = Request["email"];
            foreach (user u in users)
            {
                if (u.email.Equals(email))
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
            }
            foreach (Admin a in admins)
            {
                if (a.email.Equals(email))
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
    }
}
