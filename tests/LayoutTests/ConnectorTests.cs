using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace LayoutTests
{
    /// <summary>
    /// For each layout whose connector is tracked, the connections the XAML compiler derives from
    /// the layout (the g.cs it writes into src/obj during the build of src/TorrentRover.csproj)
    /// must be the ones the tracked Connect code wires, id for id: element type, field name, event
    /// and handler, in the same order.
    /// </summary>
    public class ConnectorTests
    {
        [Theory]
        [InlineData("MainWindow5", "src/Ui/MainWindow5.g.cs|src/Ui/MainWindow5.WindowCommandsAndStyleConnector.cs")]
        [InlineData("CommentsWindow", "src/Ui/CommentsWindow.g.cs")]
        [InlineData("MainWindow2", "src/Ui/MainWindow2.xaml.cs")]
        public void LayoutMatchesTrackedConnector(string layout, string trackedFiles)
        {
            string root = FindRoot();
            // Several builds may each leave a g.cs for the layout; only those in a Ui folder
            // count, and the newest by write time wins.
            string generated = Directory.GetFiles(Path.Combine(root, "src", "obj"), layout + ".g.cs", SearchOption.AllDirectories)
                .Where(path => Path.GetFileName(Path.GetDirectoryName(path)) == "Ui")
                .OrderByDescending(File.GetLastWriteTimeUtc)
                .FirstOrDefault();
            Assert.True(generated != null, "No generated " + layout + ".g.cs under src/obj: build src/TorrentRover.csproj first.");

            // A tracked connector may span several files, split on '|'; their connections merge
            // into one list.
            List<string> expected = Connections(trackedFiles.Split('|').Select(file => File.ReadAllText(Path.Combine(root, file))), layout);
            List<string> actual = Connections(new[] { File.ReadAllText(generated) }, layout);

            Assert.Equal(expected, actual);
        }

        static string FindRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            // Walks up from the test binaries until a folder holds src/TorrentRover.csproj;
            // passing the root leaves null.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "src", "TorrentRover.csproj")))
                dir = dir.Parent;
            Assert.True(dir != null, "src/TorrentRover.csproj not found above " + AppContext.BaseDirectory);
            return dir.FullName;
        }

        /// <summary>
        /// Matches both "case 151:" and "connectionId == 151"; the first group is set for the
        /// switch form, the second for the if form.
        /// </summary>
        static readonly Regex CaseLabel = new Regex(@"case\s+(\d+)\s*:|connectionId\s*==\s*(\d+)");
        /// <summary>
        /// The target may be wrapped in parentheses or not, e.g. ((DataGrid)(target)) or
        /// ((DataGrid)target).
        /// </summary>
        static readonly Regex Cast = new Regex(@"\(\(([\w.]+)\)\(?target\)?\)");
        static readonly Regex Field = new Regex(@"this\.(\w+)\s*=\s*\(\(([\w.]+)\)\(?target\)?\)");
        static readonly Regex CastEvent = new Regex(@"\(\(([\w.]+)\)\(?target\)?\)\.(\w+)\s*\+=\s*new\s+[\w.]+\(this\.(\w+)\)");
        static readonly Regex FieldEvent = new Regex(@"this\.(\w+)\.(\w+)\s*\+=\s*new\s+[\w.]+\(this\.(\w+)\)");
        /// <summary>
        /// Style connectors add handlers through setters; this takes the event name before "Event"
        /// and the handler.
        /// </summary>
        static readonly Regex Setter = new Regex(@"(\w+)Event\s*[,;]\s*(?:\w+\.Handler\s*=\s*)?new\s+[\w.]+\(this\.(\w+)\)");

        /// <summary>
        /// One line per connection id, e.g. "151: roversGrid : DataGrid; DataGrid.MouseRightButtonUp += SelectRoverRow",
        /// read from the Connect methods (IComponentConnector and IStyleConnector) of the layout's class.
        /// </summary>
        static List<string> Connections(IEnumerable<string> sources, string layout)
        {
            var lines = new List<string>();
            foreach (string source in sources)
            {
                // #line directives and global:: prefixes are dropped so both sides compare by the
                // same text.
                string text = Regex.Replace(source, @"^\s*#line.*$", "", RegexOptions.Multiline).Replace("global::", "");
                foreach (string classBody in Blocks(text, @"\bclass\s+" + layout + @"\b"))
                    foreach (string body in Blocks(classBody, @"(IComponentConnector|IStyleConnector)\.Connect\s*\("))
                    {
                        MatchCollection labels = CaseLabel.Matches(body);
                        for (int i = 0; i < labels.Count; i++)
                        {
                            // Each id's segment runs to the next label, or to the end of the
                            // Connect body for the last one.
                            int end = i + 1 < labels.Count ? labels[i + 1].Index : body.Length;
                            string id = labels[i].Groups[1].Success ? labels[i].Groups[1].Value : labels[i].Groups[2].Value;
                            lines.Add(id + ": " + string.Join("; ", Facts(body.Substring(labels[i].Index, end - labels[i].Index))));
                        }
                    }
            }
            // Sorting by numeric id makes the order of files and Connect methods irrelevant; 9
            // comes before 10.
            return lines.OrderBy(line => int.Parse(line.Substring(0, line.IndexOf(':')))).ToList();
        }

        static IEnumerable<string> Facts(string segment)
        {
            var facts = new List<KeyValuePair<int, string>>();
            var fieldTypes = new Dictionary<string, string>();
            foreach (Match m in Field.Matches(segment))
            {
                // Fields are recorded first so a later "this.field.Event +=" can name the field's
                // type; a field not assigned in the segment throws KeyNotFoundException.
                fieldTypes[m.Groups[1].Value] = Short(m.Groups[2].Value);
                facts.Add(new KeyValuePair<int, string>(m.Index, m.Groups[1].Value + " : " + Short(m.Groups[2].Value)));
            }
            foreach (Match m in CastEvent.Matches(segment))
                facts.Add(new KeyValuePair<int, string>(m.Index, Short(m.Groups[1].Value) + "." + m.Groups[2].Value + " += " + m.Groups[3].Value));
            foreach (Match m in FieldEvent.Matches(segment))
                facts.Add(new KeyValuePair<int, string>(m.Index, fieldTypes[m.Groups[1].Value] + "." + m.Groups[2].Value + " += " + m.Groups[3].Value));
            // Setters carry no cast of their own, so they borrow the segment's first cast; with
            // none, the type is empty.
            Match cast = Cast.Match(segment);
            foreach (Match m in Setter.Matches(segment))
                facts.Add(new KeyValuePair<int, string>(m.Index, Short(cast.Groups[1].Value) + " setter " + m.Groups[1].Value + " += " + m.Groups[2].Value));
            // Ordered by position in the segment, so facts keep the order in which the code wires
            // them.
            return facts.OrderBy(f => f.Key).Select(f => f.Value);
        }

        static string Short(string typeName)
        {
            // A name with no dot gives -1 + 1 = 0, so the whole name is kept.
            return typeName.Substring(typeName.LastIndexOf('.') + 1);
        }

        /// <summary>The brace-delimited blocks that follow each match of the pattern.</summary>
        static IEnumerable<string> Blocks(string text, string pattern)
        {
            foreach (Match m in Regex.Matches(text, pattern))
            {
                // The block starts at the first '{' after the match; nested braces are counted so
                // it ends at its own closing brace.
                int start = text.IndexOf('{', m.Index);
                int depth = 0;
                for (int i = start; i < text.Length; i++)
                {
                    if (text[i] == '{') depth++;
                    else if (text[i] == '}' && --depth == 0)
                    {
                        yield return text.Substring(start, i - start + 1);
                        break;
                    }
                }
            }
        }
    }
}
