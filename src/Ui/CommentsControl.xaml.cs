/*
 * Builds the content of one comment card from the CommentData in its DataContext once the control
 * has loaded. The Loaded handler sets the avatar, colours score and reputation, collapses rows
 * that have no value, then shows the comment either as one text block or through RenderComment.
 * RenderComment works through the shared commentText field one URL-like match at a time, appending
 * plain text blocks and grey panels to CommentPanel in reading order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Text.RegularExpressions;
using TorrentRover;

namespace Ui
{
    /// <summary>
    /// Interaction logic for CommentsControl.xaml
    /// </summary>
    public partial class CommentControl : UserControl
    {
        /// <summary>
        /// Holds the comment text that has not been rendered yet. RenderComment rewrites it on each
        /// pass, so it must be set before RenderComment is called.
        /// </summary>
        private string commentText;

        private Regex linkParser = new Regex(
            @"\b(?:((?:https?|ftp):\/\/|mailto:)|www\.)[-a-z0-9+&@#/%?=~_|!:,.;]*[-a-z0-9+&@#/%=~_|]",
            RegexOptions.Multiline | RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);

        public CommentControl()
        {
            InitializeComponent();

            // DataContext is only read in the handler, so it has to be assigned by the time the
            // control raises Loaded.
            this.Loaded += new RoutedEventHandler(CommentsControl_Loaded);
        }

        void CommentsControl_Loaded(object sender, RoutedEventArgs e)
        {
            CommentData comment = this.DataContext as CommentData;

            if (!String.IsNullOrEmpty(comment.Avatar))
            {
                // UriKind.Absolute makes a relative avatar string throw rather than resolve.
                this.AvatarImage.Source = new BitmapImage(new Uri(comment.Avatar, UriKind.Absolute));
                // The size cap and vertical margin are applied only when an avatar is present, so
                // an empty avatar takes up no space.
                AvatarImage.MaxWidth = 100;
                AvatarImage.MaxHeight = 100;
                AvatarImage.Margin = new Thickness(0, 10, 0, 10);
            }

            // The brush on ScoreText colours the bound Score: red below zero, green above. A
            // null or zero score keeps the default foreground.
            if (comment.Score != null && comment.Score < 0)
            {
                ScoreText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ae2312"));
            }
            else if (comment.Score != null && comment.Score > 0)
            {
                ScoreText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#058723"));
            }

            // Reputation is a string, so only its leading integer decides the colour of ReputationText.
            // Empty, zero or non-numeric values leave the default brush.
            if (!String.IsNullOrEmpty(comment.Reputation) && TitleTextExtensions.ParseInt(comment.Reputation) < 0)
            {
                ReputationText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ae2312"));
            }
            else if (!String.IsNullOrEmpty(comment.Reputation) && TitleTextExtensions.ParseInt(comment.Reputation) > 0)
            {
                ReputationText.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#058723"));
            }

            // Rows whose value is empty are collapsed so they leave no blank gap in the card.
            if (String.IsNullOrEmpty((this.DataContext as CommentData).Location))
            {
                this.LocationGrid.Visibility = Visibility.Collapsed;
            }

            if (String.IsNullOrEmpty((this.DataContext as CommentData).Reputation)) 
            {
                this.ReputationGrid.Visibility = Visibility.Collapsed;
            }

            if (String.IsNullOrEmpty((this.DataContext as CommentData).Status))
            {
                this.StatusGrid.Visibility = Visibility.Collapsed;
            }

            commentText = (this.DataContext as CommentData).Comment;

            // Text without any match is shown as one normalized block. Otherwise RenderComment
            // splits it around each match.
            if (linkParser.IsMatch(commentText) == true)
            {
                RenderComment(this.CommentPanel);
            }
            else
            {
                CommentPanel.Children.Add(
                    new TextBlock()
                    {
                        Text = TitleTextExtensions.TrimText(TitleTextExtensions.NormalizeTitle(commentText)),
                        FontSize = 14,
                        TextWrapping = TextWrapping.Wrap
                    });
            }
        }

        public void RenderComment(StackPanel panel) 
        {
            string firstMatch = linkParser.Match(commentText).Value;

            // A match at the very start has no leading text, so no leading block is added.
            if (!commentText.StartsWith(firstMatch))
            {
                string leadingText = commentText.Substring(0, commentText.IndexOf(firstMatch));
                commentText = TitleTextExtensions.ReplaceText(commentText, leadingText, MainWindow4.LoadCachedString(881668461));

                panel.Children.Add(
                    new TextBlock()
                    {
                        Text = TitleTextExtensions.TrimText(TitleTextExtensions.NormalizeTitle(leadingText)),
                        FontSize = 14,
                        TextWrapping = TextWrapping.Wrap
                    });
            }

            StackPanel quotePanel = new StackPanel();
            quotePanel.Margin = new Thickness(10);
            // Left alignment lets the grey panel shrink to the width of its text instead of
            // stretching across the card.
            quotePanel.HorizontalAlignment = HorizontalAlignment.Left;

            SolidColorBrush background = new SolidColorBrush();
            background.Opacity = 0.5;
            background.Color = Colors.LightGray;
            quotePanel.Background = background;

            // The text is matched again because the leading text may just have been rewritten.
            string quote = linkParser.Match(commentText).Value;
            commentText = TitleTextExtensions.ReplaceText(commentText, quote, MainWindow4.DecodeString(1267225651));

            quotePanel.Children.Add(
                new TextBlock()
                {
                    Text = TitleTextExtensions.TrimText(TitleTextExtensions.RemoveBracketedText(
                        linkParser.Match(quote).Groups[linkParser.GroupNumberFromName(MainWindow4.LoadCachedString(881668449))].Value)),
                    Margin = new Thickness(10),
                    FontSize = 14,
                    TextWrapping = TextWrapping.Wrap
                });

            this.CommentPanel.Children.Add(quotePanel);

            if (linkParser.IsMatch(commentText) == true)
            {
                RenderComment(this.CommentPanel);
            }
            else
            {
                // When no match is left, whatever text remains goes into a final block with
                // bracketed text removed.
                CommentPanel.Children.Add(
                    new TextBlock()
                    {
                        Text = TitleTextExtensions.TrimText(TitleTextExtensions.RemoveBracketedText(commentText)),
                        FontSize = 14,
                        TextWrapping = TextWrapping.Wrap
                    });
            }
        }
    }
}
