/*
 * Collects the settings for a calibration run: device keys for parameters, timing and tolerance
 * for stable temperature reads, and reference (etalon) values. Most DR, R and offset key setters
 * ignore the value they are given and store one of two fixed keys chosen by TypeModul. TypeModul
 * must therefore be assigned before those setters are called, and until a setter runs its getter
 * returns an empty string. StableReaderTermoConfig repackages the timing and termo tolerance
 * settings into a StableReaderConfig.
 */
namespace Welnolin.Programs.Tbk.TbkService.Calibration.Config
{
    public class TbkCalibratorConfig
    {
        #region DATA_READER_COMMAND_KEYS_DEFAULT

        /// <summary>
        /// Defaults to 0, which selects the lower key in every switching setter below.
        /// </summary>
        public int TypeModul { get; set; }
        /// <summary>
        /// MarginErrorR0 defaults to 0.015; RopDeviceKey is a plain default that does not depend on
        /// TypeModul.
        /// </summary>
        public double MarginErrorR0 { get; set; } = 0.015;
        public string RopDeviceKey { get; set; } = "0100";
        
        private string _DR1DeviceKey = "";
        public string DR1DeviceKey
        {

            get { return _DR1DeviceKey; }
            // The assigned value is discarded. With TypeModul 40000 any assignment stores "0114",
            // and with TypeModul 100 it stores "0111". Changing TypeModul later does not update a
            // key that is already stored.
            set
            {
                // The comparison is inclusive, so TypeModul 36864 already selects the upper key.
                if (TypeModul >= 36864)
                    _DR1DeviceKey = "0114";
                else
                    _DR1DeviceKey = "0111";
            }
        }
        private string _DR2DeviceKey = "";
        public string DR2DeviceKey
        {
            get { return _DR2DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _DR2DeviceKey = "0115";
                else
                    _DR2DeviceKey = "0112";
            }
        }
        
        private string _DR3DeviceKey = "";
        public string DR3DeviceKey
        {
            get { return _DR3DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _DR3DeviceKey = "0116";
                else
                    _DR3DeviceKey = "0113";
            }
        }
        
        private string _DR4DeviceKey = "";
        public string DR4DeviceKey
        {
            get { return _DR4DeviceKey; }
            set
            {
                // Below the threshold DR4 gets "0114", the same string DR1 gets at or above it, so
                // the two key sets overlap across TypeModul ranges.
                if (TypeModul >= 36864)
                    _DR4DeviceKey = "0117";
                else
                    _DR4DeviceKey = "0114";
            }
        }

        private string _DR5DeviceKey = "";
        public string DR5DeviceKey
        {
            get { return _DR5DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _DR5DeviceKey = "0118";
                else
                    _DR5DeviceKey = "0115";
            }
        }
        
        private string _DR6DeviceKey = "";
        public string DR6DeviceKey
        {
            get { return _DR6DeviceKey; }
            set
            {
                // Below 36864, DR5 through DR8 all resolve to "0115", so in that range they share
                // one key.
                if (TypeModul >= 36864)
                    _DR6DeviceKey = "0119";
                else
                    _DR6DeviceKey = "0115";
            }
        }
        private string _DR7DeviceKey = "";
        public string DR7DeviceKey
        {
            get { return _DR7DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _DR7DeviceKey = "011A";
                else
                    _DR7DeviceKey = "0115";
            }
        }
        private string _DR8DeviceKey = "";
        public string DR8DeviceKey {
            get { return _DR8DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _DR8DeviceKey = "011B";
                else
                    _DR8DeviceKey = "0115";
            }
        }


        private string _R11DeviceKey = "";
        public string R11DeviceKey {
            get { return _R11DeviceKey; }
            set
            {
                // R11 through R8 follow the same rule as the DR keys; below the threshold R5
                // through R8 all resolve to "0418".
                if (TypeModul >= 36864)
                    _R11DeviceKey = "0402";
                else
                    _R11DeviceKey = "0404";
            }
        }

        private string _R2DeviceKey = "";
        public string R2DeviceKey
        {
            get { return _R2DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _R2DeviceKey = "0403";
                else
                    _R2DeviceKey = "0405";
            }
        }
        private string _R3DeviceKey = "";
        public string R3DeviceKey
        {
            get { return _R3DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _R3DeviceKey = "0404";
                else
                    _R3DeviceKey = "0406";
            }
        }
        private string _R4DeviceKey = "";
        public string R4DeviceKey
        {
            get { return _R4DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _R4DeviceKey = "0405";
                else
                    _R4DeviceKey = "0407";
            }
        }
        private string _R5DeviceKey = "";
        public string R5DeviceKey
        {
            get { return _R5DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _R5DeviceKey = "0406";
                else
                    _R5DeviceKey = "0418";
            }
        }

        private string _R6DeviceKey = "";
        public string R6DeviceKey {
            get { return _R6DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _R6DeviceKey = "0407";
                else
                    _R6DeviceKey = "0418";
            }
        }
        private string _R7DeviceKey = "";
        public string R7DeviceKey
        {
            get { return _R7DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _R7DeviceKey = "0408";
                else
                    _R7DeviceKey = "0418";
            }
        }
        private string _R8DeviceKey = "";
        public string R8DeviceKey
        {
            get { return _R8DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _R8DeviceKey = "0409";
                else
                    _R8DeviceKey = "0418";
            }
        }
        #endregion
        
        /// <summary>
        /// The J current keys are plain defaults and do not depend on TypeModul.
        /// </summary>
        public string J1CurrentDeviceKey { get; set; } = "0400";
        
        public string J2CurrentDeviceKey { get; set; } = "0401";
        
        public string J3CurrentDeviceKey { get; set; } = "0402";
        
