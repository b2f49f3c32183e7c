using System;
using System.Reflection;
using System.Windows;

namespace VersionInfoApp
{
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();

            // アセンブリ情報を取得
            var assembly = Assembly.GetExecutingAssembly();
            var version = assembly.GetName().Version;
            var titleAttr = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            Console.WriteLine("アセンブリ名: " + titleAttr?.ToString());
            Console.WriteLine("バージョン: " + version);

            // XAML にセット
            textVersion.Text = version.ToString();
            // Each attribute kind fills its own element. An element whose attribute is absent
            // keeps whatever the XAML gave it.
            foreach (var attr in assembly.GetCustomAttributes(false))
            {
                if (attr is AssemblyTitleAttribute t)
                {
                    Console.WriteLine("タイトル: " + t.Title);
                    // This line runs only when a title attribute exists, so the name comes from
                    // the attribute read at the top.
                    string appName = titleAttr != null ? titleAttr.Title : assembly.GetName().Name;
                    textAppName.Text = appName;
                }
                if (attr is AssemblyDescriptionAttribute d)
                {
                    textDescription.Text = d.Description;
                }
                if (attr is AssemblyCompanyAttribute c)
                {
                    textCompanyName.Text = c.Company;
                }
                if (attr is AssemblyProductAttribute p)
                {
                    // Product is only logged; no element shows it.
                    Console.WriteLine("製品: " + p.Product);
                }
                if (attr is AssemblyCopyrightAttribute cr)
                {
                    textAuthor.Text = cr.Copyright;
                }
            }
          }

        /// <summary>
        /// Closes the window without setting a dialog result.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
