/*
 * Switches the application theme at run time by pointing one merged resource dictionary at a XAML
 * file under Themes, chosen by name.
 */
using System;
using System.Windows;

namespace KM_Calendario
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private ResourceDictionary themeDictionary;

        public void ChangeTheme(string newTheme)
        {
			// The dictionary is merged only once, so later calls replace the previous theme's
			// resources instead of stacking them.
			if (themeDictionary == null) {
                themeDictionary = new ResourceDictionary();
                App.Current.Resources.MergedDictionaries.Add(themeDictionary);
            }
            string uri = string.Format(@"pack://application:,,,/Themes/{0}.xaml", newTheme);
			themeDictionary.Source = new Uri(uri);
		}
    }
}
