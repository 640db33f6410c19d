// Stand-in for the Facebook SDK for Unity's FB class (the SDK cannot be had here): init succeeds at once, sign-in is local to this machine, Graph "/me" answers from the local user.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
    public static class FB
    {
        private static bool isInitialized;

        public static bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
        }

        public static bool IsLoggedIn
        {
            get
            {
                return AccessToken.CurrentAccessToken != null;
            }
        }

        /// <summary>
        /// Succeeds at once: IsInitialized is true before onInitComplete is called, inside this call.
        /// onHideUnity is never called, because the stand-in shows no Facebook UI over the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            isInitialized = true;
            Console.WriteLine("FB.Init");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Console.WriteLine("FB.ActivateApp");
        }

        /// <summary>
        /// Signs the local user in (no prompt) and calls back once, inside this call. The user id
        /// and its token are this machine's: the sync server knows the user by that token, so every
        /// sign-in (a fresh save folder or a new run included) is the same user to it.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken(LocalUser.Token, LocalUser.Id);
            Console.WriteLine("FB.LogInWithReadPermissions " + string.Join(",", permissions ?? new string[0]) + " -> user " + LocalUser.Id);
            if (callback != null)
            {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary["user_id"] = AccessToken.CurrentAccessToken.UserId;
                dictionary["access_token"] = AccessToken.CurrentAccessToken.TokenString;
                callback(new Result(dictionary));
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Console.WriteLine("FB.LogOut");
        }

        public static void LogAppEvent(string logEvent)
        {
            Console.WriteLine("FB.LogAppEvent " + logEvent);
        }

        /// <summary>
        /// Answers "/me" (with an optional "?fields=a,b") from the local user: "id" always, plus each
        /// asked field it knows ("name", "email"). Any other query, or no sign-in, answers a Graph-style
        /// "error" object. The callback is called once, inside this call.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            string path = query;
            string fields = null;
            int question = query.IndexOf('?');
            if (question >= 0)
            {
                path = query.Substring(0, question);
                foreach (string pair in query.Substring(question + 1).Split('&'))
                {
                    if (pair.StartsWith("fields=", StringComparison.Ordinal))
                    {
                        fields = Uri.UnescapeDataString(pair.Substring("fields=".Length));
                    }
                }
            }
            if (!IsLoggedIn)
            {
                dictionary["error"] = GraphError("An active access token must be used to query information about the current user.", 2500);
            }
            else if (path == "/me" || path == "me")
            {
                dictionary["id"] = LocalUser.Id;
                foreach (string field in (fields ?? "name").Split(','))
                {
                    if (field == "name")
                    {
                        dictionary["name"] = LocalUser.Name;
                    }
                    else if (field == "email")
                    {
                        dictionary["email"] = LocalUser.Email;
                    }
                }
            }
            else
            {
                dictionary["error"] = GraphError("Unsupported request: " + method + " " + query, 100);
            }
            Console.WriteLine("FB.API " + method + " " + query);
            if (callback != null)
            {
                callback(new Result(dictionary));
            }
        }

        private static Dictionary<string, object> GraphError(string message, int code)
        {
            Dictionary<string, object> error = new Dictionary<string, object>();
            error["message"] = message;
            error["type"] = "OAuthException";
            error["code"] = code;
            return error;
        }

        /// <summary>
        /// The one user this machine signs in as, the same on every run: a numeric id and a token
        /// derived from this machine's name and account, and the account's name.
        /// </summary>
        private static class LocalUser
        {
            private static readonly byte[] Hash = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
            public static readonly string Id = (100000000000000UL + BitConverter.ToUInt64(Hash, 0) % 900000000000000UL).ToString();
            public static readonly string Token = Convert.ToHexString(Hash).ToLowerInvariant();
            public static readonly string Name = Environment.UserName;
            public static readonly string Email = Environment.UserName + "@" + Environment.MachineName.ToLowerInvariant() + ".local";
        }

        private class Result : ILoginResult, IGraphResult
        {
            private readonly Dictionary<string, object> resultDictionary;
            private readonly string rawResult;

            public Result(Dictionary<string, object> aResultDictionary)
            {
                resultDictionary = aResultDictionary;
                rawResult = JsonSerializer.Serialize(aResultDictionary);
            }

            public string RawResult
            {
                get
                {
                    return rawResult;
                }
            }

            public IDictionary<string, object> ResultDictionary
            {
                get
                {
                    return resultDictionary;
                }
            }
        }
    }
}
