/*
 * Web API authorization filter that decodes the Authorization header parameter from Base64 UTF-8
 * as "username:password" and checks the pair with UserSecurity.Login. On success it sets the
 * thread's principal to that username. A missing header, a value without a colon or a failed login
 * each set a 401 response on the action context, which stops the action from running.
 */
using RenroTra.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace RenroTra.Filters
{
    public class BasicAuth : AuthorizationFilterAttribute
    {
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            if (actionContext.Request.Headers.Authorization == null)
            {
                actionContext
                .Response = actionContext.Request
               .CreateResponse(HttpStatusCode.Unauthorized);
            }
            else
            {
                string authToken = actionContext.Request.Headers.Authorization.Parameter;
                string decoded = Encoding.UTF8.GetString(Convert.FromBase64String(authToken));
                // Splitting into at most two parts keeps any further colons in the password:
                // "ann:a:b" gives user "ann" and password "a:b".
                string[] decodedArray = decoded.Split(new[] { ':' }, 2);
                if (decodedArray.Length < 2)
                {
                    actionContext.Response = actionContext.Request
                   .CreateResponse(HttpStatusCode.Unauthorized);
                    return;
                }
                string username = decodedArray[0];
                string password = decodedArray[1];

                if (UserSecurity.Login(username, password))
                {
                    // No roles are passed, so role checks against this principal find none.
                    Thread.CurrentPrincipal = new GenericPrincipal(
                    new GenericIdentity(username), null);

                }
                else
                {
                    actionContext.Response = actionContext.Request
                   .CreateResponse(HttpStatusCode.Unauthorized);
                }
            }
        }
    }
}
