namespace Welnolin.Programs.Tbk.TbkService.ImportExport.DTO
{
    /// <summary>
    /// Plain options bag; every switch is independent here, so a true In/Out flag pair or a
    /// conflicting time option is not rejected by this type.
    /// </summary>
    public class ImportSettings
    {
        private bool _timeImport = true;

        public bool InUser { get; set; }
        public bool OutUser { get; set; }
        public bool InDebug { get; set; }
        public bool OutDebug { get; set; }
        public bool InFactory { get; set; }
        public bool OutFactory { get; set; }
        /// <summary>
        /// Defaults to true, unlike the parameter group flags, which start false.
        /// </summary>
        public bool TimeImport
        {
            get => _timeImport;
            set => _timeImport = value;
        }
        /// <summary>
        /// Defaults to true, so a new instance halts on the first failure unless cleared.
        /// </summary>
        public bool StopIfError { get; set; } = true;

        public bool DontImportTime { get; set; }
        public bool ImportPcTime { get; set; }
        /// <summary>
        ///     by default, we must not import the serial number, because it will be
        ///     defined when flashing the device
        /// </summary>
        public bool ExcludeSerialNumber { get; set; } = true;
        public bool ExcludeNetworkAddressAndSpeed { get; set; } = true;
        public bool ExcludeWorkMode { get; set; } = true;
    }
}
