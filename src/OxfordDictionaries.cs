/*
 * Looks up an English word through a remote dictionary web API and shows the result as rich text
 * in the Text component on the same GameObject. GetWord stores a caller and a method name, shows a
 * placeholder, and starts the Request coroutine. Request sends the GET, writes either an error
 * message or the output of ParseData into the Text, then calls the stored method by name.
 * ParseData walks the parsed JSON from results down to senses and subsenses, keeping the first
 * definition and the first example of each. The word "opt" is answered from a fixed string in the
 * same format, with no request and no callback.
 */
using System.Collections;
using System.Collections.Generic;
using fastJSON;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class OxfordDictionaries : MonoBehaviour
{
    /// <summary>
    /// Target for all output, set in Awake. Every write first checks it through Unity's
    /// object-to-bool test, so a missing or destroyed component only skips display while Request
    /// still runs its callback.
    /// </summary>
    private Text text;

    /// <summary>
    /// Caller and method name from the most recent GetWord call. They are shared by all running
    /// Request coroutines, so each finished request invokes whatever was stored last.
    /// </summary>
    private MonoBehaviour callbackObject;
    private string callbackMetod;

    void Awake()
    {
        // Null when the GameObject has no Text component; lookups still run but nothing is
        // displayed.
        text = GetComponent<Text>();
    }

    public void GetWord(string word, MonoBehaviour callbackObject, string callbackMetod)
    {
        // Stored before the early return below, so even the "opt" path overwrites the callback
        // held for any request still in flight.
        this.callbackObject = callbackObject;
        this.callbackMetod = callbackMetod;

        // Exact, case-sensitive match, so "Opt" or " opt" take the network path. The fixed text
        // has the shape ParseData produces: a bold category header, then ": definition (e.g.
        // example)" and a blank line. No coroutine starts here, so the callback is not invoked for
        // this word.
        if (word.Equals("opt"))
        {
            if (text)
            {
                text.text = "<b><size=30>Verb</size></b>\n\n: make a choice from a range of possibilities (e.g. pupils opting to continue with physics)\n\n";
                // Forces the canvas to rebuild now, so the new text and its layout are current
                // before the method returns rather than at the end of the frame.
                Canvas.ForceUpdateCanvases();
            }
            return;
        }

        if (text)
        {
            text.text = "Loading...";
            Canvas.ForceUpdateCanvases();
        }

        // Returns at once; the result is written over later frames.
        StartCoroutine(Request(word));
    }

    IEnumerator Request(string word)
    {
        // EscapeDataString percent-encodes the word so it stays one path segment, e.g. "ice cream"
        // becomes "ice%20cream".
        UnityWebRequest www = UnityWebRequest.Get("https://od-api.oxforddictionaries.com:443/api/v1/entries/en/" + System.Uri.EscapeDataString(word));
        www.SetRequestHeader("Accept", "application/json");
        www.SetRequestHeader("app_id", "YOUR_APP_ID");
        www.SetRequestHeader("app_key", "YOUR_APP_KEY");
        www.chunkedTransfer = false; // Prevents adding chunked transfer encoding

        // Suspends the coroutine until the response or a failure arrives.
        yield return www.SendWebRequest();

        // A 404 means the service has no entry for the word; any other HTTP status or a network
        // failure is shown as a connection problem.
        if (www.isNetworkError || www.isHttpError)
        {
            if (text)
            {
                if (www.responseCode == 404)
                {
                    text.text = "No entry is found.";
                }
                else
                {
                    text.text = "Dictionary requires internet connection. Please connect to the internet and try again.";
                }
            }
        }
        else
        {
            if (text)
            {
                // ParseData runs only when text is present, so a missing component also skips
                // parsing.
                text.text = ParseData(www.downloadHandler.text);
            }
        }

        // Runs on both the success and the error path, calling the method by name through
        // MonoBehaviour.Invoke with zero delay; no result value is passed to it.
        callbackObject.Invoke(callbackMetod, 0f);
        www.Dispose();
    }

    /// <summary>
    /// Turns the response JSON into rich text by following results (language "en" only), then
    /// lexicalEntries, entries, senses and optional subsenses. Each lexical entry adds a bold
    /// size-30 header from its lexicalCategory. Each sense or subsense adds at most one definition
    /// and one example.
    /// </summary>
    public string ParseData(string json)
    {
        System.Object parsed = JSON.Parse(json);
        string definition = string.Empty;

        Dictionary<string, object> root = parsed as Dictionary<string, object>;
        // The casts assume the parser returns objects as Dictionary<string, object> and arrays as
        // List<object>. A results value of another type gives null, and the method returns an
        // empty string.
        List<object> results = root["results"] as List<object>;
        if (results != null)
        {
            foreach (System.Object result in results)
            {
                Dictionary<string, object> res_dicts = result as Dictionary<string, object>;
                // Results whose language value is not "en" are skipped entirely.
                if (res_dicts.ContainsKey("language") && res_dicts["language"].Equals("en"))
                {
                    List<object> lexicalEntries = res_dicts["lexicalEntries"] as List<object>;
                    if (lexicalEntries != null)
                    {
                        foreach (System.Object lexicalEntry in lexicalEntries)
                        {
                            Dictionary<string, object> lex_dicts = lexicalEntry as Dictionary<string, object>;
                            if (lex_dicts != null)
                            {
                                // Example: lexicalCategory "Verb" gives
                                // "<b><size=30>Verb</size></b>" followed by a blank line.
                                definition += "<b><size=30>" + lex_dicts["lexicalCategory"] + "</size></b>\n\n";
                            }

                            List<object> entries = lex_dicts["entries"] as List<object>;
                            if (entries != null)
                            {
                                foreach (System.Object entry in entries)
                                {
                                    Dictionary<string, object> entry_dicts = entry as Dictionary<string, object>;
                                    if (entry_dicts.ContainsKey("senses"))
                                    {
                                        List<object> senses = entry_dicts["senses"] as List<object>;
                                        if (senses != null)
                                        {
                                            foreach (System.Object sense in senses)
                                            {
                                                Dictionary<string, object> sense_dicts = sense as Dictionary<string, object>;
                                                // Definitions take precedence; crossReferenceMarkers
                                                // are read only when a sense has no definitions key.
                                                if (sense_dicts != null && sense_dicts.ContainsKey("definitions"))
                                                {
                                                    List<object> definitions = sense_dicts["definitions"] as List<object>;
                                                    // Only the first string element is used; the break
                                                    // stops at it.
                                                    foreach (System.Object definitionn in definitions)
                                                    {
                                                        string d = definitionn as string;
                                                        if (d != null)
                                                        {
                                                            definition += ": " + d;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else if (sense_dicts != null && sense_dicts.ContainsKey("crossReferenceMarkers"))
                                                {
                                                    List<object> markers = sense_dicts["crossReferenceMarkers"] as List<object>;
                                                    foreach (System.Object definitionn in markers)
                                                    {
                                                        string d = definitionn as string;
                                                        if (d != null)
                                                        {
                                                            definition += ": " + d;
                                                            break;
                                                        }
                                                    }
                                                }

                                                // This check is independent of the branch above, so
                                                // a sense may show an example with no definition
                                                // before it. Only the first example that has a text
                                                // field is written, closed by ")".
                                                if (sense_dicts != null && sense_dicts.ContainsKey("examples"))
                                                {
                                                    definition += " (e.g. ";
                                                    List<object> examples = sense_dicts["examples"] as List<object>;
                                                    foreach (System.Object examplee in examples)
                                                    {
                                                        Dictionary<string, object> example = examplee as Dictionary<string, object>;
                                                        if (example != null && example.ContainsKey("text"))
                                                        {
                                                            definition += example["text"] + ")";
                                                            break;
                                                        }
                                                    }
                                                }

                                                // Trace for a sense with one definition "make a
                                                // choice", one example "pupils opting" and no
                                                // subsenses: ": make a choice (e.g. pupils opting)"
                                                // is written, then the else branch adds a blank
                                                // line.
                                                if (sense_dicts != null && sense_dicts.ContainsKey("subsenses"))
                                                {
                                                    List<object> subsenses = sense_dicts["subsenses"] as List<object>;
                                                    if (subsenses != null)
                                                    {
                                                        // With subsenses, the blank line after the parent
                                                        // sense comes from here instead of from the else
                                                        // branch. Each subsense then ends with its own blank
                                                        // line.
                                                        definition += "\n\n";
                                                        foreach (System.Object subsensee in subsenses)
                                                        {
                                                            Dictionary<string, object> subsense = subsensee as Dictionary<string, object>;
                                                            // Same precedence and first-match rules as for the
                                                            // parent sense.
                                                            if (subsense != null && subsense.ContainsKey("definitions"))
                                                            {
                                                                List<object> definitions = subsense["definitions"] as List<object>;
                                                                foreach (System.Object definitionn in definitions)
                                                                {
                                                                    string d = definitionn as string;
                                                                    if (d != null)
                                                                    {
                                                                        definition += ": " + d;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            else if (subsense != null && subsense.ContainsKey("crossReferenceMarkers"))
                                                            {
                                                                List<object> markers = subsense["crossReferenceMarkers"] as List<object>;
                                                                foreach (System.Object definitionn in markers)
                                                                {
                                                                    string d = definitionn as string;
                                                                    if (d != null)
                                                                    {
                                                                        definition += ": " + d;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            if (subsense != null && subsense.ContainsKey("examples"))
                                                            {
                                                                definition += " (e.g. ";
                                                                List<object> examples = subsense["examples"] as List<object>;
                                                                foreach (System.Object examplee in examples)
                                                                {
                                                                    Dictionary<string, object> example = examplee as Dictionary<string, object>;
                                                                    if (example != null && example.ContainsKey("text"))
                                                                    {
                                                                        definition += example["text"] + ")";
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            // Added for every subsense, whether or not it
                                                            // supplied any text.
                                                            definition += "\n\n";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    definition += "\n\n";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Built by concatenation in traversal order; empty when no English result had usable
        // content.
        return definition;
    }
}
