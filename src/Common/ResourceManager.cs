using System.Globalization;

namespace FT.GenericBL
{
    public static class ResourceManager
    {
        private static readonly System.Resources.ResourceManager ErrorMessages =
            new System.Resources.ResourceManager("FT.GenericBL.ErrorMessages", typeof(ResourceManager).Assembly);

        /// <summary>The error message for a code, in the current UI culture.</summary>
        public static string GetErrorMessageInCulture(string sErrorCode)
        {
            return ErrorMessages.GetString(sErrorCode, CultureInfo.CurrentUICulture);
        }
    }
}
