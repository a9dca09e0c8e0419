/*
 * Collects ordered key-value pairs for a web request and renders them either as a query-style
 * string or a WWWForm, optionally as one encrypted JSON field named v. Both renderers log the
 * pairs through Debuger.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class URLRequestData
{
    private bool encrypt;
    /// <summary>
    /// A list rather than a dictionary keeps insertion order and allows repeated keys.
    /// </summary>
    private List<KeyValuePair<string, object>> data;

    public URLRequestData(bool encrypt = false)
    {
        this.encrypt = encrypt;
        data = new List<KeyValuePair<string, object>>();
    }

    public void Add(string key, object value)
    {
        data.Add(new KeyValuePair<string, object>(key, value));
    }

    public bool HasData()
    {
        return data.Count > 0;
    }

    public string GetDataString()
    {
        string str = string.Empty;
        string ret = string.Empty;
        // Encrypted mode stores every value as a string in one JSON object, so a repeated key
        // keeps its last value; the result is v= followed by the encrypted JSON.
        if (encrypt)
        {
            JsonData json = JsonMapper.ToObject("{}");
            for (int i = 0; i < data.Count; i++)
            {
                var kvp = data[i];
                str += "[" + kvp.Key + " : " + kvp.Value + "] ";
                json[kvp.Key] = kvp.Value.ToString();
            }
            ret = "v=" + DecryptionUtil.Encryption(json.ToJson());
        }
        else
        {
            string[] arr = new string[data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                var kvp = data[i];
                str += "[" + kvp.Key + " : " + kvp.Value + "] ";
                arr[i] = kvp.Key + "=" + kvp.Value;
            }
            // Plain mode joins key=value pairs with &, for example a=1 and b=2 give a=1&b=2; no
            // data gives an empty string.
            ret = string.Join("&", arr);
        }

        Debuger.Log("Url data : " + str);
        return ret;
    }

    public WWWForm GetDataForm()
    {
        string str = string.Empty;
        WWWForm form = new WWWForm();

        if (encrypt)
        {
            JsonData json = JsonMapper.ToObject("{}");
            for (int i = 0; i < data.Count; i++)
            {
                var kvp = data[i];
                str += "[" + kvp.Key + " : " + kvp.Value + "] ";
                json[kvp.Key] = kvp.Value.ToString();
            }
            // The form carries a single field v, matching the encrypted string format.
            form.AddField("v", DecryptionUtil.Encryption(json.ToJson()));
        }
        else
        {
            for (int i = 0; i < data.Count; i++)
            {
                var kvp = data[i];
                str += "[" + kvp.Key + " : " + kvp.Value + "] ";
                form.AddField(kvp.Key, kvp.Value.ToString());
            }
        }

        Debuger.Log("Url data : " + str);
        return form;
    }
}
