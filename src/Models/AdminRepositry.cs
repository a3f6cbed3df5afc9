/*
 * Data access behind IAdmin. It checks admin logins against hashed passwords, registers admins,
 * adds, reads, edits and deletes ads, and lists contact queries. Each method opens its own
 * mydbEntities1 context and disposes it before returning, so calls share no state. Some methods
 * turn any exception into false, while others let it reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using Ninject;
using EADWebProject.Models;

namespace EADWebProject.Models
{

    public class AdminRepositry : IAdmin
    {
        public bool checkAdmin(string name, string password)
        {
            mydbEntities1 db = new mydbEntities1();
            try
            {
                // The name argument is matched against the email column; FirstOrDefault gives null
                // when no admin has that email, which the next line treats as a failed login.
                var admin = db.Admins.FirstOrDefault(x => x.email.Equals(name));
                // VerifyHashedPassword checks the typed password against the hash that saveUser
                // stores with Crypto.HashPassword.
                if (admin != null && Crypto.VerifyHashedPassword(admin.password, password))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }

        public bool saveUser(Admin admin)
        {
            using (mydbEntities1 dbobj = new mydbEntities1())
            {
                try
                {
                    // The plain password is replaced by its salted hash before saving, and the
                    // passed Admin object keeps the hash afterwards.
                    admin.password = Crypto.HashPassword(admin.password);
                    dbobj.Admins.Add(admin);
                    dbobj.SaveChanges();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool checkUserName(string username)
        {
            mydbEntities1 db = new mydbEntities1();
            try
            {
                // Looks in the users table; First throws when no email matches and the catch turns
                // that into false, so true means the email is taken.
                var user = db.users.First(x => x.email.Equals(username));
                if (user != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }

        public bool saveItem(Ad p)
        {
            using (mydbEntities1 dbobj = new mydbEntities1())
            {
                try
                {
                    dbobj.Ads.Add(p);
                    dbobj.SaveChanges();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        public List<Ad> getTittles(string category)
        {
            mydbEntities1 dbobj = new mydbEntities1();
            try
            {
                // ToList runs the query now, because a deferred query would fail once the finally
                // block disposes the context.
                return dbobj.Ads.Where(c => c.category.Equals(category)).ToList();
            }
            finally
            {
                if (dbobj != null)
                {
                    dbobj.Dispose();
                }
            }
        }

        public Ad getDetails(int id)
        {
            mydbEntities1 db = new mydbEntities1();
            try
            {
                // First throws InvalidOperationException when no ad has this id, and that
                // exception reaches the caller.
                return db.Ads.First(x => x.Id.Equals(id));
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }

        public List<Ad> index()
        {
            using (mydbEntities1 db = new mydbEntities1())
            {
                return db.Ads.ToList();
            }

        }

        public List<Contact> disp()
        {
            using (mydbEntities1 db = new mydbEntities1())
            {
                return db.Contacts.ToList();
            }
        }

        public bool editProduct(Ad p)
        {
            try
            {
                using (mydbEntities1 dbobj = new mydbEntities1())
                {
                    // Single throws if no ad or more than one ad has this Id; the outer catch
                    // reports both as false.
                    Ad ad = dbobj.Ads.Where(x => x.Id == p.Id).Single();
                    // Every editable field is overwritten from p, so the caller must send the full
                    // ad; a null title in p clears the stored title.
                    ad.title = p.title;
                    ad.category = p.category;
                    ad.subtype = p.subtype;
                    ad.price_ = p.price_;
                    ad.description = p.description;
                    ad.userid = p.userid;
                    ad.file = p.file;
                    dbobj.SaveChanges();
                    return true;
                }

            }
            catch
            {
                return false;
            }
        }

        public bool deleteProduct(int id)
        {
            using (mydbEntities1 dbobj = new mydbEntities1())
            {
                // Find looks the ad up by primary key and gives null when it is absent, which
                // becomes false; errors from SaveChanges are not caught here.
                Ad p = dbobj.Ads.Find(id);
                if (p != null)
                {
                    dbobj.Ads.Remove(p);
                    dbobj.SaveChanges();
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
