/*
 * Stores a property's field and raises PropertyChanged with its name so bound views reread it; Set
 * notifies even for an unchanged value, so setters like CommuneSelected compare first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SidusisCoverage.ViewModel
{
    /// <summary>
    /// Tells the bindings of a view which property changed.
    /// </summary>
    public abstract class NotifyModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// CallerMemberName supplies the calling setter's name, so a setter passes only its field
        /// and value.
        /// </summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            OnPropertyChanged(name);
        }
    }
}
