namespace TorrentRover.Services {
    using System.Text.RegularExpressions;

    public partial class Email2CompletedEventArgs {

        /// <summary>
        /// The XOR result picks the comparison: 83 tests the text against a regular expression
        /// pattern and 84 tests the two texts for inequality.
        /// </summary>
        internal static bool CompareText(string text, string other, int a, int b) {
            while (true) {
                switch (b ^ a) {
                    case 83:
                        return Regex.IsMatch(text, other);
                    case 84:
                        return text != other;
                }
            }
        }
    }
}
