/*
 * Converts a double between units of one physical quantity, such as temperature, pressure, time,
 * energy, mass, force, length, area, volume, viscosity, mass or molar density, power and velocity.
 * Each quantity has an integer property code, passed as prop, and its own numbering of unit codes,
 * passed as from and to. Convert either turns the input into a pivot unit and then into the target
 * unit, or scales it by the ratio of two entries in a per-quantity factor table. The result is
 * written back through the ref parameter, and the bool return reports whether every code was
 * recognised.
 */
using System;
using System.Xml.Serialization;

namespace calnoVio.ioUnit
{
    //convert units between to, from properties
	public static class UnitConverter
	{
		/// <summary>
		/// Property codes (DELTA_T, TEMP, PRES and so on) select the case in Convert. Unit codes
		/// repeat across quantities, so DEGK, ATM, HR and BTU are all 0; a unit code only has
		/// meaning together with its property code.
		/// </summary>
		public const int DELTA_T = 15;

		/// <summary>
		/// TEMP converts absolute readings with offsets, while DELTA_T reuses the same four unit
		/// codes for temperature differences without offsets.
		/// </summary>
		public const int TEMP = 9;
		public const int DEGK = 0;
		public const int DEGC = 1;
		public const int DEGF = 2;
		public const int DEGR = 3;

		public const int PRES = 8;
		public const int ATM = 0;
		public const int BAR = 1;
		public const int DPSCM = 2;
		public const int FTH2O = 3;
		public const int GMPCM2 = 4;
		public const int INHG = 5;
		public const int INH2O = 6;
		public const int KGPCM2 = 7;
		public const int KPA = 8;
		public const int MPA = 9;
		public const int MMHG = 10;
		public const int PA = 11;
		public const int PSIA = 12;
		public const int PSIG = 13;
		public const int PSF = 14;
		public const int PDLSPFT2 = 15;
		public const int BARG = 16;
		public const int KPAG = 17;
		public const int MPAG = 18;
		public const int KGPCM2G = 19;
		public const int MBARA = 20;
		public const int MBARG = 21;
		public const int OZIN2A = 22;
		public const int OZIN2G = 23;

		public const int TIME = 10;
		public const int HR = 0;
		public const int MIN = 1;
		public const int SEC = 2;
		public const int DAY = 3;
		public const int WEEK = 4;
		public const int YEAR = 5;
		public const int MILLIS = 6;
		public const int MICROS = 7;

		public const int ENERGY = 3;
		public const int BTU = 0;
		public const int CAL = 1;
		public const int CM3BAR = 2;
		public const int CM3ATM = 3;
		public const int DYNECM = 4;
		public const int ERGS = 5;
		public const int FTLB = 6;
		public const int FT3PSIA = 7;
		public const int FTPDLS = 8;
		public const int HPHR = 9;
		public const int JOULES = 10;
		public const int KJ = 11;
		public const int KCAL = 12;
		public const int KWHR = 13;
		public const int M3PA = 14;
		public const int M3BAR = 15;
		public const int NM = 16;
		public const int KBTU = 17;
		public const int MMBTU = 18;
		public const int MEGAJ = 19;

		public const int MASS = 6;
		public const int DRAMST = 0;
		public const int DRAMSA = 1;
		public const int GRAINS = 2;
		public const int GRAMS = 3;
		public const int KGM = 4;
		public const int ONCT = 5;
		public const int ONCA = 6;
		public const int PENNYW = 7;
		public const int PDLS = 8;
		public const int LBMT = 9;
		public const int LBMA = 10;
		public const int SLUGS = 11;
		public const int TONSL = 12;
		public const int TONSM = 13;
		public const int TONSS = 14;
		/// <summary>
		/// Number of mass units; Convert rejects any mass code at or above this before it indexes
		/// MASSC.
		/// </summary>
		private const int MASSN = 15;

