/*
 * Enables attribute routes and registers the Filters.BasicAuth filter globally, so it applies to
 * every action.
 */
using System.Web.Http;

namespace RenroTra
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.Filters.Add(new Filters.BasicAuth());
        }
    }
    
}
