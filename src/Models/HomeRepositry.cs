/*
 * Data access behind IHome for the public side: user login and sign-up, email lookup, ad listing
 * and lookup by title, saving single ads or batches, and saving contact queries. Each method opens
 * and disposes its own mydbEntities1 context, so nothing is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ninject;

namespace EADWebProject.Models
{

    public class HomeRepositry : IHome
    {
        public bool checkLogin(string name,string password)
        {
            mydbEntities1 db = new mydbEntities1();
            try
            {
                var user = db.users.FirstOrDefault(x => x.email.Equals(name));
                // This comparison runs in memory after the row is loaded, so it is exact and
                // case-sensitive: "Secret" does not match "secret".
                if (user != null && user.password.Equals(password))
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

        public bool saveItem(Ad p)
        {
            using (mydbEntities1 dbobj = new mydbEntities1())
            {
                    // With no try/catch, a failed save throws rather than returning false, so true
                    // is the only value ever returned.
                    dbobj.Ads.Add(p);
                    dbobj.SaveChanges();
                    return true;
            }
        }

        public bool saveQuery(Contact con,string uid)
        {
            mydbEntities1 db = new mydbEntities1();
            try
            {
                // uid is matched as an email; SingleOrDefault throws if two users share it, and
                // that exception is not caught here.
                var user = db.users.Where(x => x.email.Equals(uid)).SingleOrDefault();
                if (user != null)
                {
                    // Any userid already set on con is overwritten with this user's Id.
                    con.userid = user.Id;
                }
                else
                {
                    return false;
                }
                db.Contacts.Add(con);
                db.SaveChanges();
                return true;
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

        public bool saveUser(user cus)
        {
            using (mydbEntities1 dbobj = new mydbEntities1())
            {
                try
                {
                    dbobj.users.Add(cus);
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
                // First throws when no user has this email and the catch turns that into false, so
                // true means the email is already registered.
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

        public Ad getDetails(string title)
        {
            mydbEntities1 db = new mydbEntities1();
            try
            {
                // FirstOrDefault returns null when no ad has this title, and only the first match
                // when titles repeat.
                return db.Ads.FirstOrDefault(x => x.title.Equals(title));
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }

        public void saveData(List<Ad> list)
        {
            using (mydbEntities1 dbobj = new mydbEntities1())
            {

                foreach (Ad p in list)
                {
                    // Each ad is copied into a new Ad so that only the listed fields are added;
                    // its Id and user reference are not carried over.
                    var obj = new Ad();
                    obj.title = p.title;
                    obj.category = p.category;
                    obj.subtype = p.subtype;
                    obj.price_ = p.price_;
                    obj.description = p.description;
                    obj.file = p.file;
                    obj.userid = p.userid;
                    dbobj.Ads.Add(obj);
                }
                // One SaveChanges call saves the whole list, so a failure saves none of it; an
                // empty list writes nothing.
                dbobj.SaveChanges();
            }
        }
    }
}
