// Stand-in for Telerik UI for WPF's pivot engine: only the types and members that
// WPFPivotTest calls. It keeps what is set on it and raises its events; it does not
// pivot or aggregate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Telerik.Pivot.Core.Aggregates;
using Telerik.Pivot.Core.Totals;

namespace Telerik.Pivot.Core
{
    /// <summary>
    /// Keeps whatever layout, calculated fields and handlers are set on a LocalDataSourceProvider
    /// so tests can inspect them; PrepareAggregateDescription makes a calculated or a property
    /// description depending on whether the name matches a calculated field, and leaves it to
    /// PrepareDescriptionForField handlers to set anything more, such as a TotalFormat. PivotAxis
    /// has only Columns here, unlike Telerik's, which also has Rows.
    /// </summary>
    public enum PivotAxis
    {
        Columns
    }

    public enum DateTimeStep
    {
        Day
    }

    public interface IGroup
    {
        object Name { get; }

        IReadOnlyList<IGroup> Groups { get; }
    }

    public interface IAggregateValues
    {
        AggregateValue GetAggregateValue(RequiredField requiredField);
    }

    public class RequiredField
    {
        /// <summary>
        /// The property name is ignored and every call returns a new, empty RequiredField, unlike
        /// Telerik's, which keeps the name it is given.
        /// </summary>
        public static RequiredField ForProperty(string propertyName)
        {
            return new RequiredField();
        }
    }

    public abstract class CalculatedField
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        protected abstract IEnumerable<RequiredField> RequiredFields();

        protected abstract AggregateValue CalculateValue(IAggregateValues aggregateValues);
    }

    public class PropertyGroupDescription
    {
        public string PropertyName { get; set; }
    }

    public class DateTimeGroupDescription : PropertyGroupDescription
    {
        public DateTimeStep Step { get; set; }
    }

    public abstract class AggregateDescription
    {
    }

    public class PropertyAggregateDescription : AggregateDescription
    {
        public string PropertyName { get; set; }
    }

    public class CalculatedAggregateDescription : AggregateDescription
    {
        public string CalculatedFieldName { get; set; }

        public TotalFormat TotalFormat { get; set; }
    }

    public class PrepareDescriptionForFieldEventArgs : EventArgs
    {
        public PrepareDescriptionForFieldEventArgs(AggregateDescription description)
        {
            this.Description = description;
        }

        public AggregateDescription Description { get; }
    }

    public class LocalDataSourceProvider
    {
        public IEnumerable ItemsSource { get; set; }

        public IList<PropertyGroupDescription> RowGroupDescriptions { get; } = new List<PropertyGroupDescription>();

        public IList<PropertyGroupDescription> ColumnGroupDescriptions { get; } = new List<PropertyGroupDescription>();

        public IList<AggregateDescription> AggregateDescriptions { get; } = new List<AggregateDescription>();

        public IList<CalculatedField> CalculatedFields { get; } = new List<CalculatedField>();

        public event EventHandler<PrepareDescriptionForFieldEventArgs> PrepareDescriptionForField;

        internal event EventHandler Refreshed;

        public void Refresh()
        {
            this.Refreshed?.Invoke(this, EventArgs.Empty);
        }

        // What the field list calls when a field is dropped into its values.
        public AggregateDescription PrepareAggregateDescription(string fieldName)
        {
            AggregateDescription description;
            if (this.CalculatedFields.Any(f => f.Name == fieldName))
            {
                description = new CalculatedAggregateDescription() { CalculatedFieldName = fieldName };
            }
            else
            {
                description = new PropertyAggregateDescription() { PropertyName = fieldName };
            }
            this.PrepareDescriptionForField?.Invoke(this, new PrepareDescriptionForFieldEventArgs(description));
            return description;
        }
    }
}

namespace Telerik.Pivot.Core.Aggregates
{
    public abstract class AggregateValue
    {
    }
}

namespace Telerik.Pivot.Core.Totals
{
    public abstract class TotalFormat
    {
        public PivotAxis Axis { get; set; }

        public int Level { get; set; }
    }

    public class DifferenceFromPrevious : TotalFormat
    {
    }

    public class PercentDifferenceFromPrevious : TotalFormat
    {
    }
}
