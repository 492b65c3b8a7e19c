/*
 * Holds the identity, status and readings of one gas sensor and turns raw 16-bit register values
 * into display values. evo_sensor keeps raw fields such as firmware version, device type and gas,
 * pressure and temperature counts. Setting device_type_native or gas_unit_native derives the model
 * code and labels, or the unit and decimal scale, and the get_ methods multiply raw counts by that
 * scale. state wraps a 16-bit status word and exposes each bit as a flag. monitor_data collects
 * time series and, for gas concentration, builds averages over blocks of 4, 16 and up to 4096
 * samples; get_sensor_conc_performance returns the coarsest series that still has enough points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace prinoRo._0600_classes
{
    /// <summary>
    /// One sensor. Derived values depend on the order of assignment: firmware_version and
    /// connect_board_available must be set before device_type_native, and gas_unit_native before
    /// any scaled get_ value is read.
    /// </summary>
    class evo_sensor
    {
        #region native properties

        /// <summary>
        /// Bus address of the sensor, kept as given; nothing in this class reads it.
        /// </summary>
        public byte slave_id { set; get; }
        public string serial_no { set; get; }           // Seriennummer _ ohne Slaves
        public string firmware_version { set; get; }        // Firmware-Version _ ohne Slaves
        /// <summary>
        /// The three _connect fields describe the attached board, next to the sensor's own
        /// serial_no and firmware_version.
        /// </summary>
        public string serial_no_connect { set; get; }        // Seriennummer 
        public string product_code_connect { set; get; }        // Produktcode
        public string firmware_version_connect { set; get; }        // Firmware-Version
        private string _device_type_native = "";
        /// <summary>
        /// Raw device type string. Its setter also computes device_type_code and both label strings
        /// from the prefix and firmware_version.
        /// </summary>
        public string device_type_native
        {
            get
            {
                return _device_type_native;
            }
            set
            {
                _device_type_native = value;
                // The derived fields are cleared first, so any type or firmware that matches no
                // branch below leaves all three as empty strings.
                device_type_code = "";
                device_type_string_0 = "";
                device_type_string_1 = "";

                try
                {
                    // Parse check only. If firmware_version is not an invariant-culture number,
                    // for example "4,1", the setter returns here with the derived fields still
                    // empty.
                    System.Convert.ToSingle(firmware_version, CultureInfo.InvariantCulture);
                }
                catch(Exception e)
                {
                    return;
                }
                // The "SM" family, with "SMF" excluded because it has its own branch below. value
                // must not be null, since StartsWith is called on it.
                if(value.StartsWith("SM") && !value.StartsWith("SMF"))
                {
                    // Firmware 4.x, that is 4 <= version < 5, selects the smartMODUL generation.
                    // connect_board_available then picks C2 over B1.
                    if (System.Convert.ToDouble(firmware_version, CultureInfo.InvariantCulture) < 5 && System.Convert.ToDouble(firmware_version, CultureInfo.InvariantCulture) >= 4)
                    {
                        if (connect_board_available)
                        {
                            device_type_code = "C2";
                            device_type_string_0 = "smartMODUL";
                            device_type_string_1 = "CONNECT2";
                        }
                        else
                        {
                            device_type_code = "B1";
                            device_type_string_0 = "smartMODUL";
                            device_type_string_1 = "BASIC";
                        }
                    }

                    // Firmware 5.x selects the EVO generation. Example: "SM-CO" with firmware
                    // "5.10" and no connect board gives "B3", "BASIC", "EVO".
                    if (System.Convert.ToSingle(firmware_version, CultureInfo.InvariantCulture) < 6 && System.Convert.ToSingle(firmware_version, CultureInfo.InvariantCulture) >= 5)
                    {
                        if (connect_board_available)
                        {
                            device_type_code = "C4";
                            device_type_string_0 = "BASIC";
                            device_type_string_1 = "EVO";
                        }
                        else
                        {
                            device_type_code = "B3";
                            device_type_string_0 = "BASIC";
                            device_type_string_1 = "EVO";
                        }
                    }
                }
                // Flow variant. Example: "SMF-CH4" with firmware "5.02" and
                // connect_board_available true gives "P4", "FLOW", "EVO"; with firmware "4.3" and
                // no board it gives "F1", "smartMODUL", "FLOW".
                if(value.StartsWith("SMF"))
                {
                    if (System.Convert.ToSingle(firmware_version, CultureInfo.InvariantCulture) < 5 && System.Convert.ToSingle(firmware_version, CultureInfo.InvariantCulture) >= 4)
                    {
                        if (connect_board_available)
                        {
                            device_type_code = "P2";
                            device_type_string_0 = "smartMODUL";
                            device_type_string_1 = "PREMIUM2";
                        }
                        else
                        {
                            device_type_code = "F1";
                            device_type_string_0 = "smartMODUL";
                            device_type_string_1 = "FLOW";
                        }
                    }
                    if (System.Convert.ToSingle(firmware_version, CultureInfo.InvariantCulture) < 6 && System.Convert.ToSingle(firmware_version, CultureInfo.InvariantCulture) >= 5)
                    {
                        if (connect_board_available)
                        {
                            device_type_code = "P4";
                            device_type_string_0 = "FLOW";
                            device_type_string_1 = "EVO";
                        }
                        else
                        {
                            device_type_code = "F3";
                            device_type_string_0 = "FLOW";
                            device_type_string_1 = "EVO";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Read only inside the device_type_native setter, so changing it later does not refresh
        /// device_type_code until device_type_native is assigned again.
        /// </summary>
        public bool connect_board_available { set; get; }
        /// <summary>
        /// Outputs of the device_type_native setter. They are overwritten on every assignment to
        /// that property.
        /// </summary>
        public string device_type_code { set; get; }
        public string device_type_string_0 { set; get; }
        public string device_type_string_1 { set; get; }


        #region Auswertung
        /// <summary>
        /// Strips the model prefix from the trimmed device type to leave a gas label. Example:
        /// "SM-CO" becomes "-CO", then "CO". "SMB 2" becomes "broadband R 2".
        /// </summary>
        public string get_gas_name()
        {
            string device_type_native_local = device_type_native.Trim();
            // "SMF" and "SMB" are excluded here so each prefix is handled only by its own branch.
            // String.Replace removes every occurrence of "SM" and "-" in the string, not only the
            // leading one.
            if (device_type_native_local.StartsWith("SM") && !device_type_native_local.StartsWith("SMF") && !device_type_native_local.StartsWith("SMB"))
            {
                device_type_native_local = device_type_native_local.Replace("SM", "");
                device_type_native_local = device_type_native_local.TrimStart();
                device_type_native_local = device_type_native_local.Replace("-", "");
            }
            if (device_type_native_local.StartsWith("SMF"))
            {
                device_type_native_local = device_type_native_local.Replace("SMF", "");
                device_type_native_local = device_type_native_local.TrimStart();
                device_type_native_local = device_type_native_local.Replace("-", "");
            }
            if (device_type_native_local.StartsWith("SMB"))
            {
                device_type_native_local = device_type_native_local.Replace("SMB", "broadband R");
                device_type_native_local = device_type_native_local.TrimStart();
            }
            return device_type_native_local;
        }

        private short _gas_unit_native;
        /// <summary>
        /// Unit code from the device. Its setter sets the unit text, the multiplier applied to raw
        /// counts and the number of decimals for display.
        /// </summary>
        public short gas_unit_native { 
            get {
                return _gas_unit_native;
            } 
            set {
                _gas_unit_native = value;
                // Example: code 5 with a raw concentration of 1234 gives a scale of 0.01, so 12.34
                // with 2 decimals in "Vol%".
                switch (value)
                {
                    case 0: // none
                        gas_decimal_place = 1;
                        gas_decimal_place_count = 0;
                        gas_unit = "none";
                        break;
                    case 1: // ppm 100.00
                        gas_decimal_place = 0.01;
                        gas_decimal_place_count = 2;
                        gas_unit = "ppm";
                        break;
                    case 2: // ppm 100.0
                        gas_decimal_place = 0.1;
                        gas_decimal_place_count = 1;
                        gas_unit = "ppm";
                        break;
                    case 3: // ppm 100
                        gas_decimal_place = 1;
                        gas_decimal_place_count = 0;
                        gas_unit = "ppm";
                        break;
                    case 4: // Vol% 100.000
                        gas_decimal_place = 0.001;
                        gas_decimal_place_count = 3;
                        gas_unit = "Vol%";
                        break;
                    case 5: // Vol% 100.00
                        gas_decimal_place = 0.01;
                        gas_decimal_place_count = 2;
                        gas_unit = "Vol%";
                        break;
                    case 6: // Vol% 100.0
                        gas_decimal_place = 0.1;
                        gas_decimal_place_count = 1;
                        gas_unit = "Vol%";
                        break;
                    case 7: // %UEG 100.00
                        gas_decimal_place = 0.01;
                        gas_decimal_place_count = 2;
                        gas_unit = "%UEG";
                        break;
                    case 8: // %UEG 100.0
                        gas_decimal_place = 0.1;
                        gas_decimal_place_count = 1;
                        gas_unit = "%UEG";
                        break;
                    // Any code outside 0 to 8 falls back to no unit and a scale of 1, so raw
                    // counts are shown unchanged.
                    default:
                        gas_decimal_place = 1;
                        gas_decimal_place_count = 0;
                        gas_unit = "none";
                        break;
                }
            }
        }
        public int gas_decimal_place_count { set; get; }
        /// <summary>
        /// Stays 0.0 until gas_unit_native is first assigned, because the constructor does not set
        /// it. Until then every scaled gas value reads 0.
        /// </summary>
        public double gas_decimal_place { set; get; }
        public string gas_unit { set; get; }

        /// <summary>
        /// Signed 16-bit raw counts. The concentration values are scaled by gas_decimal_place when
        /// read.
        /// </summary>
        public short gas_concentration_value_native { set; get; }
        public short connect_gas_concentration_value_native { set; get; }
        public short connect_pressure_value_native { set; get; }
        public double get_gas_concentration_value()
        {
            return this.gas_concentration_value_native * gas_decimal_place;
        }
        /// <summary>
        /// Uses the sensor's own gas scale, so the connect board's concentration is read in the
        /// same unit as the sensor's.
        /// </summary>
        public double get_connect_gas_concentration_value()
        {
            return this.connect_gas_concentration_value_native * gas_decimal_place;
        }
        /// <summary>
        /// Returned as the raw count, with no scaling applied.
        /// </summary>
        public double get_connect_pressure_value()
        {
            return this.connect_pressure_value_native;
        }

        public short gas_full_scale_native { set; get; }
        public double get_gas_full_scale()
        {
            return this.gas_full_scale_native * gas_decimal_place;
        }


        public string temperature_unit { set; get; }
        public short temperature_value_native { set; get; }
        /// <summary>
        /// Raw count in tenths of a degree. Example: 235 gives about 23.5. The product is computed
        /// in float precision and then widened to double.
        /// </summary>
        public double get_temperature_value()
        {
            return this.temperature_value_native * 0.1f;
        }

        /// <summary>
        /// Status word of the sensor. It is replaced as a whole object, so any holder of the old
        /// instance keeps the old bits.
        /// </summary>
        public state state {set; get;}        



        #endregion
        #endregion

        /// <summary>
        /// Starts with the board marked absent and the unit "°C". Model fields and the gas scale
        /// stay unset until their source properties are assigned.
        /// </summary>
        public evo_sensor()
        {
            serial_no = "00-0000-000";
            connect_board_available = false;
            temperature_unit = "°C";

            this.monitor_data = new monitor_data();
            this.state = new state();
            gas_decimal_place_count = 0;
        }
        /// <summary>
        /// Time series for this sensor, created empty in the constructor.
        /// </summary>
        public monitor_data monitor_data { set; get; }
    }

    /// <summary>
    /// Wraps the 16-bit status word state_native. Every flag property reads or writes one bit of
    /// it, so all views stay consistent with the single stored value.
    /// </summary>
    public class state
    {
        public int com_return_value { set; get; }

        public state()
        {
            state_native = 0;
        }

        /// <summary>
        /// The only stored state. state_bits and every flag are computed from this value or written
        /// back into it.
        /// </summary>
        public UInt16 state_native { get; set; }

        /// <summary>
        /// state_bits auf Basis des ushort 'state_native'
        /// </summary>
        public BitArray state_bits
        {
            get 
            {
                // The ushort is widened to one int, so the array has 32 bits and bits 16 to 31 are
                // always false.
                return new BitArray(new int[] { state_native });
            }
            set
            {
                // Bits 0 to 15 are stored in state_native; bits missing from a shorter array are
                // cleared.
                for (int i = 0; i < 16; i++)
                {
                    set_state_bit(i, i < value.Length && value[i]);
                }
            }
        }

        /// <summary>
        /// Sets or clears one bit without touching the others. Example: index 3 set on 0x0001 gives
        /// 0x0009; clearing index 0 on 0x0009 gives 0x0008.
        /// </summary>
        private void set_state_bit(int index, bool value)
        {
            if (value)
            {
                state_native = (UInt16)(state_native | (1 << index));
            }
            else
            {
                // ~(1 << index) is computed as an int with its upper bits set, and the cast back
                // to UInt16 drops those bits.
                state_native = (UInt16)(state_native & ~(1 << index));
            }
        }


        // state 0: set by: test (via pushbuttons), test_co, test_h2s...),  used: in excel (=within this programm not used)
        // true => Testheizelemente einschalten
        public bool state_00_test_flag
        {
            get
            {
                // Each flag getter rebuilds a BitArray from state_native, so it always reflects
                // the latest word, including one written through state_native directly.
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[0];
            }
            set
            {
                set_state_bit(0, value);
            }
        }

        // state 1: set by: HP, FP und CO nach kalibration und EEPROM format, used: prohibits: measuring, ext_output, calibration
        // true => Aufwärmphase
        public bool state_01_warmup_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[1];
            }
            set
            {
                set_state_bit(1, value);

            }
        }

        // state 2: set by: error handling, transmitted: near temperature, used:  
        // true =>  diverse interne Systemfehler unspezifisch aufgetreten
        public bool state_02_sys_err
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[2];
            }
            set
            {
                set_state_bit(2, value);
            }
        }

        // state 3: set by: HP, EXT_input, HP_test, used:  
        // true => Alarm aktiv
        public bool state_03_alarm_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[3];
            }
            set
            {
                set_state_bit(3, value);
            }
        }

        // state 4: set by: FP, used: FP
        // true => Warnung aktiv
        public bool state_04_warn_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[4];
            }
            set
            {
                set_state_bit(4, value);
            }
        }

        // state 5: set by: HP, FP und CO nach kalibration und EEPROM format, used: calculation, ext_output, calibration 
        // true =>Kalibration vorgenommen, noch nie wurden z.B. nach einem Änderung der Warnschwelle im Menü oder nach Kalibration ein geschrieben)
        public bool state_05_startup_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[5];
            }
            set
            {
                set_state_bit(5, value);
            }
        }

        // state 6: set by: near_temperature_warning and HP, FP und CO nach kalibration und EEPROM format, used: deactivates: messung, ext_output, calibration
        // true => Kryogene Bedingungen, Warnung und Alarm ausgeschaltet
        public bool state_06_korr_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[6];
            }
            set
            {
                set_state_bit(6, value);

            }
        }

        // state 7: set by:  used: 
        //  true => MW
        public bool state_07_mw_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[7];
            }
            set
            {
                set_state_bit(7, value);
            }
        }

        // state 8: set by:  used: 
        // true => Inc
        public bool state_08_inc_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[8];
            }
            set
            {
                set_state_bit(8, value);
            }
        }

        // state 9: set by: error_handling (test)), used: error handling, calibration
        // true =>FTP Flag zu hoch für die Biasspannung
        public bool state_09_ex_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[9];
            }
            set
            {
                set_state_bit(9, value);
            }
        }

        // state 10: set by: HP, EXT_input, HP_test, used:  
        // true => Tox Sensor defekt, nur für SM_UV
        public bool state_10_tox_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[10];
            }
            set
            {
                set_state_bit(10, value);
            }
        }

        /// <summary>
        /// Bits 11 to 15 follow the same pattern as the flags above: bit n of state_native is read
        /// and written through set_state_bit.
        /// </summary>
        public bool state_11_mw_activ_flag
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[11];
            }
            set
            {
                set_state_bit(11, value);
            }
        }

        public bool state_12_eeprom_error
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[12];
            }
            set
            {
                set_state_bit(12, value);
            }
        }

        public bool state_13_wdg_warn
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[13];
            }
            set
            {
                set_state_bit(13, value);
            }
        }

        public bool state_14_power_on
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[14];
            }
            set
            {
                set_state_bit(14, value);
            }
        }

        public bool state_15_reserved
        {
            get
            {
                BitArray state_bits_local = new BitArray(new int[] { state_native });
                return state_bits_local[15];
            }
            set
            {
                set_state_bit(15, value);
            }
        }
    }

    /// <summary>
    /// Time series storage. The public lists are filled independently, so keeping them
    /// index-aligned is left to whoever adds to them.
    /// </summary>
    public class monitor_data
    {
        public List<System.DateTime> date_time = new List<System.DateTime>();
        public List<double> sensor_conc = new List<double>();
        public List<double> sensor_temp = new List<double>();
        public List<double> connect_conc = new List<double>();
        public List<double> connect_press = new List<double>();
        /// <summary>
        /// Holds state objects as added by the caller. When the same instance is added repeatedly,
        /// all entries show its current bits.
        /// </summary>
        public List<state> state = new List<state>();
        /// <summary>
        /// Re-creates each public list, so a new instance always starts with empty series.
        /// </summary>
        public monitor_data()
        {
            this.state = new List<state>();
            date_time = new List<DateTime>();
            sensor_conc = new List<double>();
            sensor_temp = new List<double>();
            connect_conc = new List<double>();
            connect_press = new List<double>();
        }

        /// <summary>
        /// These lists hold means of 4, 16, 64 and so on raw samples. They are private and filled
        /// only by add_sensor_conc, so adding to sensor_conc directly skips the averaging.
        /// </summary>
        private List<double> sensor_conc_mean_4 = new List<double>();
        private List<double> sensor_conc_mean_16 = new List<double>();
        private List<double> sensor_conc_mean_64 = new List<double>();
        private List<double> sensor_conc_mean_256 = new List<double>();
        private List<double> sensor_conc_mean_1024 = new List<double>();
        private List<double> sensor_conc_mean_4096 = new List<double>();


        /// <summary>
        /// Appends a raw concentration and rolls it up into the averaging levels. Each level fires
        /// only when its own count reaches a multiple of 4, so blocks never overlap. Example: after
        /// 16 samples mean_4 holds 4 values and mean_16 holds 1; after 4096 samples mean_4096 holds
        /// 1.
        /// </summary>
        public void add_sensor_conc(double conc)
        {
            sensor_conc.Add(conc);

            // Fires on samples 4, 8, 12 and so on. The four newest raw values are exactly the
            // block that has just been completed.
            if (sensor_conc.Count >= 4 && (sensor_conc.Count % 4) == 0)
            {
                double temp = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Reads backwards from the last index, so i = 0 is the sample just added.
                    temp = temp + sensor_conc[(sensor_conc.Count - 1) - i];
                }
                temp = temp / 4;
                sensor_conc_mean_4.Add(temp);

                // Four means of four give the mean of 16 raw samples. Each deeper level repeats
                // this, multiplying the block size by 4.
                if (this.sensor_conc_mean_4.Count >= 4 && (this.sensor_conc_mean_4.Count % 4) == 0)
                {
                    temp = 0;
                    for (int x = 0; x < 4; x++)
                    {
                        temp = temp + sensor_conc_mean_4[(sensor_conc_mean_4.Count - 1) - x];
                    }
                    temp = temp / 4;
                    sensor_conc_mean_16.Add(temp);

                    if ((this.sensor_conc_mean_16.Count >= 4) && ((this.sensor_conc_mean_16.Count % 4) == 0))
                    {
                        temp = 0;
                        for (int x = 0; x < 4; x++)
                        {
                            temp = temp + this.sensor_conc_mean_16[(this.sensor_conc_mean_16.Count - 1) - x];
                        }
                        temp = temp / 4;
                        sensor_conc_mean_64.Add(temp);

                        if (sensor_conc_mean_64.Count >= 4 && (sensor_conc_mean_64.Count % 4) == 0)
                        {
                            temp = 0;
                            for (int x = 0; x < 4; x++)
                            {
                                temp = temp + sensor_conc_mean_64[(sensor_conc_mean_64.Count - 1) - x];
                            }
                            temp = temp / 4;
                            sensor_conc_mean_256.Add(temp);

                            if (sensor_conc_mean_256.Count >= 4 && (sensor_conc_mean_256.Count % 4) == 0)
                            {
                                temp = 0;
                                for (int x = 0; x < 4; x++)
                                {
                                    temp = temp + sensor_conc_mean_256[(sensor_conc_mean_256.Count - 1) - x];
                                }
                                temp = temp / 4;
                                sensor_conc_mean_1024.Add(temp);

                                if (sensor_conc_mean_1024.Count >= 4 && (sensor_conc_mean_1024.Count % 4) == 0)
                                {
                                    temp = 0;
                                    for (int x = 0; x < 4; x++)
                                    {
                                        temp = temp + sensor_conc_mean_1024[(sensor_conc_mean_1024.Count - 1) - x];
                                    }
                                    temp = temp / 4;
                                    // Deepest level. Nothing averages these values further, so the
                                    // sample count can keep growing without a new level.
                                    sensor_conc_mean_4096.Add(temp);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// bestimmt die Liste mit den höchsten Durchschnittswert der Messungen die vorhanden ist
        /// </summary>
        /// <param name="count">Anzahl der Messwerte die angezeigt werden soll</param>
        /// <returns>Liste mit den Messwerten der untersten Ebene</returns>
        public List<double> get_sensor_conc_performance(int count)
        {
            // Checked from coarsest to finest, so the most averaged series with at least count
            // entries wins. Example: 300 samples and count 50 give mean_4 with 75 entries, because
            // mean_16 has only 18. A count of 0 or less returns mean_4096, even when it is empty.
            if(sensor_conc_mean_4096.Count >= count)
            {
                return sensor_conc_mean_4096;
            }
            else if(sensor_conc_mean_1024.Count >= count)
            {
                return sensor_conc_mean_1024;
            }
            else if (sensor_conc_mean_256.Count >= count)
            {
                return sensor_conc_mean_256;
            }
            else if (sensor_conc_mean_64.Count >= count)
            {
                return sensor_conc_mean_64;
            }
            else if (sensor_conc_mean_16.Count >= count)
            {
                return sensor_conc_mean_16;
            }
            else if (sensor_conc_mean_4.Count >= count)
            {
                return sensor_conc_mean_4;
            }
            // Falls back to the raw series when no averaged level has enough entries. The list
            // itself is returned, so a caller that changes it changes this object's data.
            return this.sensor_conc;
        }
    }
}
