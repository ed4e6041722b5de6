/*
 * Backs a relief device picker for either pressure relief valves or rupture disks, fixed by the
 * constructor's device type. All rows come from one Functions.library.getData call held in Data.
 * The IsManufacturer and IsNB18 source switches rebuild the typed device list and the manufacturer
 * list through FilterManufacturers. Manufacturer, model and orifice selections narrow the device
 * list through LoadDevices, which joins every active filter into one RowFilter. Choosing a valve
 * copies its certification flags into prv; choosing a disk copies its data into rd and picks the
 * resistance coefficient Kr from its phase.
 */
using zalneTec.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using System.Data;

namespace zalneTec.App
{
    public class ReliefDeviceImportVM:ViewModelBase
    {
        public string Status
        {
            get
            {
                return new DateTime(2021, 7, 13).ToLongDateString();
            }
        }
        /// <summary>
        /// These fields are the source switches that SourceFilter reads. Writing a field directly,
        /// as SelectedManufacturer does, skips the rebuild that the matching property setter runs.
        /// </summary>
        bool isManufacturer = false;
        bool isNB18 = false;
        /// <summary>
        /// Decides whether rows become PRVData or RDData, and the Type setter raises no notice and
        /// rebuilds nothing. Changing the type after construction leaves the existing lists as they
        /// are.
        /// </summary>
        Library.DeviceType type;
        double ms = 0;

