// Stand-in for Telerik UI for WPF's pivot controls: only what WPFPivotTest binds and
// reaches by reflection. They hold their DataProvider; they lay out no groups and draw nothing.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Pivot.Core;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Lets a test attach a LocalDataSourceProvider to a grid and field list through dependency
    /// properties; the grid forwards the provider's Refreshed event to a private view model whose
    /// Completed fires on each Refresh and whose ColumnGroups is always empty.
    /// </summary>
    public class RadPivotGrid : Control
    {
        public static readonly DependencyProperty DataProviderProperty = DependencyProperty.Register(
            "DataProvider", typeof(LocalDataSourceProvider), typeof(RadPivotGrid), new PropertyMetadata(null, OnDataProviderChanged));

        private readonly PivotGridViewModel viewModel = new PivotGridViewModel();

        public LocalDataSourceProvider DataProvider
        {
            get { return (LocalDataSourceProvider)this.GetValue(DataProviderProperty); }
            set { this.SetValue(DataProviderProperty, value); }
        }

        private static void OnDataProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (RadPivotGrid)d;
            if (e.OldValue is LocalDataSourceProvider oldProvider)
            {
                oldProvider.Refreshed -= grid.viewModel.OnRefreshed;
            }
            if (e.NewValue is LocalDataSourceProvider newProvider)
            {
                newProvider.Refreshed += grid.viewModel.OnRefreshed;
            }
        }
    }

    public class RadPivotFieldList : Control
    {
        public static readonly DependencyProperty DataProviderProperty = DependencyProperty.Register(
            "DataProvider", typeof(LocalDataSourceProvider), typeof(RadPivotFieldList));

        public LocalDataSourceProvider DataProvider
        {
            get { return (LocalDataSourceProvider)this.GetValue(DataProviderProperty); }
            set { this.SetValue(DataProviderProperty, value); }
        }
    }

    internal class PivotGridViewModel
    {
        public event EventHandler Completed;

        public IReadOnlyList<IGroup> ColumnGroups { get; } = Array.Empty<IGroup>();

        internal void OnRefreshed(object sender, EventArgs e)
        {
            this.Completed?.Invoke(this, e);
        }
    }
}
