/*
 * Renders an image wrapped in a link, as an HtmlHelper extension. The image path goes through
 * UrlHelper.Content and the link target is built from the route tables by UrlHelper.Action. The
 * finished anchor is returned as an MvcHtmlString, so Razor writes it out without encoding it a
 * second time.
 */
using System;
using System.Web.Mvc;
namespace EADWebProject.Helpers
{
    public static class MyHelper
    {
        public static MvcHtmlString ActionImage(this HtmlHelper html, string imagePath, string alt, string cssClass, string action, string controllerName, object routeValues)
        {
            var url = new UrlHelper(html.ViewContext.RequestContext);

            // build the <img> tag
            var imgBuilder = new TagBuilder("img");
            // Content turns an app-relative path such as "~/images/a.png" into a path under the
            // application root.
            imgBuilder.MergeAttribute("src", url.Content(imagePath));
            imgBuilder.MergeAttribute("alt", alt);
            imgBuilder.MergeAttribute("class", cssClass);
            // Self-closing mode writes a lone tag ending in " />", which becomes the body of the
            // anchor below.
            string imgHtml = imgBuilder.ToString(TagRenderMode.SelfClosing);

            // build the <a> tag
            var anchorBuilder = new TagBuilder("a");
            anchorBuilder.MergeAttribute("href", url.Action(action, controllerName, routeValues));
            anchorBuilder.InnerHtml = imgHtml; // include the <img> tag inside
            string anchorHtml = anchorBuilder.ToString(TagRenderMode.Normal);

            return MvcHtmlString.Create(anchorHtml);
        }
    }
}
