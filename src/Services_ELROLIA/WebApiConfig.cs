/*
 * Registers Web API routes in order, and a request takes the first template it matches. Separate
 * api routes cover action plus id, id plus projectno and typecode, and id plus three dosing
 * segments. Next comes a bare controller/action form without the api prefix, and last
 * api/{controller}/{id}, where the HTTP verb picks the action.
 */
using System.Net.Http.Formatting;
using System.Web.Http;
using BusinessDTO_ELROLIA;

namespace Services_ELROLIA
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web API routes
            config.Routes.MapHttpRoute(
                name: "ActionApi",
                routeTemplate: "api/{controller}/{action}/{id}",
                defaults: new { action = RouteParameter.Optional }
                );

            config.Routes.MapHttpRoute(
             name: "GetProject",
             routeTemplate: "api/{controller}/{action}/{id}/{projectno}/{typecode}",
             defaults: new { action = RouteParameter.Optional }
             );

            config.Routes.MapHttpRoute(
                name: "GetDispenseDetailData",
                routeTemplate: "api/{controller}/{action}/{id}/{iPeriod}/{iDayNo}/{iDoseNo}",
                defaults: new { action = RouteParameter.Optional }
                );

            config.Routes.MapHttpRoute(
               name: "DefaultApiWithAction",
               routeTemplate: "{controller}/{action}"
               );

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
                );
        }
    }
}
