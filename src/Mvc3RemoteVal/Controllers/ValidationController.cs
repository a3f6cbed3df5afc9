/*
 * Answers remote-validation requests for user names. It returns JSON true when the name is free;
 * otherwise it returns a message string, which the client-side validator shows as the error.
 * Caching is turned off, so every answer is checked again.
 */
using System.Web;
using System.Web.Mvc;
using EADWebProject.Models;


namespace Mvc3RemoteVal.Controllers
{
    [OutputCache(Location = System.Web.UI.OutputCacheLocation.None, NoStore = true)]
    public class ValidationController : Controller
    {
        IHome _repository;

        /// <summary>
        /// The parameterless constructor supplies a HomeRepositry; the other overload accepts any
        /// IHome.
        /// </summary>
        public ValidationController() : this(new HomeRepositry()) { }
        public ValidationController(IHome repository) {
             _repository = repository;
        }
        public JsonResult IsUID_Available(string Username)
        {
            if (!_repository.checkUserName(Username))
                return Json(true, JsonRequestBehavior.AllowGet);

            string suggestedUsername = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} is not available.", Username);

            // Tries suffixes 1 to 99, so if "sam" is taken and "sam1" is free the reply is "sam is
            // not available. Try sam1."; if all are taken there is no suggestion.
            for (int i = 1; i < 100; i++)
            {
                string tmpUsername = Username + i.ToString();
                if (!_repository.checkUserName(tmpUsername))
                {
                    suggestedUsername = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} is not available. Try {1}.", Username, tmpUsername);
                    break;
                }
            }

            return Json(suggestedUsername, JsonRequestBehavior.AllowGet);
        }
    }
}