		/// <summary>
		/// Indexed by mass unit code; each entry is how many of that unit equal one LBMA (the entry
		/// at LBMA is 1.0). The table must stay in step with the code order from DRAMST to TONSS.
		/// </summary>
		private static readonly double[] MASSC = {
												 116.666,
												 256.0,
												 7000.0,
												 453.59237,
												 0.45359237,
												 14.58333,
												 16.0,
												 291.6666,
												 32.174,
												 1.215277,
												 1.0,
												 0.031081,
												 0.00044642857,
												 0.00045359237,
												 0.0005
												 };

		public const int FORCE = 4;
		public const int DYNES = 0;
		public const int GRAINSF = 1;
		public const int GRAMSF = 2;
		public const int KGSF = 3;
		public const int NEWTONSF = 4;
		public const int PDLSF = 5;
		public const int POUNDSF = 6;
		public const int KNEWTONSF = 7;
		public const int KPOUNDSF = 8;
		/// <summary>
		/// Bound for FORCE codes, equal to the length of FORCEC, so the range check keeps every
		/// index inside the table.
		/// </summary>
		private const int FORCEN = 9;

		/// <summary>
		/// Indexed by force unit code; each entry is the amount of that unit equal to one DYNES
		/// (1.0). For example, NEWTONSF is 1.0e-05, so one newton is 100000 dynes.
		/// </summary>
		private static readonly double[] FORCEC =
												{
												 1.0,
												 0.01573663,
												 0.001019716,
												 1.019716e-06,
												 1.0e-05,
												 7.2330138e-05,
												 2.248089e-06,
												 1.0e-08,
												 2.248089e-09
												 };

		/// <summary>
		/// AREA has no unit codes of its own: it takes the LENGTH codes and squares the LENGTHC
		/// ratio.
		/// </summary>
		public const int LENGTH = 5;
		public const int AREA = 0;
		public const int ANGSTROM = 0;
		public const int CM = 1;
		public const int CHAINSG = 2;
		public const int CHAINSR = 3;
		public const int DECIMET = 4;
		public const int DEKAMET = 5;
		public const int FATHOMS = 6;
		public const int FEET = 7;
		public const int FEETUS = 8;
		public const int FURLONGS = 9;
		public const int INCHES = 10;
		public const int KILOMET = 11;
		public const int LINKSG = 12;
		public const int LINKSR = 13;
		public const int MEGAMET = 14;
		public const int METERS = 15;
		public const int MICRONS = 16;
		public const int MILESB = 17;
		public const int MILESI = 18;
		public const int MILESS = 19;
		public const int MM = 20;
		public const int MMICRON = 21;
		public const int MILS = 22;
		public const int RODS = 23;
		public const int YARDS = 24;
		/// <summary>
		/// Bound shared by the LENGTH and AREA range checks; it matches the 25 entries of LENGTHC.
		/// </summary>
		private const int LENGTHN = 25;

        /// <summary>
        /// Indexed by length unit code; each entry is the amount of that unit in one METERS (1.0).
        /// FEET is 3.2808399 and MM is 1000.0.
        /// </summary>
        private static readonly double[] LENGTHC =
                {
                 1.0e+10,
                 100.0,
                 0.049709695,
                 0.032808399,
                 10.0,
                 0.1,
                 0.54680665,
                 3.2808399,
                 3.280833,
                 0.0049709695,
                 39.370079,
                 0.001,
                 4.9709695,
                 3.2808399,
                 1.0e-06,
                 1.0,
                 1.0e+06,
                 0.00053961182,
                 0.0005399568,
                 0.00062137119,
                 1000.0,
                 1000000000.0,
                 39370.079,
                 0.19883878,
                 1.0936133
                 };

