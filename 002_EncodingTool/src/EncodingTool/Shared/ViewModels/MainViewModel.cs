using EncodingTool.SharedCore.Common;
using EncodingTool.SharedCore.Helpers;
using EncodingTool.SharedCore.Models;
using EncodingTool.SharedCore.ViewModels;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using System.IO;
using System.ComponentModel;

namespace EncodingTool.Shared.ViewModels
{
    /// <summary>
    /// Main window state: input texts, the displayed encodings, culture choice and comparison
    /// results.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        public ObservableCollection<EncodingItemViewModel> EncodingItems { get; set; } =
                    new ObservableCollection<EncodingItemViewModel>();

        public ObservableCollection<EncodingViewModel> Encodings { get; set; } =
            new ObservableCollection<EncodingViewModel>();

        public ObservableCollection<CultureViewModel> Cultures { get; set; } =
            new ObservableCollection<CultureViewModel>();

        private List<string> _selectedEncodings = new List<string>();

        private ICollectionView _encodingsView;
        /// <summary>
        /// Created lazily so the sort by HeaderName is added only once to the shared default view.
        /// </summary>
        public ICollectionView EncodingsView
        {
            get
            {
                if (_encodingsView is null)
                {
                    _encodingsView = CollectionViewSource.GetDefaultView(Encodings);
                    _encodingsView.SortDescriptions.Add(
                        new SortDescription(nameof(EncodingViewModel.HeaderName), ListSortDirection.Ascending));
                }

                return _encodingsView;
            }
        }

        private CultureViewModel _selectedCulture;
        public CultureViewModel SelectedCulture
        {
            get => _selectedCulture;
            set
            {
                _selectedCulture = value;
                RaisePropertyChanged();
                // Compare runs before the tooltip update, so the comparison already uses the new
                // culture.
                Compare();

                if (_selectedCulture == null)
                {
                    SelectedCultureTooltip = string.Empty;
                    return;
                }

                CultureInfo newCulture = _selectedCulture.Culture;
                SelectedCultureTooltip = newCulture.ToPropertyText();
            }
        }

        private string _selectedCultureTooltip = string.Empty;
        public string SelectedCultureTooltip
        {
            get => _selectedCultureTooltip;
            set
            {
                _selectedCultureTooltip = value;
                RaisePropertyChanged();
            }
        }

        private string _text;
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                RaisePropertyChanged();
                // Compare runs before the hex is refreshed; both read the new value from the
                // field.
                Compare();

                Text1Length = _text == null
                ? 0
                : _text.Length;

