using System.Configuration;
using System.Web.UI;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace FT.BFSecurity
{
    /// <summary>
    /// Base of the signed-in pages: the client that the sign-in put in the session, and the client database.
    /// </summary>
    public class BasePage : Page
    {
        public bool IsInValidSession { get; set; }

        public bool IsSessionValid
        {
            get { return !string.IsNullOrEmpty(ClientId); }
        }

        public string ClientId
        {
            get { return Session["ClientId"] as string; }
        }

        public string DealerCode
        {
            get { return Session["DealerCode"] as string; }
        }

        public string GrpCode
        {
            get { return Session["GrpCode"] as string; }
        }

        public string GrpId
        {
            get { return Session["GrpId"] as string; }
        }

        /// <summary>Computation period: d, m or q.</summary>
        public string Periodicity
        {
            get { return Session["Periodicity"] as string; }
        }

        public string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["ClientConnection"].ConnectionString; }
        }

        public Database Database
        {
            get { return new SqlDatabase(ConnectionString); }
        }
    }
}
