using System.Collections.ObjectModel;
using System.Windows.Data;

namespace SidusisCoverage.Helper.Extensions
{
    public static class ObservableCollectionExtension
    {
        /// <summary>
        /// Refresh Collection
        /// </summary>
        public static void Refresh<T>(this ObservableCollection<T> value)
        {
            // Refreshes the shared default view, so every control bound directly to this
            // collection re-applies its sorting, filtering and grouping.
            CollectionViewSource.GetDefaultView(value).Refresh();
        }
    }
}
