/*
 * Nine risk categories, each a prefix paired with Delta, Vega or Curvature.
 */
namespace WPFPivotTest.Enums
{
    public enum RiskType
    {
        IR_Delta,
        IR_Vega,
        IR_Curvature,
        FX_Delta,
        FX_Vega,
        FX_Curvature,
        CS_Delta,
        CS_Vega,
        CS_Curvature
    }
}
