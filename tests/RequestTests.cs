/*
 * Checks how requests are encoded. DecryptionUtil.Encryption must give upper-case hex that
 * decrypts back to the input. URLRequestData must give the same body from GetDataString and from
 * GetDataForm: ordered key=value pairs when plain, or one cipher after "v=" when encrypted.
 */
using System;
using System.Text;
using LitJson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RequestTests
{
    [Fact]
    public void EncryptionRoundTripsAndIsUpperHex()
    {
        // The value holds non-ASCII characters, so the round trip also covers multi-byte UTF-8
        // text.
        string cipher = DecryptionUtil.Encryption("{\"id\":\"花园\"}");

        Assert.Matches("^[0-9A-F]+$", cipher);
        Assert.Equal(0, cipher.Length % 16);
        Assert.Equal("{\"id\":\"花园\"}", DecryptionUtil.Decryption(cipher));
    }

    [Fact]
    public void PlainDataKeepsOrderAndRepeatedKeys()
    {
        var data = new URLRequestData();
        Assert.False(data.HasData());
        data.Add("a", 1);
        data.Add("b", "x");
        // Plain mode keeps a repeated key as a separate pair, in the order the pairs were added.
        data.Add("a", 2);

        Assert.Equal("a=1&b=x&a=2", data.GetDataString());
        Assert.Equal("a=1&b=x&a=2", Encoding.UTF8.GetString(data.GetDataForm().data));
    }

    [Fact]
    public void EncryptedDataIsOneJsonObjectInV()
    {
        var data = new URLRequestData(true);
        data.Add("a", 1);
        data.Add("b", "x");
        data.Add("a", 2);

        string str = data.GetDataString();
        Assert.StartsWith("v=", str);
        // Substring(2) drops the "v=" prefix so that only the hex cipher is decrypted.
        JsonData json = JsonMapper.ToObject(DecryptionUtil.Decryption(str.Substring(2)));
        // In encrypted mode the second "a" replaces the first, so the JSON holds two keys, and the
        // number comes back as the string "2".
        Assert.Equal("2", (string)json["a"]);
        Assert.Equal("x", (string)json["b"]);
        Assert.Equal(2, json.Count);
        string form = Encoding.UTF8.GetString(data.GetDataForm().data);
        Assert.Equal(str, form);
    }

    [Fact]
    public void NullValueThrowsExceptInPlainString()
    {
        var plain = new URLRequestData();
        plain.Add("a", null);
        // A null value is written as an empty value in the plain string, but building the form
        // throws.
        Assert.Equal("a=", plain.GetDataString());
        Assert.Throws<NullReferenceException>(() => plain.GetDataForm());
        var encrypted = new URLRequestData(true);
        encrypted.Add("a", null);
        Assert.Throws<NullReferenceException>(() => encrypted.GetDataString());
    }
}
