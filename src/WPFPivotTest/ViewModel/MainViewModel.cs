/*
 * Builds the pivot's data source and fills it with random rows. The DataProvider getter lazily
 * sets up RiskType rows, day columns and three aggregates: raw Sensitivity plus the two calculated
 * fields with difference-from-previous total formats. The constructor registers those calculated
 * fields and hooks PrepareDescriptionForField, which sets the same formats on calculated aggregate
 * descriptions the provider prepares. It then loads 20000 rows, 10000 dated now and 10000 one day
 * earlier, so every day column has a neighbour to compare with.
 */
using System;
using System.Collections.Generic;
using Telerik.Pivot.Core;
using Telerik.Pivot.Core.Totals;
using WPFPivotTest.Enums;
using WPFPivotTest.Fields;
using WPFPivotTest.Model;

namespace WPFPivotTest.ViewModel
{
    public class MainViewModel
    {
        /// <summary>
        /// Stays null until the first DataProvider access, which creates and configures it.
        /// </summary>
        LocalDataSourceProvider dataProvider;

        /// <summary>
        /// Sensitivity is drawn uniformly from [MinVal, MaxVal).
        /// </summary>
        const double MaxVal = 100000.0;
        const double MinVal = -100000.0;
        readonly Random _rnd = new Random();

        public List<RiskFactorModel> Items { get; } = new List<RiskFactorModel>();

        public MainViewModel()
        {
            this.DataProvider.CalculatedFields.Add(new AbsDiffCalculatedField());
            this.DataProvider.CalculatedFields.Add(new PercentDiffCalculatedField());
            this.DataProvider.PrepareDescriptionForField += this.DataProvider_PrepareDescriptionForField;
            LoadData();
        }

        private void DataProvider_PrepareDescriptionForField(object sender, PrepareDescriptionForFieldEventArgs e)
        {
            CalculatedAggregateDescription calcAggregate = e.Description as CalculatedAggregateDescription;

            if (calcAggregate != null)
            {
                // Names starting with "AbsDiff" get an absolute difference; every other calculated
                // aggregate falls through to a percent difference.
                if (calcAggregate.CalculatedFieldName.StartsWith("AbsDiff", StringComparison.InvariantCulture))
                {
                    calcAggregate.TotalFormat = new DifferenceFromPrevious()
                    {
                        Axis = PivotAxis.Columns,
                        Level = 0
                    };
                }
                else
                {
                    calcAggregate.TotalFormat = new PercentDifferenceFromPrevious()
                    {
                        Axis = PivotAxis.Columns,
                        Level = 0
                    };
                }
            }
        }

        public LocalDataSourceProvider DataProvider
        {
            get
            {
                // Group and aggregate descriptions are added only on creation, so repeated reads
                // return the same configured provider.
                if (dataProvider == null)
                {
                    dataProvider = new LocalDataSourceProvider();
                    dataProvider.RowGroupDescriptions.Add(new PropertyGroupDescription()
                    {
                        PropertyName = "RiskType"
                    });

                    dataProvider.ColumnGroupDescriptions.Add(new DateTimeGroupDescription()
                    {
                        PropertyName = "ReportDate",
                        Step = DateTimeStep.Day
                    });

                    dataProvider.AggregateDescriptions.Add(new PropertyAggregateDescription
                    { PropertyName = "Sensitivity" });

                    // Refers to the calculated field by its Name, which the constructor registers
                    // after this getter runs.
                    dataProvider.AggregateDescriptions.Add(new CalculatedAggregateDescription()
                    {
                        CalculatedFieldName = "PercentDiff_Sensitivity",
                        TotalFormat = new PercentDifferenceFromPrevious()
                        {
                            Axis = PivotAxis.Columns,
                            Level = 0
                        }
                    });

                    dataProvider.AggregateDescriptions.Add(new CalculatedAggregateDescription()
                    {
                        CalculatedFieldName = "AbsDiff_Sensitivity",
                        TotalFormat = new DifferenceFromPrevious()
                        {
                            Axis = PivotAxis.Columns,
                            Level = 0
                        }
                    });
                }
                return dataProvider;
            }
        }

        private void ResetSource()
        {
            // Clearing first makes the provider see a new assignment even though Items is the same
            // list instance.
            dataProvider.ItemsSource = null;
            dataProvider.ItemsSource = this.Items;
        }

        private void LoadData()
        {
            Items.Clear();
            // Two batches one day apart give the day-grouped columns two groups, so the difference
            // formats have a previous column.
            for (int i = 0; i < 10000; i++)
            {
                Items.Add(GetRandomModel(DateTime.Now));
            }
            for (int i = 0; i < 10000; i++)
            {
                Items.Add(GetRandomModel(DateTime.Now.AddDays(-1)));
            }
            ResetSource();
        }

        private RiskFactorModel GetRandomModel(DateTime date)
        {
            var model = new RiskFactorModel()
            {
                ReportDate = date,
                CurveName = string.Format("Test{0}", _rnd.Next(1, 5)),
                RiskType = ((RiskType)_rnd.Next(0, 9)).ToString(),
                Tenor = ((Tenor)_rnd.Next(0, 10)).ToString(),
                Sensitivity = MinVal + (_rnd.NextDouble() * (MaxVal * 2))
            };
            return model;
        }
    }
}
