namespace Welnolin.Programs.Tbk.TbkService.Core.Global
{
    /// <summary>
    /// Module type codes (the module name read as hex) that the calibration screens compare
    /// TypeModul with. TY1_18X6_T is 0x9000, where TbkCalibratorConfig switches to the key set of
    /// the eight-channel modules; TY1_18X6_RD is the next module family above it.
    /// </summary>
    public enum TModulDisplayCode
    {
        TY1_18X6_T = 0x9000,
        TY1_18X6_RD = 0x9100
    }
}
