/*
 * Builds a MainViewModel and checks through the stub provider the data it generates and the pivot
 * layout it sets up. The second test calls PrepareAggregateDescription as the field list would and
 * expects the calculated fields' descriptions to come back with the matching total format. A plain
 * property should stay a PropertyAggregateDescription. AssertCalculated is the shared check that a
 * description is calculated for the named field, totalled on the columns at level 0.
 */
using System;
using System.Linq;
using Telerik.Pivot.Core;
using Telerik.Pivot.Core.Totals;
using WPFPivotTest.Enums;
using WPFPivotTest.Model;
using WPFPivotTest.ViewModel;
using Xunit;

namespace WPFPivotTest.Tests
{
    public class MainViewModelTests
    {
        [Fact]
        public void ReportLoadsTodayAndYesterdayIntoTheProviderLayout()
        {
            var viewModel = new MainViewModel();
            var provider = viewModel.DataProvider;
            var items = provider.ItemsSource.Cast<RiskFactorModel>().ToList();

            Assert.Same(viewModel.Items, provider.ItemsSource);
            // There should be 10000 rows dated today and 10000 dated yesterday, and the total of
            // 20000 checked below rules out rows on any other date.
            Assert.Equal(10000, items.Count(i => i.ReportDate.Date == DateTime.Today));
            Assert.Equal(10000, items.Count(i => i.ReportDate.Date == DateTime.Today.AddDays(-1)));
            Assert.Equal(20000, items.Count);
            Assert.All(items, i => Assert.InRange(i.Sensitivity, -100000.0, 100000.0));
            // RiskType and Tenor hold enum names as strings. Sorting both sides compares them as
            // sets, so every name must occur in the data and no other value may.
            Assert.Equal(Enum.GetNames(typeof(RiskType)).OrderBy(n => n), items.Select(i => i.RiskType).Distinct().OrderBy(n => n));
            Assert.Equal(Enum.GetNames(typeof(Tenor)).OrderBy(n => n), items.Select(i => i.Tenor).Distinct().OrderBy(n => n));

            Assert.Equal("RiskType", Assert.Single(provider.RowGroupDescriptions).PropertyName);
            var column = Assert.IsType<DateTimeGroupDescription>(Assert.Single(provider.ColumnGroupDescriptions));
            Assert.Equal("ReportDate", column.PropertyName);
            Assert.Equal(DateTimeStep.Day, column.Step);
            // The order is checked: the plain Sensitivity sum comes first, then the percent
            // difference, then the absolute difference.
            Assert.Collection(
                provider.AggregateDescriptions,
                a => Assert.Equal("Sensitivity", Assert.IsType<PropertyAggregateDescription>(a).PropertyName),
                a => Assert.IsType<PercentDifferenceFromPrevious>(AssertCalculated(a, "PercentDiff_Sensitivity")),
                a => Assert.IsType<DifferenceFromPrevious>(AssertCalculated(a, "AbsDiff_Sensitivity")));
            // Calculated fields are registered in the opposite order from their aggregate
            // descriptions, with the absolute difference first.
            Assert.Equal(new[] { "AbsDiff_Sensitivity", "PercentDiff_Sensitivity" }, provider.CalculatedFields.Select(f => f.Name));
        }

        [Fact]
        public void FieldListGivesDroppedCalculatedFieldsTheirTotalFormat()
        {
            var provider = new MainViewModel().DataProvider;

            Assert.IsType<DifferenceFromPrevious>(AssertCalculated(provider.PrepareAggregateDescription("AbsDiff_Sensitivity"), "AbsDiff_Sensitivity"));
            Assert.IsType<PercentDifferenceFromPrevious>(AssertCalculated(provider.PrepareAggregateDescription("PercentDiff_Sensitivity"), "PercentDiff_Sensitivity"));
            var property = Assert.IsType<PropertyAggregateDescription>(provider.PrepareAggregateDescription("Sensitivity"));
            Assert.Equal("Sensitivity", property.PropertyName);
        }

        private static TotalFormat AssertCalculated(AggregateDescription description, string fieldName)
        {
            var calculated = Assert.IsType<CalculatedAggregateDescription>(description);
            Assert.Equal(fieldName, calculated.CalculatedFieldName);
            // Level 0 on the Columns axis points at the single column grouping, ReportDate by day.
            Assert.Equal(PivotAxis.Columns, calculated.TotalFormat.Axis);
            Assert.Equal(0, calculated.TotalFormat.Level);
            return calculated.TotalFormat;
        }
    }
}