        /// <summary>
        /// Indexed by volume unit code; Convert cubes the ratio of two entries, so each entry is a
        /// linear factor whose cube gives the amount of that unit in one CMETERS (entry 21, value
        /// 1). LITERS is 10, and 10 cubed gives 1000 liters per cubic meter. Entries 6 to 30 repeat
        /// the LENGTHC values in the same order as the cubed length codes.
        /// </summary>
        private static readonly double[] VOLUMEC =
            {
                 0.093244325,
                 1.828184071,
                 2.052643032,
                 2.031696229,
                 3.018265235,
                 3.050178006,
                 10000000000,
                 100,
                 0.049709695,
                 0.032808399,
                 10,
                 0.1,
                 0.54680665,
                 3.280839900,
                 3.280833000,
                 0.0049709695,
                 39.370079000,
                 0.001,
                 4.9709695000,
                 3.2808399000,
                 0.0000010000,
                 1,
                 1000000,
                 0.00053961182,
                 0.0005399568000,
                 0.00062137119,
                 1000,
                 1000000000,
                 39370.079000,
                 0.19883878000,
                 1.0936133000,
                 6.0365308350,
                 6.4164619340,
                 6.1003560180,
                 1.612558359e+00,
                 1e+01,
                 1.283292387e+01,
                 1.0185498420e+01,
                 1.84591851257504
            };

        public const int VOLUME = 13;
		public const int ACRFEET = 0;
		public const int BARRELB = 1;
		public const int BARRELUD = 2;
		public const int BARRELUL = 3;
		public const int BUSHELSB = 4;
		public const int BUSHELSU = 5;
		public const int CANGSTROM = 6;
		public const int CCM = 7;
		public const int CCHAINSG = 8;
		public const int CCHAINSR = 9;
		public const int CDECIMET = 10;
		public const int CDEKAMET = 11;
		public const int CFATHOMS = 12;
		public const int CFEET = 13;
		public const int CFEETUS = 14;
		public const int CFURLONGS = 15;
		public const int CINCHES = 16;
		public const int CKILOMET = 17;
		public const int CLINKSG = 18;
		public const int CLINKSR = 19;
		public const int CMEGAMET = 20;
		public const int CMETERS = 21;
		public const int CMICRONS = 22;
		public const int CMILESB = 23;
		public const int CMILESI = 24;
		public const int CMILESS = 25;
		public const int CMM = 26;
		public const int CMMICRON = 27;
		public const int CMILS = 28;
		public const int CRODS = 29;
		public const int CYARDS = 30;
		public const int GALBRIT = 31;
		public const int GALUSL = 32;
		public const int GALUSD = 33;
		public const int HOGSHEAD = 34;
		public const int LITERS = 35;
		public const int PINTSUL = 36;
		public const int QUARTSUL = 37;
		public const int BARRELUSOIL = 38;

        /// <summary>
        /// Bound for VOLUME codes; it equals the 39 entries of VOLUMEC.
        /// </summary>
        private const int VOLUMEN = 39;

		public const int VISCOSITY = 12;
		public const int CENTIPOISE = 0;
		public const int KGPMHR = 1;
		public const int MICROPOISE = 2;
		public const int NSECPM2 = 3;
		public const int LBPFTSEC = 4;
		public const int LBPFTHR = 5;
		public const int LBFSECPFT2 = 6;
		public const int PDLSECPFT2 = 7;
		public const int POISE = 8;

		private const int VISCN = 9;
        
        /// <summary>
        /// Indexed by viscosity unit code; each entry is the amount of that unit equal to one
        /// LBPFTSEC (1.0). CENTIPOISE is 1488.095.
        /// </summary>
        private static readonly double[] VISCC =
            {
             1488.095,
             5357.143,
             1.488095E+07,
             1.488095,
             1.0,
             3601.19,
             0.03108631,
             1,
             14.88095
            };

		public const int DENMASS = 1;
		public const int DRPIN3 = 0;
		public const int GMPCM3 = 1;
		public const int GMPIN3 = 2;
		public const int KGPM3 = 3;
		public const int KGPFT3 = 4;
		public const int KGPGAL = 5;
		public const int KGPLIT = 6;
		public const int OZPGAL = 7;
		public const int OZPIN3 = 8;
		public const int OZPFT3 = 9;
		public const int LBPYD3 = 10;
		public const int LBPFT3 = 11;
		public const int LBPM3 = 12;
		public const int LBPIN3 = 13;
		public const int LBPGAL = 14;
		public const int LBPLIT = 15;
		private const int DENMASSN = 16;

