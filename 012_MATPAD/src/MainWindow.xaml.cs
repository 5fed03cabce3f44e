/*
 * Main window that builds three sample isotropic-solid view models, exposes them as Materials, and
 * binds the window to itself by setting DataContext to this. When the tree selection changes, the
 * selected object goes through SelectedData into the property grid, which then shows that object's
 * properties. On load, the themes menu is filled from ThemeManager and one theme is applied.
 * Clicking a theme item applies the theme named by that item's header.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Physics.Materials;
using TALBERO.WPF.PropertyGrid;
using WPF.Themes;
using NRTE;

namespace MATPAD
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Last object reported by the selection event; SelectedData uses it to skip reassigning
        /// the grid when the same reference arrives again.
        /// </summary>
        protected object selectedData = null;

        /// <summary>
        /// Backing list for Materials; the constructor fills it through CreateTestMaterials, so it
        /// is non-null before DataContext is set.
        /// </summary>
        protected List<IsotropicSolidViewModel> materials = null;

        public MainWindow()
        {
            InitializeComponent();

            CreateTestMaterials();

            // Set after the list is filled: List<T> raises no change events and this window raises
            // no PropertyChanged, so bindings read Materials once and would miss items added
            // later.
            this.DataContext = this;
        }

        private void CreateTestMaterials()
        {
            // Each block below builds one IsotropicSolid, writes into the Value of its existing
            // scalar properties so each keeps the unit it already carries, wraps the material in a
            // view model and appends it; m and v are reused for all three.
            materials = new List<IsotropicSolidViewModel>();

            IsotropicSolid m;
            IsotropicSolidViewModel v;

            //steel //https://en.wikipedia.org/wiki/List_of_thermal_conductivities
            m = new IsotropicSolid();
            m.Name = "STEEL";
            m.Rho.Value = 7850; //https://en.wikipedia.org/wiki/Density
            m.C.Value = 460; //https://en.wikipedia.org/wiki/Heat_capacity
            m.K.Value = 46; //https://en.wikipedia.org/wiki/List_of_thermal_conductivities
            m.Alpha.Value = 1.273885E-05; //https://en.wikipedia.org/wiki/List_of_coefficients_of_thermal_expansion
            m.E.Value = 207e9; //https://en.wikipedia.org/wiki/Young%27s_modulus
            m.Nu.Value = 0.29; //https://en.wikipedia.org/wiki/Poisson%27s_ratio

            v = new IsotropicSolidViewModel(m);
            materials.Add(v);

            //aluminum //https://en.wikipedia.org/wiki/List_of_thermal_conductivities
            m = new IsotropicSolid();
            m.Name = "ALUMINUM";
            m.Rho.Value = 2700; //https://en.wikipedia.org/wiki/Density
            m.C.Value = 910; //https://en.wikipedia.org/wiki/Heat_capacity
            m.K.Value = 250; //https://en.wikipedia.org/wiki/List_of_thermal_conductivities
            m.Alpha.Value = 1.017501E-04; //https://en.wikipedia.org/wiki/List_of_coefficients_of_thermal_expansion
            m.E.Value = 68.9e9; //https://en.wikipedia.org/wiki/Young%27s_modulus
            m.Nu.Value = 0.34; //https://en.wikipedia.org/wiki/Poisson%27s_ratio

            v = new IsotropicSolidViewModel(m);
            materials.Add(v);

            //nylon
            m = new IsotropicSolid();
            m.Name = "NYLON";
            m.Rho.Value = 1160; //https://en.wikipedia.org/wiki/Density
            m.C.Value = 1500; //https://en.wikipedia.org/wiki/Heat_capacity
            m.K.Value = 0.25; //https://en.wikipedia.org/wiki/List_of_thermal_conductivities
            m.Alpha.Value = 1.436781E-07; //https://en.wikipedia.org/wiki/List_of_coefficients_of_thermal_expansion
            m.E.Value = 28.3e9; //https://en.wikipedia.org/wiki/Young%27s_modulus
            m.Nu.Value = 0.40; //https://en.wikipedia.org/wiki/Poisson%27s_ratio

            v = new IsotropicSolidViewModel(m);
            materials.Add(v);

        }

        public List<IsotropicSolidViewModel> Materials
        {
            get
            {
                // Lazy fallback so a binding never receives null, even if this getter runs before
                // the list is created.
                if (materials == null)
                {
                    materials = new List<IsotropicSolidViewModel>();
                }

                return materials;
            }
        }

        public object SelectedData
        {
            set
            {
                // This is a reference comparison on object: selecting the same instance again does
                // nothing, while any different instance, null included, is passed on to the grid.
                if (value != selectedData)
                {
                    selectedData = value;
                    // Hands the new object to the property grid; no PropertyChanged is raised for
                    // SelectedData itself.
                    propertyInformation.Instance = selectedData;
                }
            }
            get { return selectedData; }
        }

        private void menuTheme_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menuItemSender = sender as MenuItem;

            if (menuItemSender != null)
            {
                // The header holds the raw theme name set in LoadThemes; removing spaces turns a
                // header such as "Dark Blue" into "DarkBlue" before it is passed to ThemeManager.
                string o = menuItemSender.Header.ToString();

                string key = o.Replace(" ", "");

                ThemeManager.ApplyTheme(Application.Current, key);
            }
        }

        private void LoadThemes()
        {
            //http://www.wpftutorial.net/ApplyingStyles.html
            string[] themes = ThemeManager.GetThemes();

            // Clearing first means that running this method again rebuilds the menu instead of
            // appending duplicate items.
            themesMenu.Items.Clear();

            for (int i = 0; i < themes.Length; ++i)
            {
                string v = ClassUtilities.DividedByWords(themes[i]);

                MenuItem tsmi = new MenuItem();
                tsmi.Header = (themes[i]);
                // Every item shares this one handler, which reads the theme name from the clicked
                // item's header.
                tsmi.Click += new RoutedEventHandler(this.menuTheme_Click);

                themesMenu.Items.Add(tsmi);
            }

            // Applies the theme at position 3 of the ThemeManager.GetThemes() array, so that array
            // must hold at least four entries or the index throws.
            ApplyTheme(3);


        }

        private static void ApplyTheme(int index)
        {
            // Fetches the list again, so index refers to the same order GetThemes returned in
            // LoadThemes.
            string[] themes = ThemeManager.GetThemes();

            //Change the current color theme        
            ThemeManager.ApplyTheme(Application.Current, themes[index]);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Builds the theme menu and applies the initial theme each time the window raises
            // Loaded.
            LoadThemes();
        }

        private void data_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is the newly selected item, for example one of the IsotropicSolidViewModel
            // entries; setting SelectedData sends it to the property grid.
            object selectedItem = e.NewValue;

            this.SelectedData = selectedItem;

        }

        private void Element_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
