/*
 * One generated sensitivity row, grouped by RiskType and ReportDate day and summed on Sensitivity.
 */
using System;

namespace WPFPivotTest.Model
{
    public class RiskFactorModel
    {
        public DateTime ReportDate { get; set; }

        public string RiskType { get; set; }

        public string CurveName { get; set; }

        public string Tenor { get; set; }

        public double Sensitivity { get; set; }
    }
}
