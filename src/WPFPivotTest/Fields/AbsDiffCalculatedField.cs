/*
 * Calculated field that returns the aggregated Sensitivity value unchanged. The column-to-column
 * difference comes from the DifferenceFromPrevious total format that MainViewModel attaches to it.
 */
using System.Collections.Generic;
using Telerik.Pivot.Core;
using Telerik.Pivot.Core.Aggregates;

namespace WPFPivotTest.Fields
{
    public class AbsDiffCalculatedField : CalculatedField
    {
        private readonly RequiredField _field = RequiredField.ForProperty("Sensitivity");

        public AbsDiffCalculatedField()
        {
            // MainViewModel checks for the "AbsDiff" prefix of this name to choose
            // DifferenceFromPrevious as the total format.
            this.Name = "AbsDiff_Sensitivity";
            this.DisplayName = "Abs.-Diff. Sensitivity";
        }

        protected override IEnumerable<RequiredField> RequiredFields()
        {
            yield return this._field;
        }

        protected override AggregateValue CalculateValue(IAggregateValues aggregateValues)
        {
            return aggregateValues?.GetAggregateValue(this._field);
        }
    }
}
