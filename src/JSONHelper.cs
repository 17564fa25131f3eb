/*
 * Stores objects as JSON text files under Resources. Save writes path plus .txt into
 * Application.dataPath/Resources after Format compacts the indented output, and ParseFrom loads
 * the same path without an extension.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;


public class JSONHelper<T>
{
    public T ParseFrom(string path)
    {
        TextAsset tf = (TextAsset)Resources.Load(path);
        string json = tf.text;
        return JsonConvert.DeserializeObject<T>(json);
    }

    public void Save(T obj, string path)
    {
        var fullPath = Application.dataPath + "/Resources/" + path + ".txt";
        var rawJson = JsonConvert.SerializeObject(obj, Formatting.Indented);
        rawJson = Format(rawJson);
        File.WriteAllText(fullPath, rawJson);
    }

    /// <summary>
    /// Pulls numeric array items onto one line and puts a space before single-digit items, so an
    /// indented array of 1 and 12 becomes [ 1,12]. The last pattern cuts everything from a Width
    /// property to the end and closes with a brace.
    /// </summary>
    private string Format(string formattedJsonString)
    {
        Regex regex = new Regex(@"(?<=\[)\s*(?=\d)");
        var str = regex.Replace(formattedJsonString, string.Empty);

        regex = new Regex(@"(?<=,)\s*(?=\d)");
        str = regex.Replace(str, string.Empty);

        regex = new Regex(@"(?<=\d)\s*(?=\])");
        str = regex.Replace(str, string.Empty);

        regex = new Regex(@"(?<=(\[|,))(?=\b\d\b)");
        str = regex.Replace(str, " ");

        regex = new Regex(@",\s*""Width(.*\s*)*");
        str = regex.Replace(str, "\n}");
        return str;
    }
}
