/*
 * Hides difference columns in a Telerik pivot grid after each layout pass. The grid's private view
 * model is reached by reflection and its Completed event is hooked. On each completion the handler
 * finds column groups by their display text and deletes them from the private lists behind the
 * read-only group collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Pivot.Core;
using WPFPivotTest.ViewModel;

namespace WPFPivotTest
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Held as object because its type is only reached by reflection; the handler reads
        /// ColumnGroups from it.
        /// </summary>
        private readonly object viewModel;
        public MainWindow()
        {
            InitializeComponent();

            viewModel = this.PivotGrid.GetType().GetField("viewModel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this.PivotGrid);

            var eventInfo = viewModel.GetType().GetEvent("Completed");

            Action<object, object> action = CompletedEventHandler;
            // The event's delegate type is not named in this code, so the handler is rebound to it
            // at run time.
            eventInfo.AddEventHandler(viewModel, ConvertDelegate(action, eventInfo.EventHandlerType));

            // Subscribing first lets the Completed event raised by this refresh reach the handler.
            PivotGrid.DataProvider.Refresh();
        }

        private void CompletedEventHandler(object sender, object e)
        {
            var colGroups = viewModel.GetType().GetProperty("ColumnGroups").GetValue(viewModel) as IReadOnlyList<IGroup>;

            var totalPercentDiffGroup = colGroups.FirstOrDefault(g => g.Name.ToString() == "Total %-Diff. Sensitivity");
            var totalAbsDiffGroup = colGroups.FirstOrDefault(g => g.Name.ToString() == "Total Abs.-Diff. Sensitivity");

            // Nothing is removed unless both total groups exist, so a layout that lacks either one
            // keeps all its columns.
            if (colGroups.Count > 0 && totalPercentDiffGroup != null && totalAbsDiffGroup != null)
            {
                // ColumnGroups is read-only, so removal goes through its private source list.
                var source = colGroups.GetType().GetField("source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(colGroups) as IList;

                source.Remove(totalPercentDiffGroup);
                source.Remove(totalAbsDiffGroup);

                // Index 0 is the first column group left after the totals are gone; only its
                // nested difference columns are removed.
                var firstGroup = colGroups[0];

                var nestedPercentDiffGroup = firstGroup.Groups.FirstOrDefault(g => g.Name.ToString() == "%-Diff. Sensitivity");
                if (nestedPercentDiffGroup != null)
                {
                    source = firstGroup.Groups.GetType().GetField("source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(firstGroup.Groups) as IList;

                    source.Remove(nestedPercentDiffGroup);
                }

                var nestedAbsDiffGroup = firstGroup.Groups.FirstOrDefault(g => g.Name.ToString() == "Abs.-Diff. Sensitivity");

                if (nestedAbsDiffGroup != null)
                {
                    source = firstGroup.Groups.GetType().GetField("source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(firstGroup.Groups) as IList;

                    source.Remove(nestedAbsDiffGroup);
                }
            }
        }

        public static Delegate ConvertDelegate(Delegate originalDelegate, Type targetDelegateType)
        {
            // Binds the same target and method to the requested type; CreateDelegate throws
            // ArgumentException if the method cannot bind to it.
            return Delegate.CreateDelegate(
                targetDelegateType,
                originalDelegate.Target,
                originalDelegate.Method);
        }
    }
}