        /// <summary>
        /// Indexed by mass-density unit code; each entry is the amount of that unit equal to one
        /// LBPFT3 (1.0). KGPM3 is 16.01834.
        /// </summary>
        private static readonly double[] DENMASSC =
            {                 
             1.481478000000E-01,
             1.601834000000E-02,
             2.624973000000E-01,
             16.01834,
             0.4535928,
             6.063645000000E-02,
             1.601834000000E-02,
             2.138884,
             9.259240000000E-03,
             16.0,
             27,
             1.0,
             35.31435,
             5.787025000000E-04,
             1.336802000000E-01,
             3.531434000000E-02
             };
            
        
		public const int DENMOL = 2;
		public const int GMMPLIT = 0;
		public const int GMMPCM3 = 1;
		public const int GMMPFT3 = 2;
		public const int KGMPGAL = 3;
		public const int KGMPYD3 = 4;
		public const int KGMPM3 = 5;
		public const int KGMPBRL = 6;
		public const int KGMPLIT = 7;
		public const int LBMPFT3 = 8;
		public const int LBMPLIT = 9;
		public const int LBMPGAL = 10;
		public const int LBMPYD3 = 11;
		public const int LBMPBRL = 12;
		private const int DENMOLN = 13;

        /// <summary>
        /// Indexed by molar-density unit code; each entry is the amount of that unit equal to one
        /// LBMPFT3 (entry 8, value 1). KGMPM3 is 16.01834.
        /// </summary>
        private static readonly double[] DENMOLC =
            {
             16.01834,
             1.601834000000E-02,
             453.5916,
             6.063645000000E-02,
             12.24701,
             16.01834,
             2.546723,
             1.601834000000E-02,
             1,
             3.531434000000E-02,
             1.336802000000E-01,
             27,
             5.61457
            };

		public const int POWER = 7;
		public const int BTUPSEC = 0;
		public const int CALPSEC = 1;
		public const int ERGPSEC = 2;
		public const int FTLBFPSEC = 3;
		public const int HPBRIT = 4;
		public const int HPMETRIC = 5;
		public const int JOULPSEC = 6;
		public const int KCALPHR = 7;
		public const int KJPHR = 8;
		public const int KWATT = 9;
		public const int KBTUPHR = 10;
		public const int MMBTUHR = 11;
		public const int BTUHR = 12;
		public const int MEGAW = 13;
		private const int POWERN = 14;

        /// <summary>
        /// Indexed by power unit code; each entry is the amount of that unit equal to one CALPSEC
        /// (1). JOULPSEC is 4.184.
        /// </summary>
        private static readonly double[] POWERC =
            {
             3.96832000000E-03,
             1,
             4.183986E+07,
             3.087357,
             5.61337600000E-03,
             5.69140300000E-03,
             4.184,
             3.6,
             15.06237,
             4.184E-03,
             1.428604000000E-02,
             1.428604000000E-05,
             1.428604E+01,
             4.184E-06
            };

		public const int VELOCITY = 11;
		public const int CMPSEC = 0;
		public const int FTPSEC = 1;
		public const int FTPMIN = 2;
		public const int INPSEC = 3;
		public const int KMPHR = 4;
		public const int MPS = 5;
		public const int MPM = 6;
		public const int MPH = 7;
		public const int YDPMIN = 8;
		private const int VELOCN = 9;

        /// <summary>
        /// Indexed by velocity unit code; each entry is the amount of that unit equal to one FTPSEC
        /// (1). FTPMIN is 60.
        /// </summary>
        private static readonly double[] VELOCC =
            {
             30.48006,
             1,
             60,
             12,
             1.097282000000E+00,
             3.048006000000E-01,
             1.828807000000E+01,
             6.818182000000E-01,
             2.000000000000E+01
            };

