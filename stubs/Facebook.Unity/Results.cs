// Stand-in for the Facebook SDK for Unity's result interfaces, delegates and HttpMethod (the SDK cannot be had here): only the members the game reads.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
    }

    public interface IResult
    {
        /// <summary>
        /// The answer as JSON text.
        /// </summary>
        string RawResult { get; }

        /// <summary>
        /// The answer as a Dictionary&lt;string, object&gt; (the concrete type the game casts to).
        /// </summary>
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }
}