                foreach (var item in Encodings)
                {
                    item.ConvertText(_text);
                }
            }
        }

        private string _text2;
        public string Text2
        {
            get => _text2;
            set
            {
                _text2 = value;
                RaisePropertyChanged();
                Compare();

                Text2Length = _text2 == null
                ? 0
                : _text2.Length;

                foreach (var item in Encodings)
                {
                    item.ConvertText2(_text2);
                }
            }
        }

        private int _text1Length;
        public int Text1Length
        {
            get => _text1Length;
            set
            {
                _text1Length = value;
                RaisePropertyChanged();
            }
        }

        private int _text2Length;
        public int Text2Length
        {
            get => _text2Length;
            set
            {
                _text2Length = value;
                RaisePropertyChanged();
            }
        }

        private string _compareTooltip;
        public string CompareTooltip
        {
            get => _compareTooltip;
            set
            {
                _compareTooltip = value;
                RaisePropertyChanged();
            }
        }

        private string _currentCulture;
        public string CurrentCulture
        {
            get => _currentCulture;
            set
            {
                _currentCulture = value;
                RaisePropertyChanged();
            }
        }

        private string _currentCultureTooltip;
        public string CurrentCultureToolTip
        {
            get => _currentCultureTooltip;
            set
            {
                _currentCultureTooltip = value;
                RaisePropertyChanged();
            }
        }
        private int _supportedEncodings;
        public int SupportedEncodings
        {
            get => _supportedEncodings;
            set
            {
                _supportedEncodings = value;
                RaisePropertyChanged();
            }
        }

        private int _displayedEncodings;
        public int DisplayedEncodings
        {
            get => _displayedEncodings;
            set
            {
                _displayedEncodings = value;
                RaisePropertyChanged();
            }
        }

        private int _checkedEncodings;
        public int CheckedEncodings
        {
            get => _checkedEncodings;
            set
            {
                _checkedEncodings = value;
                RaisePropertyChanged();
            }
        }

        private string _runtimeVersion = Environment.Version.ToString();
        public string RuntimeVersion
        {
            get => _runtimeVersion;
            set => _runtimeVersion = value;
        }

        private string _version = EncodingConstants.Version;
        public string Version
        {
            get => _version;
            set => _version = value;
        }

        private int text1SelectionStart = -1;
        private int text1SelectionLength = -1;
        private int text2SelectionStart = -1;
        private int text2SelectionLength = -1;
        /// <summary>
        /// Starts at -1 so the first real selection never matches the cached one.
        /// </summary>
        public void Selection1Changed(int start, int length)
        {
            // Repeated empty selections are skipped, so encodings keep the last highlighted range.
            if (text1SelectionLength == 0 &&
                length == 0)
            {
                return;
            }

            // Unchanged selections are not pushed to every encoding again.
            if (text1SelectionStart == start &&
                text1SelectionLength == length)
            {
                return;
            }

            foreach (var item in Encodings)
            {
                item.Selection1Changed(start, length);
            }

            text1SelectionStart = start;
            text1SelectionLength = length;
        }
        public void Selection2Changed(int start, int length)
        {
            if (text2SelectionLength == 0 &&
                length == 0)
            {
                return;
            }

            if (text2SelectionStart == start &&
                text2SelectionLength == length)
            {
                return;
            }

            foreach (var item in Encodings)
            {
                item.Selection2Changed(start, length);
            }

            text2SelectionStart = start;
            text2SelectionLength = length;
        }

        /// <summary>
        /// Builds the equality tooltip for the two texts; with no first text the tooltip is
        /// cleared. Text2 may be null and then compares unequal.
        /// </summary>
        private void Compare()
        {
            if (Text != null)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine($"Equals(Default): {Text.Equals(Text2)}");
                builder.AppendLine($"Equals(Ordinal): {Text.Equals(Text2, StringComparison.Ordinal)}");
                builder.AppendLine($"Equals(OrdinalIgnoreCase): {Text.Equals(Text2, StringComparison.OrdinalIgnoreCase)}");
                builder.AppendLine($"Equals(InvariantCulture): {Text.Equals(Text2, StringComparison.InvariantCulture)}");
                builder.AppendLine($"Equals(InvariantCultureIgnoreCase): {Text.Equals(Text2, StringComparison.InvariantCultureIgnoreCase)}");
                builder.AppendLine($"Equals(CurrentCulture): {Text.Equals(Text2, StringComparison.CurrentCulture)}");


                if (SelectedCulture != null)
                {
                    CultureInfo cInfo = SelectedCulture.Culture;
                    // The "CurrentCulture" entries use the thread culture, not the selected one;
                    // only the Compare lines use the selected culture.
                    builder.AppendLine($"Equals(CurrentCultureIgnoreCase): {Text.Equals(Text2, StringComparison.CurrentCultureIgnoreCase)}");
                    builder.AppendLine($"Compare(ignoreCase:true,{cInfo.Name}): {String.Compare(Text, Text2, true, cInfo) == 0}");
                    builder.Append($"Compare(ignoreCase:false,{cInfo.Name}): {String.Compare(Text, Text2, false, cInfo) == 0}");
                }
                else
                {
                    builder.Append($"Equals(CurrentCultureIgnoreCase): {Text.Equals(Text2, StringComparison.CurrentCultureIgnoreCase)}");
                }
                CompareTooltip = builder.ToString();
            }
            else
            {
                CompareTooltip = null;
            }
        }

        /// <summary>
        /// Loads the saved encoding names, falls back to four defaults when the file is missing or
        /// deserializes to null, then lists cultures.
        /// </summary>
        public MainViewModel()
        {
            ConfigModel config = null;
            if (File.Exists(EncodingVariables.ConfigFilePath))
            {
                // Read or parse errors are not caught here and propagate out of the constructor.
                config = JsonFile.FromJsonFile<ConfigModel>(EncodingVariables.ConfigFilePath);
            }

            if (config == null)
            {
                config = new ConfigModel
                {
                    Encodings = new List<string>() { "us-ascii", "utf-8", "utf-16", "utf-32" }
                };
            }

            // Shares the list from the config object; SaveEncodingItems later changes it in place.
            _selectedEncodings = config.Encodings;
            RefreshEncodingList();

            var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures);
            foreach (var item in cultures)
            {
                Cultures.Add(new CultureViewModel(item));
            }

            var current = CultureInfo.CurrentCulture;
            CurrentCulture = current.DisplayName;
            CurrentCultureToolTip = current.ToPropertyText();
        }

        public void ConvertTexts()
        {
            foreach (var item in Encodings)
            {
                item.ConvertText(_text);
                item.ConvertText2(_text2);
            }
        }

        /// <summary>
        /// Rebuilds displayed encodings from the names in the selection; names are compared exactly
        /// as stored, so spelling and case must match EncodingInfo.Name.
        /// </summary>
        public void RefreshEncodingList()
        {
            Encodings.Clear();
            var encodingInfos = Encoding.GetEncodings();
            foreach (var info in encodingInfos)
            {
                if (_selectedEncodings.Contains(info.Name))
                {
                    Encodings.Add(new EncodingViewModel(info.GetEncoding()));
                }
            }
            // Supported counts every installed encoding, displayed only the matching ones.
            SupportedEncodings = encodingInfos.Length;
            DisplayedEncodings = Encodings.Count;
        }

        /// <summary>
        /// Runs once; later calls keep the existing items and their handlers.
        /// </summary>
        public void LoadEncodingItems()
        {
            if (EncodingItems.Count > 0)
            {
                return;
            }

            var encodings = Encoding.GetEncodings();
            foreach (var encoding in encodings)
            {
                EncodingItemViewModel vmItem = new EncodingItemViewModel(encoding);
                if (_selectedEncodings.Contains(encoding.Name))
                {
                    vmItem.IsChecked = true;
                }

                vmItem.OnIsCheckedChanged += VmItem_OnIsCheckedChanged;
                EncodingItems.Add(vmItem);
            }

            // Called with null to set the enabled states and the checked count once after loading.
            VmItem_OnIsCheckedChanged(null);
        }

        /// <summary>
        /// Keeps between one and four encodings checked: with one checked it cannot be unchecked,
        /// and above four only the checked items stay enabled.
        /// </summary>
        private void VmItem_OnIsCheckedChanged(EncodingItemViewModel item)
        {
            int checkedCount = 0;

            foreach (var i in EncodingItems)
            {
                if (i.IsChecked)
                {
                    checkedCount++;
                }
            }

            foreach (var i in EncodingItems)
            {
                if (checkedCount == 1)
                {
                    i.IsEnabled = !i.IsChecked;
                }
                else if (checkedCount <= 4)
                {
                    i.IsEnabled = true;
                }
                else
                {
                    i.IsEnabled = i.IsChecked;
                }
            }

            CheckedEncodings = checkedCount;
        }

        /// <summary>
        /// Writes the checked names to the config file and then updates the selection in place, so
        /// the shared list keeps the new names.
        /// </summary>
        public void SaveEncodingItems()
        {
            ConfigModel config = new ConfigModel
            {
                Encodings = new List<string>()
            };
            foreach (var item in EncodingItems)
            {
                if (item.IsChecked)
                {
                    config.Encodings.Add(item.Name);
                }
            }

            if (File.Exists(EncodingVariables.ConfigFilePath))
            {
                // Delete first so the new file never holds leftover bytes from the old one.
                File.Delete(EncodingVariables.ConfigFilePath);
            }

            JsonFile.ToJsonFile(EncodingVariables.ConfigFilePath, config);
            _selectedEncodings.Clear();
            _selectedEncodings.AddRange(config.Encodings);
        }

        /// <summary>
        /// Lowercases the first text into the second with the selected culture, or invariant rules
        /// when none is selected.
        /// </summary>
        public void ToLower()
        {
            var culture = SelectedCulture;
            CultureInfo cInfo = CultureInfo.InvariantCulture;
            if (culture != null)
            {
                cInfo = culture.Culture;
            }
            if (Text == null)
            {
                return;
            }

            // The Text2 setter already converts for each encoding, so the loop that follows
            // repeats that work.
            Text2 = _text.ToLower(cInfo);
            foreach (var item in Encodings)
            {
                item.ConvertText2(_text2);
            }
        }

        /// <summary>
        /// Uppercases the first text into the second with the selected culture, or invariant rules
        /// when none is selected.
        /// </summary>
        public void ToUpper()
        {
            var culture = SelectedCulture;
            CultureInfo cInfo = CultureInfo.InvariantCulture;
            if (culture != null)
            {
                cInfo = culture.Culture;
            }
            if (Text == null)
            {
                return;
            }

            Text2 = _text.ToUpper(cInfo);
            foreach (var item in Encodings)
            {
                item.ConvertText2(_text2);
            }
        }

        public void ShowHistory()
        {
            // Opens the history file in Notepad and does not wait for it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("notepad.exe", EncodingVariables.HistoryFilePath));
        }
    }
}
