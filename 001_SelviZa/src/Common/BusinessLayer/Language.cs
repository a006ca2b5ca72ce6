/*
 * Language.Get ignores the resource id it receives and always returns an empty string.
 */
using static SelviZa.Common.DataLayer.Utility.DataAccess;

namespace SelviZa.Common.BusinessLayer
{
   public static class Language
	{
       public static string Get (object languageResourceId)
       {
           string result = "";
           return result;
       }
    }
}
