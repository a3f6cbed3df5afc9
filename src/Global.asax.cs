/*
 * Sets up routing and dependency injection at start-up: paths map to {controller}/{action}/{id}
 * with Admin/Index as the default, and MVC builds controllers through a Ninject kernel binding
 * IAdmin and ICart.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EADWebProject.Models;
using Ninject;

namespace EADWebProject
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Admin", action = "Index", id = UrlParameter.Optional });

            IKernel kernel = new StandardKernel();
            kernel.Bind<IAdmin>().To<AdminRepositry>();
            kernel.Bind<ICart>().To<CartRepositry>();
            // TryGet gives null for a type the kernel cannot resolve, which lets MVC fall back to
            // its own default for that type.
            DependencyResolver.SetResolver(t => kernel.TryGet(t), t => kernel.GetAll(t));
        }
    }
}
