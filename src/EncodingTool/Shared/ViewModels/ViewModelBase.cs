/*
 * Base for view models. Setters call RaisePropertyChanged, which fills in the calling property's
 * name and does nothing when nothing is subscribed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EncodingTool.Shared.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