        public string J4CurrentDeviceKey { get; set; } = "0403";
        
        public string J5CurrentDeviceKey { get; set; } = "0419";

        /// <summary>
        /// The input keys are fixed defaults, independent of TypeModul.
        /// </summary>
        public string InputR1DeviceKey { get; set; } = "010C";
        public string InputR2DeviceKey { get; set; } = "010D";
        public string InputR3DeviceKey { get; set; } = "010E";
        public string InputR4DeviceKey { get; set; } = "010F";
        public string InputR5DeviceKey { get; set; } = "0110";

        // ReSharper disable once UnusedMember.Global
        public string OffsetD1DeviceKey
        {

            // OffsetD1 and OffsetD2 switch on TypeModul like the DR keys, while OffsetD3 to
            // OffsetD5 are plain defaults.
            get { return _OffsetD1DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _OffsetD1DeviceKey = "011C";
                else
                    _OffsetD1DeviceKey = "0116";
            }
        }
        private string _OffsetD1DeviceKey = "";
        private string _OffsetD2DeviceKey = "";
        // ReSharper disable once UnusedMember.Global
        public string OffsetD2DeviceKey
        {

            get { return _OffsetD2DeviceKey; }
            set
            {
                if (TypeModul >= 36864)
                    _OffsetD2DeviceKey = "011D";
                else
                    _OffsetD2DeviceKey = "0117";
            }
        }
        // ReSharper disable once UnusedMember.Global
        public string OffsetD3DeviceKey { get; set; } = "0118";
        // ReSharper disable once UnusedMember.Global
        public string OffsetD4DeviceKey { get; set; } = "0119";
        // ReSharper disable once UnusedMember.Global
        public string OffsetD5DeviceKey { get; set; } = "011A";


        /// <summary>
        /// These two timing values feed StableReaderTermoConfig; the defaults are a 60 second
        /// budget and 1 second between measurements.
        /// </summary>
        public int MillisecondsAllocatedTimeForMeasurements { get; set; } = 60000;
        public int MillisecondsDelayBetweenMeasurements { get; set; } = 1000;

        /// <summary>
        /// The count and tolerance are used only for the termo StableReaderConfig and are copied
        /// there unchanged, sign included.
        /// </summary>
        public int NumberOfTermoMeasurementsRequired { get; set; } = 4;
        public double AcceptableOffsetBetweenTermoMeasurementValues { get; set; } = 0.01;

        /// <summary>
        /// Builds a new StableReaderConfig on every read from the current values. Later edits to
        /// this config are not seen by an object already obtained, and edits to that object do not
        /// flow back here.
        /// </summary>
        public StableReaderConfig StableReaderTermoConfig => new StableReaderConfig
        {
            MillisecondsAllocatedTimeForMeasurements = MillisecondsAllocatedTimeForMeasurements,
            MillisecondsDelayBetweenMeasurements = MillisecondsDelayBetweenMeasurements,
            NumberOfMeasurementsRequired = NumberOfTermoMeasurementsRequired,
            AcceptableOffsetBetweenMeasurementValues = AcceptableOffsetBetweenTermoMeasurementValues,
        };

        #region ETALON_CALIBRATION_KEYS_DEFAULTS

        // Температуры эталонов
        public string Etalons { get; set; } = "0,100,180";
        /// <summary>
        /// The etalon values below default to 0 until assigned; the tbr-prefixed set covers only
        /// R11 through R5.
        /// </summary>
        public double R11Etalon { get; set; }
        public double R12Etalon { get; set; }
        public double R2Etalon { get; set; }
        public double R3Etalon { get; set; }
        public double R4Etalon { get; set; }
        public double R5Etalon { get; set; }
        public double R6Etalon { get; set; }
        public double R7Etalon { get; set; }
        public double R8Etalon { get; set; }
        public double tbrR11Etalon { get; set; }
        public double tbrR12Etalon { get; set; }
        public double tbrR2Etalon { get; set; }
        public double tbrR3Etalon { get; set; }
        public double tbrR4Etalon { get; set; }
        public double tbrR5Etalon { get; set; }

        public double RopDefault { get; set; }

        /// <summary>
        /// DR1Default to DR8Default parallel the eight DR keys and start at 0.
        /// </summary>
        public double DR1Default { get; set; }
        public double DR2Default { get; set; }
        public double DR3Default { get; set; }
        public double DR4Default { get; set; }
        public double DR5Default { get; set; }
        public double DR6Default { get; set; }
        public double DR7Default { get; set; }
        public double DR8Default { get; set; }

        // Калибровка J
        public string EtalonsJ { get; set; }

        /// <summary>
        /// EtalonsJ above has no initializer, so unlike Etalons it is null until set.
        /// </summary>
        public double J11Etalon { get; set; }
        public double J12Etalon { get; set; }
        public double J21Etalon { get; set; }
        public double J22Etalon { get; set; }
        public double J31Etalon { get; set; }
        public double J32Etalon { get; set; }
        public double J41Etalon { get; set; }
        public double J42Etalon { get; set; }
        public double J51Etalon { get; set; }
        public double J52Etalon { get; set; }

        /// <summary>
        /// Only the J1 and J2 pairs have tbr counterparts.
        /// </summary>
        public double tbrJ11Etalon { get; set; }
        public double tbrJ12Etalon { get; set; }
        public double tbrJ21Etalon { get; set; }
        public double tbrJ22Etalon { get; set; }

        #endregion

        /// <summary>
        /// Returns true without reading any property, whatever the termo settings hold.
        /// </summary>
        public bool IsTermoValid()
        {
            return true;
        }
        
        /// <summary>
        /// A public field rather than a property, with a default of 5.
        /// </summary>
        public int NumberDigitsAfterDecimalPoint = 5;
    }
}
