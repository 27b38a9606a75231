/*
 * One installed encoding in the selection checklist, with its name, display name, whether it is
 * checked and whether it may be toggled. A change to IsChecked notifies bindings and then fires
 * OnIsCheckedChanged with the item itself, so the owner can recount checks and reset IsEnabled
 * across all items.
 */
using System;
using System.Text;
using EncodingTool.Shared.ViewModels;

namespace EncodingTool.SharedCore.ViewModels
{
    public class EncodingItemViewModel : ViewModelBase
    {
        private bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Setting the same value neither notifies nor fires the event.
                if (_isChecked == value) { return; }

                _isChecked = value;
                RaisePropertyChanged();
                OnIsCheckedChanged?.Invoke(this);
            }
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (IsEnabled == value) { return; }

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
            // Fields are set directly, so construction raises no notifications.
            _name = info.Name;
            _displayName = info.DisplayName;
        }

        /// <summary>
        /// Equality and hashing use Name only, so two items with the same encoding name are equal
        /// whatever their check state.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is EncodingItemViewModel model && model.Name == this.Name;
        }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }
    }
}
