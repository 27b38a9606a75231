/*
 * Drives the encoding comparison window. Two input texts are each encoded by every displayed
 * encoding, and that encoding's hex panes and selection highlights are kept in step with them. A
 * tooltip reports how the two texts compare under several string comparisons. The displayed
 * encodings come from a list of names read from a JSON config at construction. LoadEncodingItems
 * builds a checklist of all installed encodings, VmItem_OnIsCheckedChanged limits how many can be
 * checked, and SaveEncodingItems writes the checked names back. ToLower and ToUpper fill Text2
 * from Text.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Collections.Generic;
using EncodingTool.SharedCore.ViewModels;

namespace EncodingTool.Shared.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        private ICollectionView _encodingsView;
        public ICollectionView EncodingsView
        {
            get
            {
                // Built on first read as the default view of Encodings, sorted by HeaderName.
                // Because the view wraps the same collection, later Clear and Add calls show up in
                // it sorted, while Encodings itself keeps GetEncodings order.
                if (_encodingsView == null)
                {
                    _encodingsView = CollectionViewSource.GetDefaultView(Encodings);
                    _encodingsView.SortDescriptions.Add(new SortDescription(nameof(EncodingViewModel.HeaderName), ListSortDirection.Ascending));
                }
                return _encodingsView;
            }
        }
        /// <summary>
        /// Checklist of every installed encoding, filled once by LoadEncodingItems. Encodings holds
        /// only the selected ones, each with hex output.
        /// </summary>
        public ObservableCollection<EncodingItemViewModel> EncodingItems { get; set; } = new ObservableCollection<EncodingItemViewModel>();
        public ObservableCollection<EncodingViewModel> Encodings { get; set; } = new ObservableCollection<EncodingViewModel>();
        private CultureViewModel _selectedCulture;
        public CultureViewModel SelectedCulture
        {
            get => _selectedCulture;
            set
            {
                _selectedCulture = value;
                RaisePropertyChanged();
                // Comparison results depend on the chosen culture, so they are rebuilt whenever
                // the culture changes, including to null.
                // Compare runs before the tooltip update, so the comparison already uses the new
                // culture.
                Compare();

                if (_selectedCulture == null)
                {
                    SelectedCultureTooltip = string.Empty;
                    return;
                }
                var culture = _selectedCulture.Culture;
                SelectedCultureTooltip = culture.ToPropertyText();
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

        public ObservableCollection<CultureViewModel> Cultures { get; set; } = new ObservableCollection<CultureViewModel>();
        
        private string _text;
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                RaisePropertyChanged();
                // Compare reads Text and Text2 through their getters, so it runs after the field
                // is set. The encodings are updated afterwards from the same stored value.
                Compare();
                // Counts UTF-16 units, not characters: one emoji outside the BMP counts 2, and a
                // null text counts 0.
                Text1Length = _text == null ? 0 : _text.Length;
                
                // Each encoding rebuilds its first hex pane and its caret-to-hex offset table,
                // which must match this text before Selection1Changed uses it.
                foreach (var model in Encodings)
                {
                    model.ConvertText(_text);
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
                Text2Length = _text2 == null ? 0 : _text2.Length;

                foreach (var model in Encodings)
                {
                    // Same as Text, but for the second hex pane and its offset table.
                    model.ConvertText2(_text2);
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

        /// <summary>
        /// These setters raise no change notification, so bindings see the values from the field
        /// initializers. RuntimeVersion is the runtime's version string.
        /// </summary>
        public string RuntimeVersion
        {
            get => _runtimeVersion;
            set
            {
                _runtimeVersion = value;
            }
        }

        public string Version
        {
            get => _version;
            set
            {
                _version = value;
            }
        }

        /// <summary>
        /// Encoding names that decide what RefreshEncodingList shows. The constructor replaces this
        /// with the config's list object, and SaveEncodingItems refills that same object in place.
        /// </summary>
        private List<string> _selectedEncodings = new List<string>();
        private string _runtimeVersion = Environment.Version.ToString();
        private string _version = SharedCore.Common.EncodingConstants.Version;

        /// <summary>
        /// Last selection forwarded from each text box. -1 can't match a real start or length, so
        /// the first selection is never dropped as a repeat.
        /// </summary>
        private int text1SelectionStart = -1;
        private int text1SelectionLength = -1;
        private int text2SelectionStart = -1;
        private int text2SelectionLength = -1;

        public MainViewModel()
        {
            // Without a config file, or when the file deserializes to null, the tool falls back to
            // four default encodings.
            // Read or parse errors are not caught here and propagate out of the constructor.
            var config = System.IO.File.Exists(SharedCore.Common.EncodingVariables.ConfigFilePath) ? SharedCore.Helpers.JsonFile.FromJsonFile<SharedCore.Models.ConfigModel>(SharedCore.Common.EncodingVariables.ConfigFilePath) : null;
            if(config == null)
            {
                config = new SharedCore.Models.ConfigModel()
                {
                    Encodings = new List<string>()
                    {
                        "us-ascii",
                        "utf-8",
                        "utf-16",
                        "utf-32",
                    }
                };
            }
            _selectedEncodings = config.Encodings;
            RefreshEncodingList();

            var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.InstalledWin32Cultures);
            foreach (var culture in cultures)
            {
                Cultures.Add(new CultureViewModel(culture));                
            }

            // The current culture is shown on its own. SelectedCulture starts null, and Compare's
            // CurrentCulture lines use the thread's current culture whatever is selected.
            var currentCulture = CultureInfo.CurrentCulture;
            CurrentCulture = currentCulture.DisplayName;
            CurrentCultureToolTip = currentCulture.ToPropertyText();
        }

        /// <summary>
        /// New EncodingViewModels start with empty hex panes and offset tables, so after
        /// RefreshEncodingList this fills both from the current texts. A null text leaves its pane
        /// empty.
        /// </summary>
        public void ConvertTexts()
        {
            foreach (var model in Encodings)
            {
                model.ConvertText(_text);
                model.ConvertText2(_text2);
            }
        }

        /// <summary>
        /// Rebuilds the displayed encodings from the installed ones whose Name is in the saved
        /// selection. Selected names with no installed encoding are skipped without notice.
        /// Names are compared exactly as stored, so spelling and case must match EncodingInfo.Name.
        /// </summary>
        public void RefreshEncodingList()
        {
            // Discarding the old view models drops their hex text and selection tables; the new
            // ones stay empty until ConvertTexts runs.
            Encodings.Clear();
            var encodingInfos = Encoding.GetEncodings();

            foreach (var info in encodingInfos)
            {
                if (_selectedEncodings.Contains(info.Name))
                {
                    Encodings.Add(new EncodingViewModel(info.GetEncoding()));
                }                
            }

            // SupportedEncodings counts every installed encoding, DisplayedEncodings only the
            // matches. A name listed twice still adds one row, since each installed encoding is
            // tested once.
            SupportedEncodings = encodingInfos.Length;
            DisplayedEncodings = Encodings.Count;
        }

        public void LoadEncodingItems()
        {
            // Loads once: later calls keep the existing items, their check marks and handlers.
            if(EncodingItems.Count > 0)
            {
                return;
            }

            var encodingInfos = Encoding.GetEncodings();
            foreach (var info in encodingInfos)
            {
                var vmItem = new EncodingItemViewModel(info);
                if (_selectedEncodings.Contains(info.Name))
                {
                    vmItem.IsChecked = true;
                }
                vmItem.OnIsCheckedChanged += VmItem_OnIsCheckedChanged;
                EncodingItems.Add(vmItem);
            }
            // Runs the enable rules once for the initial state, since setting IsChecked above
            // happened before the handler was attached.
            // Called with null to set the enabled states and the checked count once after loading.
            VmItem_OnIsCheckedChanged(null);
        }

        /// <summary>
        /// Recounts the checked items and sets every item's IsEnabled from the count; the argument
        /// is not read. With one checked, that item is disabled so the last choice can't be
        /// unchecked. With zero to four, all are enabled, so a fifth can be checked. From five up,
        /// only checked items stay enabled, so no more can be added until one is unchecked.
        /// </summary>
        private void VmItem_OnIsCheckedChanged(EncodingItemViewModel item)
        {
            int count = 0;
            foreach(var vm in EncodingItems)
            {
                if(vm.IsChecked)
                {
                    count++;
                }
            }
            foreach (var vm in EncodingItems)
            {
                if (count == 1)
                {
                    vm.IsEnabled = !vm.IsChecked;
                }
                else if(count <= 4)
                {
                    vm.IsEnabled = true;
                }
                else 
                {
                    vm.IsEnabled = vm.IsChecked;
                }                
            }
            CheckedEncodings = count;          
        }

        /// <summary>
        /// Writes the checked names, in checklist order, to the config file and then into
        /// _selectedEncodings. Encodings is not rebuilt here; RefreshEncodingList and ConvertTexts
        /// show the new set.
        /// </summary>
        public void SaveEncodingItems()
        {
            var config = new SharedCore.Models.ConfigModel()
            {
                Encodings = new List<string>()                
            };
            foreach (var vm in EncodingItems)
            {
                if(vm.IsChecked)
                {
                    config.Encodings.Add(vm.Name);
                }
            }
            if (System.IO.File.Exists(SharedCore.Common.EncodingVariables.ConfigFilePath))
            {
                System.IO.File.Delete(SharedCore.Common.EncodingVariables.ConfigFilePath);
            }
            // If serialization throws, the exception propagates and _selectedEncodings keeps the
            // old names.
            SharedCore.Helpers.JsonFile.ToJsonFile(SharedCore.Common.EncodingVariables.ConfigFilePath, config);

            _selectedEncodings.Clear();
            _selectedEncodings.AddRange(config.Encodings);
        }

        /// <summary>
        /// Sets Text2 to Text lowercased with the selected culture, or with the invariant culture
        /// when none is selected; when Text is null nothing changes. Text2's setter updates the
        /// comparison and the second hex panes. With tr-TR, "I" becomes dotless "ı", while the
        /// invariant culture gives "i".
        /// </summary>
        public void ToLower()
        {
            var culture = SelectedCulture;
            CultureInfo info = CultureInfo.InvariantCulture;
            if (culture != null)
            {
                info = culture.Culture;
            }

            if (Text == null) { return; }
            
            Text2 = _text.ToLower(info);

            foreach (var model in Encodings)
            {
                model.ConvertText2(_text2);
            }
        }

        /// <summary>
        /// Mirror of ToLower that uppercases instead: with tr-TR, "i" becomes dotted "İ", while the
        /// invariant culture gives "I".
        /// </summary>
        public void ToUpper()
        {
            var culture = SelectedCulture;
            CultureInfo info = CultureInfo.InvariantCulture;
            if (culture != null)
            {
                info = culture.Culture;
            }

            if (Text == null) { return; }

            Text2 = _text.ToUpper(info);

            foreach (var model in Encodings)
            {
                model.ConvertText2(_text2);
            }
        }

        /// <summary>
        /// Drops repeat notifications before forwarding to each encoding. A caret move after an
        /// empty selection is ignored, and so is the same start and length twice. Collapsing a
        /// selection, say (3,2) then (7,0), is forwarded: for a start other than 0, each hex
        /// highlight shrinks to zero length. Further caret moves are then ignored until text is
        /// selected again.
        /// </summary>
        public void Selection1Changed(int start, int length)
        {
            if (text1SelectionLength == 0 && length == 0) { return; }

            if (text1SelectionStart == start && text1SelectionLength == length) { return; }

            foreach (var model in Encodings)
            {
                model.Selection1Changed(start, length);
            }

            // Stored only after forwarding, so the checks above compare against the last forwarded
            // selection.
            text1SelectionStart = start;
            text1SelectionLength = length;
        }

        /// <summary>
        /// Same filtering as Selection1Changed, with separate last-selection fields for the second
        /// text.
        /// </summary>
        public void Selection2Changed(int start, int length)
        {
            if(text2SelectionLength == 0 && length == 0) { return; }

            if (text2SelectionStart == start && text2SelectionLength == length) { return; }

            foreach (var model in Encodings)
            {
                model.Selection2Changed(start, length);
            }

            text2SelectionStart = start;
            text2SelectionLength = length;
        }

        /// <summary>
        /// Opens the history file in Notepad; Process.Start throws if notepad.exe can't be started.
        /// </summary>
        public void ShowHistory()
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("notepad.exe", SharedCore.Common.EncodingVariables.HistoryFilePath));
        }

        /// <summary>
        /// Builds a tooltip with one True/False line per comparison of Text against Text2, or
        /// clears it when Text is null; a null Text2 makes every line False. The Equals lines use
        /// the thread's current culture, and only the two Compare lines use the selected culture.
        /// For "a" against "A", Ordinal is False and OrdinalIgnoreCase is True.
        /// </summary>
        private void Compare()
        {
            if (Text != null)
            {
                var tooltipBuilder = new StringBuilder();

                tooltipBuilder.AppendLine($"Equals(Default): {this.Text.Equals(Text2)}");
                tooltipBuilder.AppendLine($"Equals(Ordinal): {this.Text.Equals(Text2, StringComparison.Ordinal)}");
                tooltipBuilder.AppendLine($"Equals(OrdinalIgnoreCase): {this.Text.Equals(Text2, StringComparison.OrdinalIgnoreCase)}");
                tooltipBuilder.AppendLine($"Equals(InvariantCulture): {this.Text.Equals(Text2, StringComparison.InvariantCulture)}");
                tooltipBuilder.AppendLine($"Equals(InvariantCultureIgnoreCase): {this.Text.Equals(Text2, StringComparison.InvariantCultureIgnoreCase)}");
                tooltipBuilder.AppendLine($"Equals(CurrentCulture): {this.Text.Equals(Text2, StringComparison.CurrentCulture)}");

                if (SelectedCulture != null)
                {
                    var ci = SelectedCulture.Culture;
                    tooltipBuilder.AppendLine($"Equals(CurrentCultureIgnoreCase): {this.Text.Equals(Text2, StringComparison.CurrentCultureIgnoreCase)}");
                    tooltipBuilder.AppendLine($"Compare(ignoreCase:true,{ci.Name}): {(string.Compare(Text, Text2, true, ci) == 0)}");
                    // Append rather than AppendLine on the final line of either branch leaves no
                    // trailing newline.
                    tooltipBuilder.Append($"Compare(ignoreCase:false,{ci.Name}): {(string.Compare(Text, Text2, false, ci) == 0)}");
                }
                else
                {
                    tooltipBuilder.Append($"Equals(CurrentCultureIgnoreCase): {this.Text.Equals(Text2, StringComparison.CurrentCultureIgnoreCase)}");
                }
                CompareTooltip = tooltipBuilder.ToString();

            }
            else
            {
                CompareTooltip = null;
            }
        }
    }
}
