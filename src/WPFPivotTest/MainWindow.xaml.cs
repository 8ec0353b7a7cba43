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
        private readonly object viewModel;
        public MainWindow()
        {
            InitializeComponent();

            viewModel = this.PivotGrid.GetType().GetField("viewModel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this.PivotGrid);

            var eventInfo = viewModel.GetType().GetEvent("Completed");

            Action<object, object> action = CompletedEventHandler;
            var actionDel = ConvertDelegate(action, eventInfo.EventHandlerType);

            eventInfo.AddEventHandler(viewModel, actionDel);

            PivotGrid.DataProvider.Refresh();
        }

        private void CompletedEventHandler(object arg1, object arg2)
        {
            var colGroups = viewModel.GetType().GetProperty("ColumnGroups").GetValue(viewModel) as IReadOnlyList<IGroup>;

            var totalGroup = colGroups.FirstOrDefault(g => g.Name.ToString() == "Total %-Diff. Sensitivity");
            var totalGroup2 = colGroups.FirstOrDefault(g => g.Name.ToString() == "Total Abs.-Diff. Sensitivity");

            if (colGroups.Count > 0 && totalGroup != null && totalGroup2 != null)
            {
                var source = colGroups.GetType().GetField("source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(colGroups) as IList;

                source.Remove(totalGroup);
                source.Remove(totalGroup2);

                var firstGroup = colGroups[0];

                var nestedDiffGroup = firstGroup.Groups.FirstOrDefault(g => g.Name.ToString() == "%-Diff. Sensitivity");
                if (nestedDiffGroup != null)
                {
                    source = firstGroup.Groups.GetType().GetField("source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(firstGroup.Groups) as IList;

                    source.Remove(nestedDiffGroup);
                }

                var nestedDiffGroup2 = firstGroup.Groups.FirstOrDefault(g => g.Name.ToString() == "Abs.-Diff. Sensitivity");

                if (nestedDiffGroup2 != null)
                {
                    source = firstGroup.Groups.GetType().GetField("source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(firstGroup.Groups) as IList;

                    source.Remove(nestedDiffGroup2);
                }
            }
        }

        public static Delegate ConvertDelegate(Delegate originalDelegate, Type targetDelegateType)
        {
            return Delegate.CreateDelegate(
                targetDelegateType,
                originalDelegate.Target,
                originalDelegate.Method);
        }
    }
}
