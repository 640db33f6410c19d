/*
 * Splits the loaded text into lines and keys two maps on each line's first comma field; the second
 * map stores the second field parsed as an int. CheckWord tests a key.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class DictionarySettings : ELTxtConfig<DictionarySettings>
{
    public Dictionary<string, string> wordDictionary;
    public Dictionary<string, int> popularityDictionary;

    public override void LoadSettingsCompleted()
    {
        base.LoadSettingsCompleted();
        // ToDictionary throws on a repeated first field, and int.Parse throws when a line lacks a
        // numeric second field.
        wordDictionary = config.Split('\n').ToDictionary(x => x.Split(',')[0], x => x.Split(',')[0]);
        popularityDictionary = config.Split('\n').ToDictionary(x => x.Split(',')[0], y => int.Parse(y.Split(',')[1]));
    }

    public bool CheckWord(string word)
    {
        return wordDictionary.ContainsKey(word);
    }
}
