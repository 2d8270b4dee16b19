/*
 * At application start-up, shows the chooser window, from which the user opens one of the two
 * editors.
 */
using System;
using System.Windows;

namespace ResponseConverter
{
    public partial class App : Application
    {
        string exePath = new Uri(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase)).LocalPath;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            DebitsEditor.SelectWindow m = new DebitsEditor.SelectWindow();
            m.Show();
        }
    }
}
