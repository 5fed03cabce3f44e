/*
 * Wraps a bound collection in a new CollectionViewSource on each conversion and returns its view,
 * sending the view's filter callbacks to this converter's public Filter event. ConvertBack unwraps
 * a CollectionView back to its source collection.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace TALBERO.WPF.Converters
{
    public class CollectionToCollectionViewSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CollectionViewSource viewSource = new CollectionViewSource();
            viewSource.Culture = culture;
            viewSource.Source = value;
            // Every view made by this converter instance is filtered by the same Filter
            // subscribers.
            viewSource.Filter += OnFilter;
            return viewSource.View;
        }

        public event FilterEventHandler Filter;

        private void OnFilter(object sender, FilterEventArgs e)
        {
            // When nothing is subscribed, e.Accepted keeps its default of true, so every item
            // passes.
            if (Filter != null)
                Filter(sender, e);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CollectionView cw = value as CollectionView;
            if (cw != null)
            {
                cw.Culture = culture; return cw.SourceCollection;
            }
            // Any value that is not a CollectionView converts back to null.
            return null;
        }
    }
}
