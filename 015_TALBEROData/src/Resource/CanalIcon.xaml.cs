using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace TALBERO.Data.Resource
{
    /// <summary>
    /// Создание кастомной иконки для разных каналов
    /// </summary>
    public partial class CanalIcon : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TALBERO.Data.Resource.CanalIcon"/> class.
        /// </summary>
        public CanalIcon()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Designates the property DependencyPropertyKind for the class 
        /// CanalIcon as a dependency property of Kind.
        /// </summary>
        public static DependencyProperty DependencyPropertyKind = DependencyProperty.Register("Kind", typeof(int), typeof(CanalIcon), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPropertyKindChanging)));

        /// <summary>
        /// Method called when the Kind property is changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnPropertyKindChanging(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Kind is registered as int, so the value is cast to Iconkind here; any number outside
            // the five handled kinds clears the image.
            Iconkind kind = (Iconkind)e.NewValue;

            // Each kind maps to a relative image path; the URI resolves against the application,
            // so the bitmap must be present under Images.
            if(kind == Iconkind.Canal2D)
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/Canal2DIconImage.bmp", UriKind.Relative));
            }
            else if (kind == Iconkind.Canal1D)
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/CanalItem.bmp", UriKind.Relative));
            }
            else if (kind == Iconkind.Defectogram)
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/DefectogramIconImage.bmp", UriKind.Relative));
            }
            else if (kind == Iconkind.WaveSignal)
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/WaveSignalIconImage.bmp", UriKind.Relative));
            }
            else if (kind == Iconkind.Evolvent)
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/EvolventIconImage.bmp", UriKind.Relative));
            }
            else
                (d as CanalIcon).img.Source = null;
        }

        /// <summary>
        /// Gets or sets the icon kind.
        /// </summary>
        public int Kind
        {
            get { return (int)GetValue(DependencyPropertyKind); }
            set { SetValue(DependencyPropertyKind, value); }
        }

        /// <summary>
        /// Designates the property DependencyPropertySize for the class 
        /// CanalIcon as a dependency property of OnlyWaveSize.
        /// </summary>
        public static DependencyProperty DependencyPropertySize = DependencyProperty.Register("OnlyWaveSize", typeof(int), typeof(CanalIcon), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPropertySizeChanging)));

        /// <summary>
        /// Method called when the OnlyWaveSize property is changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnPropertySizeChanging(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // OnlyWaveSize only chooses between two images: above 1 shows the wave signal icon,
            // while 1, 0 or a negative value shows the plain channel icon.
            int Size = (int)e.NewValue;

            // Kind, OnlyWaveSize, Canal2DKind and IconSource all write the same img.Source, so
            // whichever property changed last decides the icon.
            if (Size > 1)
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/WaveSignalIconImage.bmp", UriKind.Relative));               
            }
            else
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/CanalItem.bmp", UriKind.Relative));
            }
        }

        /// <summary>
        /// Gets or sets the wave size.
        /// </summary>
        public int OnlyWaveSize
        {
            get { return (int)GetValue(DependencyPropertySize); }
            set { SetValue(DependencyPropertySize, value); }
        }

        /// <summary>
        /// Designates the property DependencyPropertyCanal2DKind for the class 
        /// CanalIcon as a dependency property of Canal2DKind.
        /// </summary>
        public static DependencyProperty DependencyPropertyCanal2DKind = DependencyProperty.Register("Canal2DKind", typeof(TALBERO.Data.View.Canal2DKindViewModel), typeof(CanalIcon), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPropertyCanal2DKindChanging)));

        /// <summary>
        /// Called when Canal2DKind changes; chooses the icon from the runtime type of the kind's
        /// CanalKind.
        /// </summary>
        private static void OnPropertyCanal2DKindChanging(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TALBERO.Data.View.Canal2DKindViewModel Kind = (TALBERO.Data.View.Canal2DKindViewModel)e.NewValue;

            // A null kind falls back to the generic 2D icon, as does any CanalKind type not
            // matched below.
            if (Kind == null)
            {
                (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/Canal2DIconImage.bmp", UriKind.Relative));
            }
            else
            {
                // The type tests run in this order, so a kind deriving from more than one listed
                // type takes the first match.
                if (Kind.CanalKind is WaveSignal)
                    (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/WaveSignalIconImage.bmp", UriKind.Relative));
                else if (Kind.CanalKind is Defectogram)
                    (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/DefectogramIconImage.bmp", UriKind.Relative));
                else if (Kind.CanalKind is Evolvent)
                    (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/EvolventIconImage.bmp", UriKind.Relative));
                else                
                    (d as CanalIcon).img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/TALBERO.Data;component/Images/Canal2DIconImage.bmp", UriKind.Relative));
            }


        }

        /// <summary>
        /// Gets or sets the 2D kind view model that picks the icon.
        /// </summary>
        public TALBERO.Data.View.Canal2DKindViewModel Canal2DKind
        {
            get { return (TALBERO.Data.View.Canal2DKindViewModel)GetValue(DependencyPropertyCanal2DKind); }
            set { SetValue(DependencyPropertyCanal2DKind, value); }
        }


        /// <summary>
        /// Designates the property DependencyPropertyIconSource for the class 
        /// CanalIcon as a dependency property of IconSource.
        /// </summary>
        public static DependencyProperty DependencyPropertyIconSource= DependencyProperty.Register("IconSource", typeof(System.Windows.Media.ImageSource), typeof(CanalIcon), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnPropertyIconSourceChanging)));

        /// <summary>
        /// Method called when the IconSource property is changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnPropertyIconSourceChanging(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {


            (d as CanalIcon).img.Source = (System.Windows.Media.ImageSource)e.NewValue;


        }

        /// <summary>
        /// Gets or sets the icon source.
        /// </summary>
        public System.Windows.Media.ImageSource IconSource
        {
            // Setting an image here shows it directly, replacing whatever Kind, OnlyWaveSize or
            // Canal2DKind had put in.
            get { return (System.Windows.Media.ImageSource)GetValue(DependencyPropertyIconSource); }
            set { SetValue(DependencyPropertyIconSource, value); }
        }

    }
}
