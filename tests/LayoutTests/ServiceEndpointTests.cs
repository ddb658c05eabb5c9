using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace LayoutTests
{
    /// <summary>
    /// Every call of the web service creates `new AuthenticateClient()`, which reads its endpoint
    /// for the contract's configuration name from the program's .config: the built config must
    /// hold one, over basicHttpBinding, on this machine.
    /// </summary>
    public class ServiceEndpointTests
    {
        [Fact]
        public void BuiltConfigHasEndpointForTheServiceContract()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "src", "TorrentRover.csproj")))
                dir = dir.Parent;
            Assert.True(dir != null, "src/TorrentRover.csproj not found above " + AppContext.BaseDirectory);
            string contract = Regex.Match(File.ReadAllText(Path.Combine(dir.FullName, "src", "TorrentRover", "Services", "IAuthenticate.cs")),
                @"ConfigurationName=""([^""]+)""").Groups[1].Value;
            string config = Directory.GetFiles(Path.Combine(dir.FullName, "src", "bin"), "TorrentRover.exe.config", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
            Assert.True(config != null, "No TorrentRover.exe.config under src/bin: build src/TorrentRover.csproj first.");

            XElement endpoint = XDocument.Load(config).Descendants("endpoint").Single(e => (string)e.Attribute("contract") == contract);

            Assert.Equal("basicHttpBinding", (string)endpoint.Attribute("binding"));
            Assert.True(new Uri((string)endpoint.Attribute("address")).IsLoopback);
        }
    }
}
