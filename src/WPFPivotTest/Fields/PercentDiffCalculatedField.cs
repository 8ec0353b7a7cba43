/*
 * Calculated field that returns the aggregated Sensitivity value unchanged. MainViewModel gives it
 * a PercentDifferenceFromPrevious total format on the column axis, which turns that value into a
 * percent change against the previous column group.
 */
using System.Collections.Generic;
using System.Reflection;
using Telerik.Pivot.Core;
using Telerik.Pivot.Core.Aggregates;

namespace WPFPivotTest.Fields
{
    public class PercentDiffCalculatedField : CalculatedField
    {
        private readonly RequiredField _field = RequiredField.ForProperty("Sensitivity");

        public PercentDiffCalculatedField()
        {
            // Any calculated field whose name does not start with "AbsDiff", this one included,
            // gets PercentDifferenceFromPrevious in MainViewModel.
            this.Name = "PercentDiff_Sensitivity";
            this.DisplayName = "%-Diff. Sensitivity";
        }

        protected override IEnumerable<RequiredField> RequiredFields()
        {
            yield return this._field;
        }

        protected override AggregateValue CalculateValue(IAggregateValues aggregateValues)
        {
            // A null aggregateValues yields null through the null-conditional operator.
            return aggregateValues?.GetAggregateValue(this._field);
        }

        private void TransferValues(AggregateValue firstAggregate, AggregateValue newAggregate)
        {
            // Copies the non-public instance field "sum" by reflection; GetField returns null when
            // a runtime type has no such field, and the following GetValue or SetValue call then
            // throws.
            object firstSum = firstAggregate.GetType().GetField("sum", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(firstAggregate);
            newAggregate.GetType().GetField("sum", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(newAggregate, firstSum);
        }
    }
}