        public bool IsManufacturer
        {
            get
            {
                return isManufacturer;
            }
            set
            {
                // Unlike IsNB18, this setter raises no change notice for IsManufacturer itself.
                isManufacturer = value;
                // Rebuilds PRVData (RDData for rupture disks) and the manufacturer list from Data;
                // this does nothing until Data has been loaded.
                FilterManufacturers();
            }
        }
        public bool IsPRV
        {
            get
            {
                return type == Library.DeviceType.PRV;
            }
        }
        public bool IsRD
        {
            get
            {
                return type == Library.DeviceType.RD;
            }
        }
        public bool IsNB18
        {
            get
            {
                return isNB18;
            }
            set
            {
                isNB18 = value;
                OnPropertiesChanged("IsNB18");
                FilterManufacturers();
            }
        }
        public Library.DeviceType Type
        {
            get { return type; }
            set { type = value; }

        }
        /// <summary>
        /// Each read returns a new list copied from Piping.Constants.PRV_Service.
        /// </summary>
        public List<string> PRV_Service
        {
            get
            {
                return Piping.Constants.PRV_Service.ToList();
            }
        }
        /// <summary>
        /// Returns "" until a list exists. After that it shows the count from the list that matches
        /// Type, e.g. "Relief Devices: (42 found)".
        /// </summary>
        public string Stats
        {
            get
            {
                if (PRVData == null && RDData == null)
                    return "";
                if (Type == Library.DeviceType.PRV)
                    return string.Format("Relief Devices: ({0} found)", PRVData.Count, ms.ToString("#,##"));
                if (Type == Library.DeviceType.RD)
                    return string.Format("Relief Devices: ({0} found)", RDData.Count, ms.ToString("#,##"));
                return "";
            }
        }
        public DataTable Manufacturers { get; set; }
        public DataTable Models { get; set; }
        public DataTable Devices { get; set; }
        public DataTable Data { get; set; }
        string selectedManufacturer;
        public string SelectedManufacturer
        {
            get
            {
                return selectedManufacturer;
            }
            set
            {
                selectedManufacturer = value;
                // "-1" is the ManID of the "No Filter" row. Choosing it turns both sources on
                // through the fields, so SourceFilter admits both without FilterManufacturers
                // running.
                if (value == "-1")
                {
                    isNB18 = true;
                    isManufacturer = true;
                    OnPropertiesChanged("IsNB18","IsManufacturer");
                }
                // Data is reloaded with the same arguments the constructor uses, so the chosen
                // manufacturer never reaches the library. FilterModels and LoadDevices then narrow
                // the rows, in that order, and both read the new Data.
                Data = Functions.library.getData("-1", "", 0, type);
                FilterModels();
                LoadDevices();
            }
        }
        public string PRVTitle
        {
            get
            {
                if (SelectedItem == null)
                    return null;
                return string.Format("{0} / {1}", SelectedItem.manuf, SelectedItem.Model);
            }
        }
        public string RDTitle
        {
            get
            {
                if (SelectedRD == null)
                    return null;
                return string.Format("{0} / {1}", SelectedRD.manuf, SelectedRD.Model);
            }
        }
        /// <summary>
        /// Builds Models from the distinct Model values in Data, limited to one ManID unless none
        /// or "-1" is chosen. The source switches are not applied here. For example, ManID 7 gives
        /// the filter "ManID ='7'", and a quote in the ID is doubled.
        /// </summary>
        private void FilterModels()
        {
            DataView dv = new DataView(Data);
            if (!string.IsNullOrEmpty(selectedManufacturer) && SelectedManufacturer != "-1")
            {
                dv.RowFilter = "ManID ='" + SelectedManufacturer.Replace("'", "''") + "'";
            }
            Models = dv.ToTable(true, "Model");
            DataRow dtr = Models.NewRow();
            dtr["Model"] = "--- No Filter ---";
            // The placeholder goes in at index 0, and LoadDevices treats its text as "no model
            // filter".
            Models.Rows.InsertAt(dtr, 0);
            OnPropertiesChanged("Models");
        }
        /// <summary>
        /// A false seed lets each enabled source be appended with OR; with neither enabled no row
        /// passes. For example, with both enabled the filter is " 0 = 1  OR Source
        /// ='Manufacturers'  OR Source ='NB-18' ".
        /// </summary>
        private string SourceFilter()
        {
            string filter = " 0 = 1 ";
            if (IsManufacturer)
            {
                filter += " OR Source ='Manufacturers' ";
            }
            if (isNB18)
            {
                filter += " OR Source ='NB-18' ";
            }
            return filter;
        }
        /// <summary>
        /// Maps each row to a Library.PRV by column name: Name becomes manuf, Type becomes
        /// DesignType, and Cert1, Cert4 and Cert8 become certS1, certS4 and certS8. A DBNull in a
        /// cert or ID column throws InvalidCastException, while text columns turn DBNull into "".
        /// </summary>
        private static List<Library.PRV> ToPRVList(DataTable dt)
        {
            return dt.AsEnumerable().Select(rw => new Library.PRV
            {
                ID = Convert.ToInt64(rw["ID"]),
                manuf = Convert.ToString(rw["Name"]),
                Model = Convert.ToString(rw["Model"]),
                Inlet = Convert.ToString(rw["Inlet"]),
                Outlet = Convert.ToString(rw["Outlet"]),
                Area = Convert.ToString(rw["Area"]),
                Orifice = Convert.ToString(rw["Orifice"]),
                DesignType = Convert.ToString(rw["Type"]),
                certG = Convert.ToBoolean(rw["CertG"]),
                certL = Convert.ToBoolean(rw["CertL"]),
                certS = Convert.ToBoolean(rw["CertS"]),
                certS1 = Convert.ToBoolean(rw["Cert1"]),
                certS4 = Convert.ToBoolean(rw["Cert4"]),
                certS8 = Convert.ToBoolean(rw["Cert8"]),
                Source = Convert.ToString(rw["Source"]),
                FlowBasis = Convert.ToString(rw["FlowBasis"])
            }).ToList();
        }
        /// <summary>
        /// Unlike the PRV mapping, Area, Size, the Kr coefficients and CCF are converted to double
        /// here. A DBNull in any of these columns throws InvalidCastException.
        /// </summary>
        private static List<Library.RD> ToRDList(DataTable dt)
        {
            return dt.AsEnumerable().Select(rw => new Library.RD
            {
                ID = Convert.ToInt64(rw["ID"]),
                manuf = Convert.ToString(rw["Name"]),
                Model = Convert.ToString(rw["Model"]),
                Area = Convert.ToDouble(rw["Area"]),
                Size = Convert.ToDouble(rw["Size"]),
                Krg = Convert.ToDouble(rw["Krg"]),
                Krl = Convert.ToDouble(rw["Krl"]),
                Krgl = Convert.ToDouble(rw["Krgl"]),
                Phase = Convert.ToString(rw["Phase"]),
                Material = Convert.ToString(rw["Material"]),
                CCF = Convert.ToDouble(rw["CCF"]),
                Comment = Convert.ToString(rw["Comment"]),
                Source = Convert.ToString(rw["Source"])
            }).ToList();
        }
        /// <summary>
        /// Re-applies only the source filter, which drops any manufacturer, model or orifice
        /// narrowing that LoadDevices had applied. It then rebuilds the typed list and the
        /// manufacturer list, and any Type other than PRV takes the RD branch.
        /// </summary>
        private void FilterManufacturers()
        {
            if (Data == null)
                return;
            DataView dv = new DataView(Data);
            dv.RowFilter = SourceFilter();
            Stopwatch sw = new Stopwatch();
            sw.Start();
            DataTable dt = dv.ToTable();
            // PRVData is built for PRV devices and RDData for rupture disks.
            if (Type == Library.DeviceType.PRV)
            PRVData = ToPRVList(dt);
            else
            RDData = ToRDList(dt);
            // Rows are distinct on the ManID and Name pair, and a "-1" "No Filter" row is placed
            // first.
            Manufacturers = dv.ToTable(true, "ManID", "Name");
            DataRow dtr = Manufacturers.NewRow();
            dtr["Name"] = "--- No Filter ---";
            dtr["ManID"] = "-1";
            Manufacturers.Rows.InsertAt(dtr, 0);
            sw.Stop();
            ms = sw.ElapsedMilliseconds;
            // Only the PRV path picks a default device, and the SelectedItem setter copies that
            // device into prv.
            if (Type == Library.DeviceType.PRV && PRVData.Count > 0)
            {
                SelectedItem = PRVData[0];
                OnPropertiesChanged("SelectedItem");
            }

            OnPropertiesChanged("Stats", "PRVData", "RDData", "Manufacturers");
        }
        string selectedModel;
        public string SelectedModel
        {
            get
            {
                return selectedModel;
            }
            set
            {
                // Each set reloads the device list, which also applies the current manufacturer
                // and orifice.
                selectedModel = value;
                LoadDevices();
            }
        }
        string selectedOrifice;
        public string SelectedOrifice
        {
            get
            {
                return selectedOrifice;
            }
            set
            {
                selectedOrifice = value;
                LoadDevices();
            }
        }
        public PipingPrvVM prv { get; set; }
        public Library.RD rd { get; set; }
        /// <summary>
        /// True only for phase "b" (any case) with a nonzero gas or liquid coefficient, so a disk
        /// with only Krgl set counts as single-phase here. A null Phase throws.
        /// </summary>
        public bool TwoPhase
        {
            get
            {
                if (rd == null)
                    return false;
                if (rd.Phase.ToLower() == "b")
                {
                    if (rd.Krg!=0 || rd.Krl!=0)
                        return true;
                }
                return false;
            }
        }
        bool gasPhase = false;
        public bool GasPhase
        {
            get
            {
                return gasPhase;
            }
            set
            {
                // Setting true copies Krg into Kr, so rd must already exist. LiquidPhase is not
                // cleared, and setting false changes nothing else.
                gasPhase = value;
                if (value)
                {
                    Kr = rd.Krg;
                    OnPropertiesChanged("Kr");
                }
            }

        }
        bool liquidPhase = false;
        public bool LiquidPhase
        {
            get
            {
                return liquidPhase;
            }
            set
            {
                liquidPhase = value;
                if (value)
                {
                    Kr = rd.Krl;
                    OnPropertiesChanged("Kr");
                }
            }
        }
        /// <summary>
        /// Kr raises no notice of its own, so each writer raises "Kr" after setting it.
        /// </summary>
        public double Kr { get; set; }
        public double SelectedIndex { get; set; }
        Library.RD _selectedRD;
        /// <summary>
        /// Copies the chosen disk's fields into rd, which is created once and reused across
        /// selections, and then sets Kr from the phase. A null value leaves rd and Kr unchanged.
        /// </summary>
        public Library.RD SelectedRD
        {
            get
            {
                return _selectedRD;
            }
            set
            {
                _selectedRD = value;
                if (_selectedRD != null)
                {
                    if (rd == null)
                        rd = new Library.RD();
                    rd.Model = _selectedRD.Model;
                    rd.Area = _selectedRD.Area;
                    rd.Material = _selectedRD.Material;
                    rd.CCF = _selectedRD.CCF;
                    rd.Phase = _selectedRD.Phase;
                    rd.Krg = _selectedRD.Krg;
                    rd.Krl = _selectedRD.Krl;
                    rd.Krgl = _selectedRD.Krgl;
                    // A phase other than g, l or b leaves Kr at its previous value.
                    switch (rd.Phase.ToLower()) {
                        case "g":
                            Kr = rd.Krg;
                            break;
                        case "l":
                            Kr = rd.Krl;
                            break;
                        case "b":
                            // With neither phase chosen, gas becomes the default; the GasPhase
                            // setter has already put Krg into Kr.
                            if (!GasPhase && !LiquidPhase)
                            {
                                GasPhase = true;
                                OnPropertiesChanged("GasPhase");
                            }
                            if (GasPhase)
                            {
                                Kr = rd.Krg;
                            }
                            else if (liquidPhase)
                            {
                                Kr = rd.Krl;
                            }
                            // Falls back to the combined coefficient when the chosen one is zero.
                            // For example, with gas chosen, Krg 0 and Krgl 1.2, Kr first becomes 0
                            // and then 1.2.
                            if (Kr == 0 && rd.Krgl != 0)
                            {
                                Kr = rd.Krgl;
                            }
                            break;

                    }
                    OnPropertiesChanged("rd", "Kr", "RDTitle", "TwoPhase");
                }
            }
        }
        Library.PRV _selectedItem;
        /// <summary>
        /// Copies the certification flags and manufacturer name of the chosen valve into prv, which
        /// is created once with the name "DEFAULT" and reused. Null leaves prv as it was. These are
        /// copies, so later edits to prv do not reach the entry in PRVData.
        /// </summary>
        public Library.PRV SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                if (_selectedItem != null)
                {
                    if (prv == null)
                    {
                        prv = new PipingPrvVM("DEFAULT");
                    }
                    prv.Certg = _selectedItem.certG;
                    prv.Certl = _selectedItem.certL;
                    prv.Certs = _selectedItem.certS;
                    prv.Cert1 = _selectedItem.certS1;
                    prv.Cert4 = _selectedItem.certS4;
                    prv.Cert8 = _selectedItem.certS8;
                    prv.Name = _selectedItem.manuf;
                    OnPropertiesChanged("prv", "PRVTitle");
                }
            }
        }
        public List<Library.PRV> PRVData
        {
            get; set;
        }
        public List<Library.RD> RDData
        {
            get; set;
        }
        /// <summary>
        /// Starts from the always-true seed " 1 = 1 " so that every later clause can be added with
        /// AND. With only the manufacturer source on, manufacturer 7 and model X, the result is " 1
        /// = 1 AND ( 0 = 1 OR Source ='Manufacturers' ) AND Manufacturer = 7 AND Model='X'".
        /// </summary>
        private void LoadDevices()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            string man_id = "";
            if (SelectedManufacturer != null)
            {
                man_id = selectedManufacturer;
            }

            string model = "";
            if (!string.IsNullOrEmpty(selectedModel) && selectedModel != "--- No Filter ---")
            {
                model = selectedModel;
            }

            string orifice = "";
            if (!string.IsNullOrEmpty(SelectedOrifice))
            {
                orifice = SelectedOrifice;
            }

            DataView dv = new DataView(Data);
            dv.RowFilter = " 1 = 1 ";
            dv.RowFilter += " AND (" + SourceFilter() + ")";

            // The ID is inserted unquoted into a clause on the Manufacturer column, so it must be
            // numeric, whereas FilterModels compares ManID as text. An empty value or "-1" adds no
            // clause.
            if (!string.IsNullOrEmpty(man_id) && man_id != "-1")
                dv.RowFilter += " AND Manufacturer = " + man_id;

            if (!string.IsNullOrEmpty(model) && model != "--- No Filter ---")
                dv.RowFilter += " AND Model='" + model.Replace("'", "''") + "'";

            if (!string.IsNullOrEmpty(orifice))
                dv.RowFilter += " AND Orifice ='" + orifice.Replace("'", "''") + "'";
            DataTable dt = dv.ToTable();
            // Only the PRV path selects a first device. For rupture disks, SelectedRD keeps its
            // previous value.
            if (Type == Library.DeviceType.PRV)
            {
                PRVData = ToPRVList(dt);
                if (PRVData.Count > 0)
                {
                    SelectedItem = PRVData[0];
                    OnPropertiesChanged("SelectedItem");
                }
            }
            else
            {
                RDData = ToRDList(dt);
            }
            sw.Stop();
            ms = sw.ElapsedMilliseconds;
            OnPropertiesChanged("Stats");
            OnPropertiesChanged("PRVData", "RDData");
        }
        public string Service { get; set; }

        public ReliefDeviceImportVM(Library.DeviceType deviceType)
        {
            type = deviceType;
            // Data is still null at this point, so this first FilterManufacturers call returns at
            // once. The second set below, after loading, builds PRVData. For rupture disks, RDData
            // starts as every row of Data without the source filter.
            IsManufacturer = true;
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Data = Functions.library.getData("-1", "", 0, type);
            if (Type == Library.DeviceType.PRV)
            {
                IsManufacturer = true;
            }
            else
            {
                RDData = ToRDList(Data);
            }
            DataView dv = new DataView(Data);
            Models = dv.ToTable(true, "Model");
            OnPropertiesChanged("Models");
            DataRow dtr = Models.NewRow();
            dtr["Model"] = "--- No Filter ---";
            Models.Rows.InsertAt(dtr, 0);
            // The source filter narrows only the manufacturer list. Models was taken from the
            // unfiltered view above, so it spans every source.
            dv.RowFilter = SourceFilter();
            Manufacturers= dv.ToTable(true, "ManID", "Name");
            dtr = Manufacturers.NewRow();
            dtr["Name"] = "--- No Filter ---";
            dtr["ManID"] = "-1";
            Manufacturers.Rows.InsertAt(dtr, 0);
            sw.Stop();
            ms = sw.ElapsedMilliseconds;
            OnPropertiesChanged("Stats");
        }

    }
}
