using EncodingTool.Shared.ViewModels;
using EncodingTool.SharedCore.Common;

using System;
using System.Text;

namespace EncodingTool.SharedCore.ViewModels
{
    /// <summary>
    /// One checkable encoding in the selection list; identity is by Name only.
    /// </summary>
    public class EncodingItemViewModel : ViewModelBase
    {
        private bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // The equal-value guard keeps the checked handler from running again when a value
                // is set twice.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                RaisePropertyChanged();
                // The handler fires after the change, so it sees the new state when counting
                // checked items.
                OnIsCheckedChanged?.Invoke(this);
            }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (IsEnabled == value)
                {
                    return;
                }

                _isEnabled = value;
                RaisePropertyChanged();
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        private string _displayName;
        public string DisplayName
        {
            get => _displayName;
            set
            {
                _displayName = value;
                RaisePropertyChanged();
            }
        }

        public event Action<EncodingItemViewModel> OnIsCheckedChanged;

        public EncodingItemViewModel(EncodingInfo info)
        {
            _name = info.Name;
            _displayName = info.DisplayName;
        }

        /// <summary>
        /// Equality and hash use Name; both must change together to stay consistent in sets and
        /// dictionaries.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is EncodingItemViewModel item &&
                   item.Name == Name;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }
    }
}
