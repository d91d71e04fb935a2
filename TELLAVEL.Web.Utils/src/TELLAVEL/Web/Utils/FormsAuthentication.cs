/*
 * Tracks who is signed in for the current request and loads a per-user object. SetAuthCookie and
 * SignOut store either the user name or false in the request's Items. That lets IsAuthenticated
 * and UserName reflect a sign-in or sign-out at once, before a cookie round trip; otherwise they
 * use the request's own identity. Authentication reads the configured authentication mode on each
 * call and uses the Forms tracking only in Forms mode. GetUser builds on those results and caches
 * the loaded user object in session.
 */
using System;
using System.Web;
using System.Web.Configuration;

namespace TELLAVEL.Web.Utils
{
 public class FormsAuthentication
 {
  private const string UserKey = "TELLAVEL.Web.Utils.FormsAuthentication.User";

  public static void SetAuthCookie(string userName, bool createPersistentCookie)
  {
   System.Web.Security.FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
   // The request's own identity comes from the cookie the browser sent, so recording the name here
   // lets the rest of this request see the new user.
   HttpContext.Current.Items[UserKey] = userName;
  }

  public static void SignOut()
  {
   System.Web.Security.FormsAuthentication.SignOut();
   // False marks a sign-out that overrides Request.IsAuthenticated, which stays true for the rest
   // of a request that arrived with a valid cookie.
   HttpContext.Current.Items[UserKey] = false;
  }

  public static bool IsAuthenticated
  {
   get
   {
    // The order matters: the sign-out marker wins, then a name from SetAuthCookie, and only then
    // the request's own state.
    if (object.Equals(HttpContext.Current.Items[UserKey], false))
     return false;
    if (HttpContext.Current.Items[UserKey] is string)
     return true;
    return ( HttpContext.Current.Request.IsAuthenticated );
   }
  }

  public static string UserName
  {
   get
   {
    if (object.Equals(HttpContext.Current.Items[UserKey], false))
     return null;
    if (HttpContext.Current.Items[UserKey] is string)
     return (string)HttpContext.Current.Items[UserKey];
    return HttpContext.Current.User.Identity.Name;
   }
  }
 }

 public static class Authentication
 {
  const string UserKey = "TELLAVEL.Web.Utils.Authentication.User";

  public static bool IsAuthenticated
  {
   get
   {
    AuthenticationSection s =
     ((AuthenticationSection)WebConfigurationManager.GetSection("system.web/authentication"));
    switch (s.Mode)
    {
     case AuthenticationMode.Forms:
      return FormsAuthentication.IsAuthenticated;
     default:
      return HttpContext.Current.Request.IsAuthenticated;
    }
   }
  }

  public static string UserName
  {
   get
   {
    AuthenticationSection s =
     ((AuthenticationSection)WebConfigurationManager.GetSection("system.web/authentication"));
    switch (s.Mode)
    {
     case AuthenticationMode.Forms:
      return FormsAuthentication.UserName;
     default:
      if (HttpContext.Current.Request.IsAuthenticated)
       return HttpContext.Current.User.Identity.Name;
      else return null;
    }
   }
  }

  public static T GetUser<T>(Func<string,T,bool> tester, Func<string,T> getter)
  {
   if (!Authentication.IsAuthenticated)
    return default(T);
   string userName = Authentication.UserName;
   // The cached object is reused only if it is a T and the tester accepts it for the current name.
   // For example, after a switch from user "a" to "b" the tester can reject the old object, and
   // the getter's result replaces it. A null cache entry fails the type test, so the getter runs
   // again.
   if (HttpContext.Current.Session[UserKey] is T)
   {
    T res=(T)HttpContext.Current.Session[UserKey];
    if (tester(userName, res))
     return res;
   }
   T user = getter(userName);
   HttpContext.Current.Session[UserKey] = user;
   return user;
  }

  public static void ResetUser()
  {
   // Clearing the entry makes the next GetUser call the getter.
   HttpContext.Current.Session[UserKey] = null;
  }

 }
}
