/*
 * Defines read-only report models for a pressure vessel and its fire-case, jacket and tube-side
 * data. Each model takes a name and a shouldLoad flag from its constructor and passes them to
 * ReadonlyObject, and each reports the Key "vessel". Its properties carry Sc attributes that name
 * the stored fields. Vessel.AfterRead sets the global unit system to "flow", fills display slots
 * for titles, values and units according to VType, and then builds the relief-device lists by
 * walking the vessel's numbered pidlink entries in db. The jacket, tube and fire models are
 * created lazily the first time their Vessel property is read, and Notes and Comments are loaded
 * from db the same way.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model {
	/// <summary>
	/// Vessel record shown in a report, with the geometry display slots filled in and the relief
	/// devices reached through its piping links.
	/// </summary>
	public class Vessel : ReadonlyObject {

		/// <summary>
		/// Runs as a hook after the attributes are read; every branch below writes the
		/// GeoTitle/GeoData/GeoUnit slots from the values loaded by then.
		/// </summary>
		public override void AfterRead() {
			GeoUnit2 = "";
			// The unit system must be set on both UnitManager and UnitTool before reading the
			// length unit label and calling ToLen; otherwise the labels and numbers would come
			// from whatever system was active before. This changes shared global state.
			UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;
			// One length label goes to slots 1, 3 and 5; slot 2 stays unitless from the line above
			// and is cleared again wherever it holds a head type.
			string unit = UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH);
			GeoUnit1 = unit;
			GeoUnit3 = unit;
			GeoUnit5 = unit;
			// VType picks the layout: 0 shows three box dimensions, 2 a single diameter, 9 two
			// diameters plus head types, and any other value a length, one diameter and head
			// types.
			if (VType == 0) { // Rectangular
				GeoTitle1 = "Length";
				GeoTitle2 = "Width";
				GeoTitle3 = "Height";
				GeoTitle4 = "";
				// A value that is not valid or is negative becomes blank text and loses its unit
				// label, so the report shows an empty cell instead of a number.
				if (Length.NotValid || Length.SiVal < 0) {
					GeoData1 = "";
					GeoUnit1 = "";
				}
				else {
					// The SI value is converted to the display length unit and shown with two
					// decimals, so 1.5 becomes "1.50".
					GeoData1 = UnitTool.ToLen(Length.SiVal).ToString("0.00");
				}
				if (Width.NotValid || Width.SiVal < 0) {
					GeoData2 = "";
				}
				else {
					GeoData2 = UnitTool.ToLen(Width.SiVal).ToString("0.00");
				}
				if (Height.Val < 0) {
					GeoData3 = "";
					GeoUnit3 = "";
				}
				else {
					GeoData3 = UnitTool.ToLen(Height.SiVal).ToString("0.00");
				}
				// Rectangular vessels use no fourth slot; GeoData4 is cleared so that it is empty
				// rather than null.
				GeoData4 = "";
            }
            else if (VType == 2) { // Sphere
                // A sphere uses only slot 1; slots 2 to 4 are blanked, and their units are cleared
                // too where a unit slot exists.
                GeoTitle1 = "Inside Diameter";
                GeoTitle2 = "";
                GeoTitle3 = "";
                GeoTitle4 = "";
                if (ID.NotValid || ID.SiVal < 0) {
                    GeoData1 = "";
                    GeoUnit1 = "";
                }
                else {
                    GeoData1 = UnitTool.ToLen(ID.SiVal).ToString("0.00");
                }
                GeoData2 = "";
                GeoUnit2 = "";
                GeoData3 = "";
                GeoUnit3 = "";
                GeoData4 = "";
            }
            else if(VType == 9) {
                GeoTitle1 = "Straight Side Length";
                GeoTitle3 = "Inner Diameter (Bottom)";
                GeoTitle5 = "Inner Diameter (Top)";
                if (Length.NotValid || Length.SiVal < 0) {
                    GeoData1 = "";
                    GeoUnit1 = "";
                }
                else {
                    var len = UnitTool.ToLen(Length.SiVal);
                    GeoData1 = len.ToString("0.00");
                }
                if (ID.NotValid || ID.SiVal < 0) {
                    GeoData3 = "";
                    GeoUnit3 = "";
                }
                else {
                    var len = UnitTool.ToLen(ID.SiVal);
                    GeoData3 = len.ToString("0.00");
                }
                if (IDt.NotValid || IDt.SiVal < 0) {
                    GeoData5 = "";
                    GeoUnit5 = "";
                }
                else {
                    var len = UnitTool.ToLen(IDt.SiVal);
                    GeoData5 = len.ToString("0.00");
                }
                // Slots 2 and 4 carry head type text instead of a measurement, so GeoUnit2 is
                // cleared; there is no GeoUnit4 property.
                GeoTitle2 = "Top Head Type";
                GeoTitle4 = "Bottom Head Type";
                GeoData2 = TopHeadType;
                GeoUnit2 = "";
                GeoData4 = BottomHeadType;
            }
			else {
				GeoTitle1 = "Straight Side Length";
				GeoTitle3 = "Inner Diameter";
				if (Length.NotValid || Length.SiVal < 0) {
					GeoData1 = "";
					GeoUnit1 = "";
				}
				else {
					var len = UnitTool.ToLen(Length.SiVal);
					GeoData1 = len.ToString("0.00");
				}
				if (ID.NotValid || ID.SiVal < 0) {
					GeoData3 = "";
					GeoUnit3 = "";
				}
				else {
					var len = UnitTool.ToLen(ID.SiVal);
					GeoData3 = len.ToString("0.00");
				}
				// Head labels depend on orientation: type 1 says top/bottom, other types say
				// left/right, but both read TopHeadType and BottomHeadType.
				if (VType == 1) { // Horizontal Cylinder
					GeoTitle2 = "Top Head Type";
					GeoTitle4 = "Bottom Head Type";
				}
				else {
					GeoTitle2 = "Left Head Type";
					GeoTitle4 = "Right Head Type";
				}
				GeoData2 = TopHeadType;
				GeoUnit2 = "";
				GeoData4 = BottomHeadType;
			}
			// The device lists are rebuilt only after the geometry, as the last step of AfterRead.
			LoadDeviceLists();
		}


		/// <summary>
		/// PrimaryDeviceList is a SortedSet, so it keeps its order through the devices' comparer
		/// and treats comparer-equal devices as one entry.
		/// </summary>
		public SortedSet<IReliefDevice> PrimaryDeviceList { get; private set; }
		public List<IReliefDevice> AllDeviceList { get; private set; }
		public List<Piping> PidLinks { get; private set; }
		public List<Piping> OpenLines { get; private set; }
		/// <summary>
		/// Each call replaces all four lists with new ones, but the ProtectedEquip and
		/// LinkedToVessel changes it makes on pipes and devices stay in place.
		/// </summary>
		private void LoadDeviceLists() {
			PrimaryDeviceList = new SortedSet<IReliefDevice>();
			AllDeviceList = new List<IReliefDevice>();
			PidLinks = new List<Piping>();
			OpenLines = new List<Piping>();
			// Links are stored under keys such as "V1.vessel.i.pidlink.0", "V1.vessel.i.pidlink.1"
			// and so on; the walk stops at the first index with no entry.
			string key = string.Format("{0}.vessel.i.pidlink.", Name);
            int num = 0;
            while (true) {
                string item = key + num.ToString();
                // When the lookup fails the sequence ends, so a gap in the numbering hides every
                // link after it.
                if (!db.TryGetVarEntryDesc(item, out string tagName)) {
                    break;
                }
                // An entry with an empty description, or one whose tag does not resolve to a
                // Piping, is skipped; the index still advances so the walk goes on.
                if (tagName.Length > 0) {
                    Piping PipeObj = ProjectHelper.Get<Piping>(tagName);
                    if (PipeObj is null) {
                        ++num;
                        continue;
                    }
                    PidLinks.Add(PipeObj);
                    // An open pipe counts as a relief path on its own: the pipe itself goes into
                    // AllDeviceList and OpenLines, and none of its attached devices are looked at.
                    if (PipeObj.IsOpenPipe) {
                        PipeObj.ProtectedEquip.Add(this);
                        OpenLines.Add(PipeObj);
                        AllDeviceList.Add(PipeObj); // no need to check for duplicates, this is on first time population of list.
                    }
                    else {
                        // For a closed pipe, each attached device is flagged LinkedToVessel, gets
                        // this vessel added to its ProtectedEquip, and enters AllDeviceList once,
                        // since several pipes can share a device.
                        if (PipeObj.PRV != null) {
                            PipeObj.PRV.LinkedToVessel = true;
                            PipeObj.PRV.ProtectedEquip.Add(this);
                            if (!PrimaryDeviceList.Contains(PipeObj.PRV)) {
                                PrimaryDeviceList.Add(PipeObj.PRV);
                            }
                            if (!AllDeviceList.Contains(PipeObj.PRV)) {
                                AllDeviceList.Add(PipeObj.PRV);
                            }
                        }
                        // An inlet rupture disk always enters AllDeviceList; the PRV check below
                        // decides whether it also counts as primary.
                        if (PipeObj.InletRD != null) {
                            PipeObj.InletRD.LinkedToVessel = true;
                            PipeObj.InletRD.ProtectedEquip.Add(this);
                            if (!AllDeviceList.Contains(PipeObj.InletRD)) {
                                AllDeviceList.Add(PipeObj.InletRD);
                            }
                            if (PipeObj.PRV == null && !PrimaryDeviceList.Contains(PipeObj.InletRD)) { // register as primary only if no PRV is there.
                                PrimaryDeviceList.Add(PipeObj.InletRD);
                            }
                        }
                        // Outlet disks, control valves, orifices, pumps and compressors enter only
                        // AllDeviceList; only a PRV or an inlet disk ever becomes primary.
                        if (PipeObj.OutletRD != null) {
                            PipeObj.OutletRD.LinkedToVessel = true;
                            PipeObj.OutletRD.ProtectedEquip.Add(this);
                            if (!AllDeviceList.Contains(PipeObj.OutletRD)) {
                                AllDeviceList.Add(PipeObj.OutletRD);
                            }
                        }
                        if (PipeObj.CVL != null) {
                            PipeObj.CVL.LinkedToVessel = true;
                            PipeObj.CVL.ProtectedEquip.Add(this);
                            if (!AllDeviceList.Contains(PipeObj.CVL)) {
                                AllDeviceList.Add(PipeObj.CVL);
                            }
                        }
                        if (PipeObj.Orifice != null) {
                            PipeObj.Orifice.LinkedToVessel = true;
                            PipeObj.Orifice.ProtectedEquip.Add(this);
                            if (!AllDeviceList.Contains(PipeObj.Orifice)) {
                                AllDeviceList.Add(PipeObj.Orifice);
                            }
                        }
                        if (PipeObj.Pump != null) {
                            PipeObj.Pump.LinkedToVessel = true;
                            PipeObj.Pump.ProtectedEquip.Add(this);
                            if (!AllDeviceList.Contains(PipeObj.Pump)) {
                                AllDeviceList.Add(PipeObj.Pump);
                            }
                        }
                        if (PipeObj.Compressor != null) {
                            PipeObj.Compressor.LinkedToVessel = true;
                            PipeObj.Compressor.ProtectedEquip.Add(this);
                            if (!AllDeviceList.Contains(PipeObj.Compressor)) {
                                AllDeviceList.Add(PipeObj.Compressor);
                            }
                        }
                        // A rupture disk on the same pipe as a PRV is paired with it as
                        // close-coupled; this runs after the devices are registered and does not
                        // depend on their order.
                        if (PipeObj.PRV != null && PipeObj.InletRD != null) {
                            PipeObj.InletRD.CloseCoupledPRV = PipeObj.PRV;
                        }
                        if (PipeObj.PRV != null && PipeObj.OutletRD != null) {
                            PipeObj.OutletRD.CloseCoupledPRV = PipeObj.PRV;
                        }
                    }
                }
                // The index advances for every entry that is found, including those skipped above.
                ++num;
            }
		}

		/// <summary>
		/// Raw adequacy text, which IsAdequate reads.
		/// </summary>
		[ScAttribute("relief.adequate", false, true)]
		public string IsAdequateStr { get; set; }

		// 2=Undefined/unknowm
		public int IsAdequate { 
			// Uppercases the text and stores it back, then searches it: "yes" gives 1, "Yes?"
			// gives 2 because of the question mark, and "No" or any text without YES gives 0.
			get {
				int adequacy = 0;
				IsAdequateStr = IsAdequateStr.ToUpper();
				if (IsAdequateStr.IndexOf("YES") != -1) {
					if(IsAdequateStr.IndexOf("?") != -1) {
						adequacy = 2;
					}
					else {
						adequacy = 1;
					}
				}
				return adequacy;
			}
		}

		/// <summary>
		/// Looks up a public property by exact, case-sensitive name through reflection and returns
		/// its boxed value.
		/// </summary>
		public object GetPropValue(string propName) {
			return this.GetType().GetProperty(propName).GetValue(this, null);
		}

		[ScAttribute] public string Desc { get; set; }
		[ScAttribute("PFD", false, true)] public string PidNo { get; set; }
		[ScAttribute("Code", false, true)] public string BuiltPer { get; set; }
		[ScAttribute("cont.RevNo", false, true)] public string RevNo { get; set; }
		[ScAttribute("Function", false, true)] public string Type { get; set; }

		[ScQuantityAttribute(UnitType = UnitConverter.PRES, HasNull = true)] public Quantity NormalP { get; set; }
		private Quantity normalT;
		[ScQuantityAttribute(UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity NormalT { get { return normalT; } set { normalT = value; } }
		private Quantity designP;
		[ScQuantityAttribute(UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity DesignP {
			// Returns a converted copy: Val is set from SiVal in the current pressure unit, and
			// the stored designP keeps its SI value. DesignT, VacuumP, MDMT and MaxP below work
			// the same way, with ToTemp for temperatures.
			get {
				var q = new Quantity(designP); // safer to not change the member variable
				q.Val = UnitTool.ToP(q.SiVal);
				return q;
			} 
			set { designP = value; }
		}
		private Quantity designT;
		[ScQuantityAttribute(UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity DesignT {
			get {
				var q = new Quantity(designT); // safer to not change the member variable
				q.Val = UnitTool.ToTemp(q.SiVal);
				return q;
			} 
			set { designT = value; }
		}
		private Quantity vacuumP;
		[ScQuantityAttribute(UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity VacuumP {
			get {
				var q = new Quantity(vacuumP); // safer to not change the member variable
				q.Val = UnitTool.ToP(q.SiVal);
				return q;
			} 
			set { vacuumP = value; }
		}
		private Quantity mDMT;
		[ScQuantityAttribute(UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity MDMT {
			get {
				var q = new Quantity(mDMT); // safer to not change the member variable
				q.Val = UnitTool.ToTemp(q.SiVal);
				return q;
			} 
			set { mDMT = value; }
		}
		private Quantity maxP;
		[ScQuantityAttribute(UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity MaxP {
			get {
				var q = new Quantity(maxP); // safer to not change the member variable
				q.Val = UnitTool.ToP(q.SiVal);
				return q;
			} 
			set { maxP = value; }
		}
		private Quantity maxT;
		[ScQuantityAttribute(UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity MaxT {
			// MaxT converts from the backing field's SiVal; the copy carries the same SI value, so
			// the result matches the other getters.
			get {
				var q = new Quantity(maxT);
				q.Val = UnitTool.ToTemp(maxT.SiVal);
				return q;
			} 
			set { maxT = value; }
		}
		[ScQuantityAttribute("At", UnitType = UnitConverter.AREA, HasNull = false)]
		public Quantity TotalSurfaceArea { get; set; }

		/// <summary>
		/// AfterRead applies this unit system before it formats any geometry, so the Geo slots and
		/// the converting getters use "flow" units.
		/// </summary>
		public const string modelUnitSystem = "flow";
		public string theUnitSystem() {
			return modelUnitSystem;
		}

		/// <summary>
		/// Shape and VType both map to the "type" field, one reading it as text and the other as
		/// the integer code that AfterRead branches on.
		/// </summary>
		[ScAttribute("type")] public string Shape { get; set; }
		[ScAttribute("type")] public int VType { get; set; }

		[ScQuantityAttribute("L", UnitType = UnitConverter.LENGTH)] public Quantity Length { get; set; }
		[ScQuantityAttribute("H", UnitType = UnitConverter.LENGTH)] public Quantity Height { get; set; }
		[ScQuantityAttribute("D", UnitType = UnitConverter.LENGTH)] public Quantity ID { get; set; }
		[ScQuantityAttribute("Dt", UnitType = UnitConverter.LENGTH)] public Quantity IDt { get; set; }
		[ScQuantityAttribute("W", UnitType = UnitConverter.LENGTH)] public Quantity Width { get; set; }
		[ScAttribute("headsT")] public string TopHeadType { get; set; }
		[ScAttribute("headsB")] public string BottomHeadType { get; set; }

		/// <summary>
		/// Display slots filled only by AfterRead; slots 2 and 4 hold head types in the cylinder
		/// layouts, so there is no GeoUnit4.
		/// </summary>
		public string GeoTitle1 { get; private set; }
		public string GeoTitle2 { get; private set; }
		public string GeoTitle3 { get; private set; }
		public string GeoTitle4 { get; private set; }
		public string GeoTitle5 { get; private set; }
		public string GeoData1 { get; private set; }
		public string GeoData2 { get; private set; }
		public string GeoData3 { get; private set; }
		public string GeoData4 { get; private set; }
		public string GeoData5 { get; private set; }
		public string GeoUnit1 { get; private set; }
		public string GeoUnit2 { get; private set; }
		public string GeoUnit3 { get; private set; }
		public string GeoUnit5 { get; private set; }


		// tube side pressures can be gauge or absolute, it is arbitrary! Check per vessel to make sure.
		[ScAttribute("IsHx", false, true)]
		public bool HasTubeSideData { get; private set; }

		[ScAttribute("IsJacket", false, true)]
		public bool HasJacketData { get; private set; }

		VesselTube tubeSideData;
		/// <summary>
		/// Created on first read with this vessel's name and shouldLoad true, then cached;
		/// JacketData and FireData below follow the same pattern.
		/// </summary>
		public VesselTube TubeSideData {
			get {
				if(tubeSideData == null) {
					tubeSideData = new VesselTube(Name, true);
				}
				return tubeSideData;
			}
		}

		VesselJacket jacketData;
		public VesselJacket JacketData {
			get {
				if(jacketData == null) {
					jacketData = new VesselJacket(Name, true);
				}
				return jacketData;
			}
		}

		/// <summary>
		/// Fire flag read from the "Ifire" field; FireData is still created on demand whatever this
		/// flag holds.
		/// </summary>
		[ScAttribute("Ifire", false, true)]
        public bool IsUnderFire { get; private set; }

        VesselFire fireData;
		public VesselFire FireData {
			get {
				if(fireData == null) {
					fireData = new VesselFire(Name, true);
				}
				return fireData;
			}
		}

		List<string> notes;
		public List<string> Notes {
			get {
				// Notes are loaded once, on first access, and reused after that.
				if(notes == null) { LoadNotes(); }
				return notes;
			}
		}
		/// <summary>
		/// Reads the note count, then the notes indexed 0 to count-1; a missing count gives 0 and
		/// an empty list.
		/// </summary>
		private void LoadNotes() {
			notes = new List<string>();
			string key = String.Format("{0}.vessel.i.MaxNotes", Name);
			int n = db.GetInt(key, 0);
			string keybase = String.Format("{0}.vessel.i.note.", Name);
			for (int i = 0; i < n; i++) {
				string note_tag = keybase + i.ToString();
				string note_desc = db.GetDesc(note_tag, "").Trim();
				// Blank notes are dropped after trimming, so the list can be shorter than the
				// stored count, though later notes are still read.
				if (note_desc.Length > 0) {
					notes.Add(note_desc);
				}
			}
		}

		List<string> comments;
		public List<string> Comments {
			get {
				if(comments == null) { LoadComments(); }
    			return comments;
			}
		}

		/// <summary>
		/// Returns true only for text that still has characters after trimming; null, "" and "   "
		/// all return false.
		/// </summary>
		private bool ShouldNotIgnoreComment(string comm) {
			if (string.IsNullOrEmpty(comm)) {
				return false;
			}
			comm = comm.Trim();
			if (comm.Length <= 0) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Comments are read only when both the point-comments flag and the psa flag are set;
		/// otherwise the list stays empty.
		/// </summary>
		private void LoadComments() {
			comments = new List<string>();
			string key = String.Format("{0}.vessel.i.cont.PntComts", Name);
			bool hasPntComments = db.GetBool(key, false);
			key = String.Format("{0}.vessel.i.Edit.psa", Name);
			bool hasPsa = db.GetBool(key, false);
			if(hasPntComments && hasPsa) {
				// Letter suffixes A through J give at most ten comment keys, for example ComA,
				// ComB and so on.
				for (char c = 'A'; c <= 'J'; c++) {
					key = String.Format("{0}.vessel.i.cont.Com{1}", Name, c);
					string comm = db.GetDesc(key, null);
					if (comm == null) { break; }	// the first time no comment was found of this type, need to get out of the loop because that might have been the end of the sequence.
					comm = comm.Trim();
					if (comm == "") {
						// empty enteries may have been inserted here... like if user added a comment with the detailed or complex editor that we don't have access to.
					}
					else {
						comments.Add(comm);
					}
				}
			}
		}

		/// <summary>
		/// Passes shouldLoad true to the base constructor.
		/// </summary>
		public Vessel(string name) : base(name, true) {
		}
		/// <summary>
		/// The tube, jacket and fire models below use the same Key.
		/// </summary>
		public override string Key { get { return "vessel"; } }
	} // end of class Vessel

	/// <summary>
	/// Fire-case values for the vessel, with their own empty unit system and unit attributes per
	/// field.
	/// </summary>
	public class VesselFire : ReadonlyObject {
		double fireFlux; // forced conversion to SI, no API units conversion. This variable is not attached to the scobj system
		public VesselFire(string name, bool shouldLoad = false) : base(name, shouldLoad) { }
		public override string Key { get { return "vessel"; } }

		const string modelUnitSystem = ""; // no unit conversion
		public string theUnitSystem() {
			return modelUnitSystem;
		}
		[ScUnit("FireFlux", Unit = UnitName.EnergyPerMass)]
		public double FireFlux { get; set; }
		[ScUnit(Unit = UnitName.PowerPerArea)]
		public double FireDur { get; set; }
		[ScUnit(Unit = UnitName.Area)]
		public double At { get; set; }
		[ScVal(Format = "0.00##")]
		public double VFrac { get; set; }
		public string WettedArea {
			// Wetted area is total area times the wetted fraction, with a thousands separator: an
			// At of 1200 and a VFrac of 0.25 give "300.00".
			get { return (At * VFrac).ToString("#,0.00"); }
		}

        [ScAttribute("User.Area", false, true)]
        public List<double> UserAreaList { get; set; }

		[ScAttribute()]
		public bool UseAPI520 { get; set; }
		[ScAttribute("Adjust", false, true)]
		public bool AdjustWettedArea { get; set; }
		[ScAttribute()]
		public bool UseAPI2000 { get; set; }
		[ScAttribute()]
		public bool UseNFPA30 { get; set; }

		[ScAttribute("apidel", false, true)]
		public double Api520Factor { get; set; }
		[ScAttribute("api2000del", false, true)]
		public double Api2000Factor { get; set; }
		[ScAttribute("nfpadel", false, true)]
		public double NFPA30Factor { get; set; }

		[ScVal(Format = "0.##")]
		public double NormFill { get; set; }

		public string UserArea {
			get {
				double areaSum = 0;
				// Adds up the user-entered areas, converts the sum to display area units and
				// formats it; an empty list gives "0.00".
				foreach(var item in UserAreaList) {
					areaSum += item;
				}
				return UnitTool.ToArea(areaSum).ToString("#,0.00");
			}
		}

		[ScAttribute("apisel", false, true)]
		public bool AdequateDrainage { get; set; }
		/// <summary>
		/// Returns "" when drainage is adequate and "NOT" otherwise, as text placed into a sentence
		/// of the report.
		/// </summary>
		public string BlankNo {
			get {
				if (AdequateDrainage) { return ""; }
				return "NOT";
			}
		}

		[ScAttribute("FluxTophead", false, true)]
		public bool RemoveTopHead { get; set; }
		[ScAttribute("FluxBothead", false, true)]
		public bool RemoveBottomHead { get; set; }

		private string removalMsg = null;
		[ScFormat(NanMethod.Empty)]
		public string RemovalMsg {
			get {
				// The message is built on the first read and cached, so flag changes made after
				// that are not reflected.
				if (removalMsg == null) {
					if (RemoveTopHead && RemoveBottomHead) {
						removalMsg = "Top head and bottom head were removed from wetted area estimate";
					}
					else if (RemoveTopHead) {
						removalMsg = "Top head was removed from wetted area estimate";
					}
					else if (RemoveBottomHead) {
						removalMsg = "Bottom head was removed from wetted area estimate";
					}
					else {
						removalMsg = "";
					}
				}
				return removalMsg;
			}
		}

		[ScUnit("zbase", Unit = UnitName.Time, Format = "#,0.00")]
		public double ZBase { get; set; }
	}

	/// <summary>
	/// Jacket-side design limits; only DesignP is converted on read, and MaxP, MaxT and DesignT
	/// return their stored quantities.
	/// </summary>
	public class VesselJacket : ReadonlyObject {

		public VesselJacket(string name, bool shouldLoad = false) : base(name, shouldLoad) { }

		const string modelUnitSystem = ""; // no unit conversion
		public string theUnitSystem() {
			return modelUnitSystem;
		}
		public override string Key { get { return "vessel"; } }

		[ScQuantityAttribute("Jacket.MaxP", UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity MaxP { get; set; }
		private Quantity maxT;
		[ScQuantityAttribute("Jacket.MaxT", UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity MaxT { get { return maxT; } set { maxT = value; } }
		private Quantity designP;
		[ScQuantityAttribute("JacketDP", UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity DesignP {
			get {
				var q = new Quantity(designP); // safer to not change the member variable
				q.Val = UnitTool.ToP(q.SiVal);
				return q;
			}
			set { designP = value; }
		}
		[ScQuantityAttribute("JacketDT", UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity DesignT { get; set; }
	}
	/// <summary>
	/// Tube-side data read from the Hx-prefixed fields; only DesignP is converted to the current
	/// pressure unit when read.
	/// </summary>
	public class VesselTube : ReadonlyObject {

		public VesselTube(string name, bool shouldLoad = false) : base(name, shouldLoad) { }

		const string modelUnitSystem = ""; // no unit conversion
		public string theUnitSystem() {
			return modelUnitSystem;
		}
		public override string Key { get { return "vessel"; } }

		private Quantity designP;
		[ScQuantityAttribute("HxP", UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity DesignP {
			get {
				var q = new Quantity(designP); // safer to not change the member variable
				q.Val = UnitTool.ToP(q.SiVal);
				return q;
			}
			set { designP = value; }
		}
		[ScQuantityAttribute("HxT", UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity DesignT { get; set; }
		[ScQuantityAttribute("HxMDMT", UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity MDMT { get; set; }
		[ScQuantityAttribute("HxPnorm", UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity NormalP { get; set; }
		[ScQuantityAttribute("HxPmax", UnitType = UnitConverter.PRES, HasNull = true)]
		public Quantity MaxP { get; set; }
		[ScQuantityAttribute("HxTnorm", UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity NormalT { get; set; }
		[ScQuantityAttribute("HxTmax", UnitType = UnitConverter.TEMP, HasNull = true)]
		public Quantity MaxT { get; set; }
		[ScQuantityAttribute("HxLen", UnitType = UnitConverter.LENGTH, HasNull = true)]
		public Quantity Length { get; set; }
		[ScValAttribute("HxNum", Format = "0", HasNull = true)]
		public double NumberOfTubes { get; set; }
		[ScQuantityAttribute("HxOD", UnitType = UnitConverter.LENGTH)]
		public Quantity OD { get; set; }
		[ScQuantityAttribute("HxDel", UnitType = UnitConverter.LENGTH)]
		public Quantity Thickness { get; set; }
		[ScFormat(NanMethod.NA)]
		public double ID {
			get {
				// Inner diameter is OD minus twice the wall thickness, using Val as stored: an OD
				// of 25 with a thickness of 2 gives 21. A negative input returns NaN, and ScFormat
				// shows it as NA.
				if(OD.Val < 0 || Thickness.Val < 0) { return double.NaN; }
				return OD.Val - Thickness.Val * 2;
			}
		}
	}
}
