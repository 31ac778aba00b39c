/*
 * MVC controller whose single Index action renders its default view without a model.
 */
using System;
using System.Web;
using System.Web.Mvc;
using BusinessOperation_ELROLIA.Repository;

namespace Services_ELROLIA.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
