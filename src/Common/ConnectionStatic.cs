/*
 * Looks up the WalletConnection connection string in the application configuration whenever the
 * property is read.
 */
using System.Configuration;

namespace CommonModule.GenericBL
{
    public static class ConnectionStatic
    {
        public static string WalletConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["WalletConnection"].ConnectionString; }
        }
    }
}
