using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace LayoutTests
{
    /// <summary>
    /// Application.ProductName and ProductVersion are read from the built program's product name
    /// and informational version: the title, tray tooltip, version window and update check use
    /// them, and the update check compares the version section by section as whole numbers.
    /// </summary>
    public class ProductInfoTests
    {
        [Fact]
        public void BuiltProgramStatesProductNameAndNumericVersion()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "src", "TorrentRover.csproj")))
                dir = dir.Parent;
            Assert.True(dir != null, "src/TorrentRover.csproj not found above " + AppContext.BaseDirectory);
            string exe = Directory.GetFiles(Path.Combine(dir.FullName, "src", "bin"), "TorrentRover.exe", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
            Assert.True(exe != null, "No TorrentRover.exe under src/bin: build src/TorrentRover.csproj first.");

            FileVersionInfo info = FileVersionInfo.GetVersionInfo(exe);

            Assert.Equal("TorrentRover", info.ProductName);
            Assert.All(info.ProductVersion.Split('.'), part => Assert.True(int.TryParse(part, out _), info.ProductVersion));
            Assert.NotEqual("0.0.0.0", info.ProductVersion);
        }
    }
}
