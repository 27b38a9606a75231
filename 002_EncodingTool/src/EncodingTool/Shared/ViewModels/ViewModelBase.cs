using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EncodingTool.Shared.ViewModels
{
    /// <summary>
    /// Base for bindable view models; the property name defaults to the calling member.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged([CallerMemberName] string para = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(para));
    }
}
