/*
 * Debug window that logs each tracing test payload. Every payload gets a header line with the
 * current time, and each '&' is moved onto a new line. For example, "a=1&b=2" shows as "a=1" and
 * "&b=2" on separate lines.
 */
using System;
using System.Windows;

namespace Project.Shell.View
{
    /// <summary>
    /// Interaction logic for GoogleTest.xaml
    /// </summary>
    public partial class GoogleTest : System.Windows.Window
    {
        public GoogleTest()
        {
            InitializeComponent();
            Core.Tracing.TracingUserAction.Instance.TestAction += (s) =>
            {
                // The tracing event may be raised off the UI thread, so the text box is only
                // updated through the window's dispatcher.
                this.Dispatcher.Invoke(() =>
                {
                    GoogleGA.Text += "==========="+DateTime.Now.ToString()+"===========\r\n";
                    GoogleGA.Text += s.Replace("&","\r\n&");
                    GoogleGA.ScrollToEnd();
                });
            };
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the text shown; the subscription keeps appending later payloads.
            GoogleGA.Text = "";
        }
    }
}
