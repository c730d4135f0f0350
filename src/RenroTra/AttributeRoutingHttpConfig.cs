/*
 * Maps attribute-declared Web API routes into a route collection; Start applies this to the global
 * configuration's routes.
 */
using AttributeRouting.Web.Http.WebHost;
using System.Web.Http;

namespace RenroTra
{
    public static class AttributeRoutingHttpConfig
    {
        public static void RegisterRoutes(HttpRouteCollection routes)
        {
            routes.MapHttpAttributeRoutes();
        }

        public static void Start()
        {
            RegisterRoutes(GlobalConfiguration.Configuration.Routes);
        }
    }
}
