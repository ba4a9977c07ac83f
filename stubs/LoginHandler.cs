// Stand-in for the sign-in page (common/Login.aspx), mapped in web.config: not a real sign-in, no password.
// It shows Msg, takes the client's details in a plain form, keeps them in the session that BasePage reads
// and sends the browser to the funds page.
using System.Web;
using System.Web.SessionState;

namespace Stubs
{
    public class LoginHandler : IHttpHandler, IRequiresSessionState
    {
        private static readonly string[,] Fields =
        {
            { "ClientId", "Client ID" }, { "DealerCode", "Dealer Code" }, { "GrpCode", "Group Code" }, { "GrpId", "Group Id" }
        };

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.HttpMethod == "POST")
            {
                for (int i = 0; i < Fields.GetLength(0); i++)
                {
                    context.Session[Fields[i, 0]] = context.Request.Form[Fields[i, 0]];
                }
                context.Session["Periodicity"] = context.Request.Form["Periodicity"];
                context.Response.Redirect("~/FundsView.aspx");
                return;
            }

            context.Response.Write("<html><body><p>" + HttpUtility.HtmlEncode(context.Request.QueryString["Msg"]) + "</p><form method=\"post\">");
            for (int i = 0; i < Fields.GetLength(0); i++)
            {
                context.Response.Write("<p>" + Fields[i, 1] + " <input name=\"" + Fields[i, 0] + "\" /></p>");
            }
            context.Response.Write("<p>Periodicity <select name=\"Periodicity\"><option>d</option><option>m</option><option>q</option></select></p>");
            context.Response.Write("<input type=\"submit\" value=\"Sign in\" /></form></body></html>");
        }
    }
}