		/// <summary>
		/// Converts value in place from unit from to unit to within quantity prop, and returns
		/// false when prop, from or to is not recognised. Table-driven quantities check both codes
		/// before touching value, so a rejected code leaves value unchanged. In the switch-based
		/// quantities (DELTA_T, TEMP, PRES, TIME, ENERGY) an unknown from leaves x at 0, and a
		/// valid to then still writes into value, so callers should check the return before using
		/// value.
		/// </summary>
		public static bool Convert(int prop, int from, int to, ref double value)
		{
			bool result = false;
			double x = 0;
			double factor = 0.0;
			// Stays 0 unless some branch reaches a default or fails a range check and sets it to
			// -1. The return value is computed from it at the end.
			int status = 0;

			switch(prop)
			{
				case DELTA_T:
					// Differences carry no zero offset, so only the degree size matters: DEGK and
					// DEGC share one size, and DEGF and DEGR share another that is 1/1.8 of it.
					// For example, an 18 degree DEGF difference becomes x = 10, and converting to
					// DEGC gives 10.
					switch(from) //make it work for relative temperatures only
					{
						case DEGK:
							x = value;
							break;
						case DEGR:
						case DEGF:
							x = value / 1.8; //make sure to divide
							break;
						case DEGC:
							x = value;
							break;
						default:
							status = -1;
							break;
					}
					switch(to)
					{
						case DEGK:
							value = x;
							break;
						case DEGR:
						case DEGF:
							value = 1.8 * x;
							break;
						case DEGC:
							value = x;
							break;
						default:
							status = -1;
							break;
					}

					break;
				// Kelvin is the pivot. For example, 212 DEGF gives x = (212 + 459.67) / 1.8 =
				// 373.15, and converting to DEGC gives 373.15 - 273.15 = 100.
				case TEMP:
					switch(from)
					{
						case DEGK:
							x = value;
							break;
						case DEGR:
							x = value/1.8;
							break;
						case DEGF:
							x = (value + 459.67)/1.8;
							break;
						case DEGC:
							x = value + 273.15;
							break;
						default:
							status = -1;
							break;
					}
					switch(to)
					{
						case DEGK:
							value = x;
							break;
						case DEGR:
							value = 1.8 * x;
							break;
						case DEGF:
							value = 1.8 * x - 459.67;
							break;
						case DEGC:
							value = x - 273.15;
							break;
						default:
							status = -1;
							break;
					}

					break;
				// Atmospheres are the pivot: each from case divides by that unit's value of one
				// atmosphere, and the matching to case multiplies by it. The gauge units (PSIG,
				// BARG, KPAG, MPAG, KGPCM2G, MBARG, OZIN2G) first add one atmosphere in their own
				// scale, which makes them absolute.
				case PRES:
					switch(from)
					{
						case ATM:
							x = value;
							break;
						case GMPCM2:
							x = value / 1033.3;
							break;
						case KGPCM2:
							x = value / 1.0333;
							break;
						case PSF:
							x = value / 2116.224;
							break;
						case PA:
							x = value / 101325.0274;
							break;
						case KPA:
							x = value / 101.3250274;
							break;
						case MPA:
							x = value / 0.1013250274;
							break;
						case MMHG:
							x = value / 760.0;
							break;
						case BAR:
							// Here 0.986923 is the number of atmospheres in one bar, so bar
							// multiplies on the way in and divides on the way out, unlike most
							// other units.
							x = value * 0.986923;
							break;
						case PSIA:
							x = value / 14.6959488;
							break;
						case PSIG:
							// For example, 0 PSIG gives x = 14.6959488 / 14.6959488 = 1 atm, and
							// converting to KPA gives 101.3250274.
							x = (value + 14.6959488) / 14.6959488;
							break;
						case INHG:
							x = value / 29.9213;
							break;
						case FTH2O:
							x = value / 33.8995;
							break;
						case INH2O:
							x = value / 406.8;
							break;
						case DPSCM:
							x = value / 1.0133E+06;
							break;
						case PDLSPFT2:
							x = value / 68087.0;
							break;
						case BARG:
							x = (value + 1.013250274) * 0.986923;
							break;
						case KPAG:
							x = (value + 101.3250274) / 101.3250274;
							break;
						case MPAG:
							x = (value + 0.1013250274) / 0.1013250274;
							break;
						case KGPCM2G:
							x = (value + 1.0333) / 1.0333;
							break;
						case MBARA:
							x = (value / 1000.0) * 0.986923;
							break;
						case MBARG:
							// Millibar is first scaled to bar by dividing by 1000. One atmosphere
							// expressed in bar is then added before the bar-to-atm factor is
							// applied.
							x = (value / 1000.0 + 1.013250274) * 0.986923;
							break;
						case OZIN2A:
							x = value * 0.004252875;
							break;
						case OZIN2G:
							// x is already in atmospheres after scaling, so the gauge offset here
							// is a plain 1.0 and not a value in ounce units.
							x = value * 0.004252875 + 1.0;
							break;
						default:
							status = -1;
							break;
					}
					// Each case inverts the matching from case. Gauge targets subtract one
					// atmosphere in their own scale after scaling, so 1 atm comes out as 0 gauge.
					switch(to)
					{
						case ATM:
							value = x;
							break;
						case GMPCM2:
							value = x * 1033.3;
							break;
						case KGPCM2:
							value = x * 1.0333;
							break;
						case PSF:
							value = x * 2116.224;
							break;
						case PA:
							value = x * 101325.0274;
							break;
						case KPA:
							value = x * 101.3250274;
							break;
						case MPA:
							value = x * 0.1013250274;
							break;
						case MMHG:
							value = x * 760.0;
							break;
						case BAR:
							value = x / 0.986923;
							break;
						case PSIA:
							value = x * 14.6959488;
							break;
						case PSIG:
							value = 14.6959488 * x - 14.6959488;
							break;
						case INHG:
							value = x * 29.9213;
							break;
						case FTH2O:
							value = x * 33.8995;
							break;
						case INH2O:
							value = x * 406.8;
							break;
						case DPSCM:
							value = x * 1.0133E+06;
							break;
						case PDLSPFT2:
							value = x * 68087.0;
							break;
						case BARG:
							value = x / 0.986923 - 1.013250274;
							break;
						case KPAG:
							value = x * 101.3250274 - 101.3250274;
							break;
						case MPAG:
							value = x * 0.1013250274 - 0.1013250274;
							break;
						case KGPCM2G:
							value = x * 1.0333 - 1.0333;
							break;
						case MBARA:
							value = (x * 1000.0) / 0.986923;
							break;
						case MBARG:
							// Inverse of the MBARG input: atm to bar, subtract one atmosphere in
							// bar, then scale up to millibar.
							value = (x / 0.986923 - 1.013250274) * 1000.0;
							break;
						case OZIN2A:
							value = x / 0.004252875;
							break;
						case OZIN2G:
							value = (x - 1.0) / 0.004252875;
							break;
						default:
							status = -1;
							break;
					}


					break;
				// Hours are the pivot. For example, 2 DAY gives x = 48 hours, and converting to
				// MIN gives 48 * 60 = 2880. A YEAR is counted as 8760 hours.
				case TIME:
					switch(from)
					{
						case HR:
							x = value;
							break;
						case MIN:
							x = value / 60.0;
							break;
						case SEC:
							x = value / 3600.0;
							break;
						case DAY:
							x = value * 24.0;
							break;
						case WEEK:
							x = value * 168.0;
							break;
						case YEAR:
							x = value * 8760.0;
							break;
						case MILLIS:
							x = value / 3600000.0;
							break;
						case MICROS:
							x = value / 3600000000.0;
							break;
						default:
							status = -1;
							break;
					}
					switch(to)
					{
						case HR:
							value = x;
							break;
						case MIN:
							value = x * 60.0;
							break;
						case SEC:
							value = x * 3600.0;
							break;
						case DAY:
							value = x / 24.0;
							break;
						case WEEK:
							value = x / 168.0;
							break;
						case YEAR:
							value = x / 8760.0;
							break;
						case MILLIS:
							value = x * 3600000.0;
							break;
						case MICROS:
							value = x * 3600000000.0;
							break;
						default:
							status = -1;
							break;
					}

					break;
				// Joules are the pivot. Some units multiply into joules and others divide by a
				// per-joule factor, such as FTLB by 0.737562. For example, 1 KWHR gives x =
				// 3600000 J, and converting to KJ gives 3600.
				case ENERGY:
					switch(from)
					{
						case JOULES:
							x = value;
							break;
						case KJ:
							x = value * 1000.0;
							break;
						case BTU:
							x = value * 1054.35;
							break;
						case CAL:
							x = value * 4.184;
							break;
						case KCAL:
							x = value * 4184.0;
							break;
						case FTLB:
							x = value / 0.737562;
							break;
						case FT3PSIA:
							x = value / 0.00512197;
							break;
						case M3PA:
							x = value;
							break;
						case NM:
							x = value;
							break;
						case M3BAR:
							x = value * 100000.0;
							break;
						case CM3BAR:
							x = value / 10.0;
							break;
						case DYNECM:
							x = value / 10000000.0;
							break;
						case CM3ATM:
							x = value / 9.86293;
							break;
						case ERGS:
							x = value / 10000000.0;
							break;
						case FTPDLS:
							x = value / 23.73;
							break;
						case HPHR:
							x = value / 3.7251E-07;
							break;
						case KWHR:
							x = value * 3600000.0;
							break;
						case KBTU:
							x = value * 1054350;
							break;
						case MMBTU:
							x = value * 1054350000.0;
							break;
						case MEGAJ:
							x = value * 1000000.0;
							break;
						default:
							status = -1;
							break;
					}
					// Each case applies the inverse of the matching from case, so converting a
					// unit to itself returns the input up to rounding.
					switch(to)
					{
						case JOULES:
							value = x;
							break;
						case KJ:
							value = x / 1000.0;
							break;
						case BTU:
							value = x / 1054.35;
							break;
						case CAL:
							value = x / 4.184;
							break;
						case KCAL:
							value = x / 4184.0;
							break;
						case FTLB:
							value = x * 0.737562;
							break;
						case FT3PSIA:
							value = x * 0.00512197;
							break;
						case M3PA:
							value = x;
							break;
						case NM:
							value = x;
							break;
						case M3BAR:
							value = x / 100000.0;
							break;
						case CM3BAR:
							value = x * 10.0;
							break;
						case DYNECM:
							value = x * 10000000.0;
							break;
						case CM3ATM:
							value = x * 9.86293;
							break;
						case ERGS:
							value = x * 10000000.0;
							break;
						case FTPDLS:
							value = x * 23.73;
							break;
						case HPHR:
							value = x * 3.7251E-07;
							break;
						case KWHR:
							value = x / 3600000.0;
							break;
						case KBTU:
							value = x / 1054350.0;
							break;
						case MMBTU:
							value = x / 1054350000.0;
							break;
						case MEGAJ:
							value = x / 1000000.0;
							break;
						default:
							status = -1;
							break;
					}

					break;
				// The range check runs before any indexing of MASSC. A code outside 0 to 14 sets
				// status to -1 and leaves value as passed in.
				case MASS:
					if((from >= MASSN) ||
						(from < 0) ||
						(to >= MASSN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						// Since MASSC holds amounts per LBMA, value times MASSC[to] over
						// MASSC[from] goes through LBMA. For example, 1000 GRAMS to KGM gives 1000
						// * 0.45359237 / 453.59237 = 1.0.
						value = value * MASSC[to] / MASSC[from];
						factor  = (MASSC[to]/MASSC[from]);
					}

					break;
				case FORCE:
					if((from >= FORCEN) ||
						(from < 0) ||
						(to >= FORCEN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						// For example, 1 NEWTONSF to DYNES gives 1 * 1.0 / 1.0e-05 = 100000.
						value = value * FORCEC[to] / FORCEC[from];
						factor  = (FORCEC[to]/FORCEC[from]);
					}

					break;
				case LENGTH:
					if((from >= LENGTHN) ||
						(from < 0) ||
						(to >= LENGTHN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						// For example, from FEET to METERS the factor is 1.0 / 3.2808399, which is
						// about 0.3048, so 10 feet becomes about 3.048 meters.
						factor  = (LENGTHC[to]/LENGTHC[from]);
						value *= factor;
					}

					break;
				case AREA:
					if((from >= LENGTHN) ||
                       (from  < 0) ||
                       (to >= LENGTHN) ||
                       (to < 0))
                    {
                        status = -1;
                    }
                    else
                    {
                         // Area scales with the square of the length ratio. For example, 1 from
                         // METERS to FEET uses factor 3.2808399, giving about 10.7639 square feet.
                         factor = (LENGTHC[to] / LENGTHC[from]);
                         value = value * factor * factor;
                    }

                    break;
                case VOLUME:
                    if ((from >= VOLUMEN) ||
                        (from < 0) ||
                        (to >= VOLUMEN) ||
                        (to < 0))
                    {
                        status = -1;
                    }
                    else
                    {
                        // Volume scales with the cube of the VOLUMEC ratio. For example, 1 from
                        // CMETERS to LITERS uses factor 10 / 1, giving 1000; to CFEET it uses
                        // factor 3.2808399, giving about 35.3147.
                        factor = (VOLUMEC[to] / VOLUMEC[from]);
                         value = value * factor * factor * factor; 
                    }

                    break;
				case VISCOSITY:
					if((from >= VISCN) ||
						(from < 0) ||
						(to >= VISCN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						 // For example, 1 LBPFTSEC to CENTIPOISE gives factor 1488.095 / 1.0, so
						 // the result is 1488.095.
						 factor  = (VISCC[to]/VISCC[from]);
						 value *= factor;
					}

					break;
				case DENMASS:
					if((from >= DENMASSN) ||
						(from < 0) ||
						(to >= DENMASSN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						// For example, 1 LBPFT3 to KGPM3 gives factor 16.01834 / 1.0, so the
						// result is 16.01834.
						factor  = (DENMASSC[to]/DENMASSC[from]);
						value *= factor;
					}

					break;
				case DENMOL:
					if((from >= DENMOLN) ||
						(from < 0) ||
						(to >= DENMOLN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						// The ratio goes through LBMPFT3, whose entry is 1. For example, 1 LBMPFT3
						// to KGMPM3 gives 16.01834.
						factor  = (DENMOLC[to]/DENMOLC[from]);
						value *= factor;
					}

					break;
				case POWER:
					if((from >= POWERN) ||
						(from < 0) ||
						(to >= POWERN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						// The ratio goes through CALPSEC, whose entry is 1. For example, 1 CALPSEC
						// to JOULPSEC gives 4.184.
						factor  = (POWERC[to]/POWERC[from]);
						value *= factor;
					}

					break;
				case VELOCITY:
					if((from >= VELOCN) ||
						(from < 0) ||
						(to >= VELOCN) ||
						(to < 0))
					{
						status = -1;
					}
					else
					{
						// The ratio goes through FTPSEC, whose entry is 1. For example, 1 FTPSEC
						// to FTPMIN gives 60, and 1 FTPSEC to MPH gives about 0.6818.
						factor  = (VELOCC[to]/VELOCC[from]);
						value *= factor;
					}

					break;
				// An unrecognised property code reaches no conversion step, so value is returned
				// unchanged along with false.
				default:
					status = -1;
					break;

			}

			// Only the -1 status means failure. Any branch that never set status, including a
			// successful conversion, returns true.
			if(status == -1)
			{
				result = false;
			}
			else
			{
				result = true;
			}

			return result;

		}
	}
}
