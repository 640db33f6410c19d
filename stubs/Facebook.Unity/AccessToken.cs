// Stand-in for the Facebook SDK for Unity's AccessToken (the SDK cannot be had here): the token of the local sign-in made by FB.LogInWithReadPermissions.
namespace Facebook.Unity
{
    public class AccessToken
    {
        /// <summary>
        /// Set by FB.LogInWithReadPermissions, null after FB.LogOut (and before any sign-in).
        /// </summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        internal AccessToken(string aTokenString, string aUserId)
        {
            TokenString = aTokenString;
            UserId = aUserId;
        }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }
    }
}
