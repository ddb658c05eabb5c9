using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace LayoutTests
{
    /// <summary>
    /// A class that loads its own layout (Application.LoadComponent(this, …) or
    /// SearchWindow.LoadXaml(this, …)) needs a layout with its x:Class in the build: the markup
    /// compiler of src/TorrentRover.csproj writes a g.cs for each layout it compiles to BAML, in the
    /// layout's namespace and class.
    /// </summary>
    public class LoadedLayoutTests
    {
        [Fact]
        public void EveryClassThatLoadsItsLayoutHasOneInTheBuild()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "src", "TorrentRover.csproj")))
                dir = dir.Parent;
            Assert.True(dir != null, "src/TorrentRover.csproj not found above " + AppContext.BaseDirectory);
            string src = Path.Combine(dir.FullName, "src");
            string obj = Path.Combine(src, "obj");
            Assert.True(Directory.Exists(obj), "No src/obj: build src/TorrentRover.csproj first.");

            var compiled = Directory.GetFiles(obj, "*.g.cs", SearchOption.AllDirectories)
                .SelectMany(file => Classes(File.ReadAllText(file), @"\bpartial\s+class\s+(\w+)"))
                .ToHashSet();
            var loaders = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                .Where(file => !file.StartsWith(obj) && !file.StartsWith(Path.Combine(src, "bin")))
                .SelectMany(file => Classes(File.ReadAllText(file), @"\bclass\s+(\w+)", @"(LoadComponent|LoadXaml)\(this\s*,"))
                .Distinct().ToList();

            Assert.NotEmpty(loaders);
            Assert.Empty(loaders.Where(name => !compiled.Contains(name)));
        }

        /// <summary>
        /// Full names of the classes declared in the text; with a call pattern, only those whose
        /// declaration is the last one before a match of it.
        /// </summary>
        static string[] Classes(string text, string declaration, string call = null)
        {
            var declarations = Regex.Matches(text, declaration).Cast<Match>().ToList();
            var found = call == null ? declarations
                : Regex.Matches(text, call).Cast<Match>().Select(m => declarations.Last(d => d.Index < m.Index));
            return found.Select(d => Regex.Matches(text.Substring(0, d.Index), @"\bnamespace\s+([\w.]+)").Cast<Match>().Last().Groups[1].Value
                + "." + d.Groups[1].Value).ToArray();
        }
    }
}
