// Test helper only: declares the few WPF type names that MainViewModel and EncodingConstants
// mention, with no behaviour, so that they compile for the tests on net10.0. The program itself
// builds against the real WPF. No test reads MainViewModel.EncodingsView.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color { }

    public static class Colors
    {
        public static Color LightBlue => new Color();
    }

    public class SolidColorBrush
    {
        public SolidColorBrush(Color color) { }
    }
}

namespace System.ComponentModel
{
    public struct SortDescription
    {
        public SortDescription(string propertyName, ListSortDirection direction) { }
    }

    public interface ICollectionView
    {
        IList<SortDescription> SortDescriptions { get; }
    }
}

namespace System.Windows.Data
{
    public static class CollectionViewSource
    {
        public static ComponentModel.ICollectionView GetDefaultView(object source) => throw new NotSupportedException();
    }
}
