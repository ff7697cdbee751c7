// Tests of the server stand-ins in stubs/Servers (game web server and resource-update server).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Xml;
using StandIn.Servers;
using Xunit;

public class ServersTests : IDisposable
{
    private readonly string data = Path.Combine(Path.GetTempPath(), "servers-test-" + Guid.NewGuid().ToString("N"));
    private readonly ServerHost host = new ServerHost();
    private readonly HttpClient http = new HttpClient();

    public ServersTests()
    {
        string source = Path.Combine(AppContext.BaseDirectory, "data");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(data, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        host.Start(0, data);
    }

    public void Dispose()
    {
        host.Stop();
        http.Dispose();
        Directory.Delete(data, true);
    }

    private async Task<string> Post(string call, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
        var reply = await http.PostAsync(host.BaseUrl + call + ".php", new FormUrlEncodedContent(form));
        return await reply.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task CheckCodeGrantsOnceAndGivesReasons()
    {
        Assert.Equal("SUCCESS;Gold:100", await Post("/logic/checkCode", "Uid", "a", "Code", "WELCOME100"));
        Assert.Equal("FAIL;exchanged", await Post("/logic/checkCode", "Uid", "a", "Code", "WELCOME100"));
        Assert.Equal("FAIL;used", await Post("/logic/checkCode", "Uid", "b", "Code", "WELCOME100"));
        Assert.Equal("FAIL;exchanged", await Post("/logic/checkCode", "Uid", "a", "Code", "WELCOME200"));
        Assert.Equal("FAIL;error", await Post("/logic/checkCode", "Uid", "a", "Code", "NOSUCHCODE"));
        Assert.Equal("FAIL;error", await Post("/logic/checkCode", "Uid", "a", "Code", ""));
        Assert.Contains("WELCOME100 a", File.ReadAllText(Path.Combine(data, "game", "usedCodes.txt")));
    }

    [Fact]
    public async Task ConfigCallsAnswerFromDataFiles()
    {
        File.WriteAllText(Path.Combine(data, "game", "advertiseConfig.txt"), "# test\nfalse,7,http://app.example/x.apk,Gold:3\n");
        Assert.Equal("SUCCESS;false,7,http://app.example/x.apk,Gold:3", await Post("/logic/getAdvertiseConfig", "Uid", "a"));
        Assert.StartsWith("SUCCESS;", await Post("/logic/getGameConfig", "Uid", "a", "VersionCode", "1"));
    }

    [Fact]
    public async Task AssetsListCarriesTheMd5OfEachServedFile()
    {
        string baseUrl = host.BaseUrl + "/SXParkour/Assetbundles/Editor/";
        var doc = new XmlDocument();
        doc.LoadXml(await http.GetStringAsync(baseUrl + "AssetsList.xml"));
        Assert.Equal("1", doc.DocumentElement.GetAttribute("Version"));
        Assert.NotEmpty(doc.SelectSingleNode("Data").ChildNodes);
        foreach (XmlElement entry in doc.SelectSingleNode("Data").ChildNodes)
        {
            byte[] served = await http.GetByteArrayAsync(baseUrl + entry.GetAttribute("Path"));
            Assert.Equal(BitConverter.ToString(MD5.HashData(served)).Replace("-", string.Empty), entry.GetAttribute("MD5"));
        }
    }
}
