/*
 * Builds the parts of a mixture report from a template FlowDocument and a second helper that
 * builds a noise summary section. MakeReport reads a scenario's mixture composition from
 * SuperHelper.Db and the compound databank into a MixtureInfo. GenerateReport, FillHeader and
 * FillNames then write that data into named elements of the one flowDoc loaded by the constructor.
 * Data rows are made by serializing a template row with XamlWriter, clearing the group, and
 * parsing a fresh copy for each item before its placeholders are wired. GetList gathers distinct
 * reaction and mixture pairs across scenarios into the shared lstRxnMixSc list, which
 * CanAddReaction consults for duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.Databanks;
using calnoVio.Report.Tools;
using calnoVio.Report.Model;
using calnoVio.ScObj;
using calnoVio.ioUnit;
using log4net;

namespace calnoVio.Report.Reports.Others
{
    /*
     *  Used for Mixture report
     *  lstMixInfo,lstRxnMixSc properties are to be referred by other classes
     *  Indivisual section of report is to be build using one of the method below depending upon the needs           
    */
    public class MixtureCompoundHelper
    {
         public List<MixtureInfo> lstMixInfo = new List<MixtureInfo>();
         /// <summary>
         /// Filled by GetList and checked by CanAddReaction; nothing here clears it, so pairs found
         /// in one call still block duplicates in later calls.
         /// </summary>
         public List<ReactMixScenario> lstRxnMixSc = new List<ReactMixScenario>();
        /// <summary>
        /// MakeReport and GenerateReport set this name on both UnitManager and UnitTool, so both
        /// work in the same unit system.
        /// </summary>
        private const string modelUnitSystem = "props";
        public string theUnitSystem() { return modelUnitSystem; }
       
        int currentVal;
        public FlowDocument flowDoc = new FlowDocument();

        Section secMixScen;
        TableRowGroup trgDataMixScen;
        TableRow rowDataMix;
        TableRow rowDataScen;
        string rowTempMix = string.Empty;
        string rowTempScen = string.Empty;
        public MixtureCompoundHelper()
        {
             // GenerateReport, FillHeader and FillNames all fetch elements from this one instance,
             // so their edits build up in the same document.
             flowDoc = XamlHelper.Load("Others.MixtureCompound");
        }

        /// <summary>
        /// Returns the result of a new load of the template, not the flowDoc field, so edits made
        /// by the other methods do not appear in it.
        /// </summary>
        public System.Windows.Documents.FlowDocument GetFlowDoc()
        {            
            return XamlHelper.Load("Others.MixtureCompound");
        }
        
        
        /* 
         * Gets the MixtureInfo based on scenario name and Mixture name
         * used to get individual section of each mixture
        */
        public MixtureInfo MakeReport(string scName, string strReact="")
        {
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            MixtureInfo mixInfo = new MixtureInfo();
            CompoundInfo dataBankInfo = new CompoundInfo();
            string mixturename = string.Empty;
            mixturename = SuperHelper.Db.GetDesc(scName + ".scenario.i.Mixture", "");
            mixInfo.strChemRXN = strReact;            
            mixInfo.strlstScenario.Add(scName);
            mixInfo.strMixtureName = mixturename;

            // The count drives the loop, so lstMass and lstMole must hold at least this many
            // entries, indexed by the same i as the ".o.form." and ".o.name." keys.
            int MixCount = (int)SuperHelper.Db.GetVal(mixturename + ".chem.i.n", double.NaN);
            List<double> lstMass = SuperHelper.Db.GetList(mixturename + ".chem.i.mass");
            List<double> lstMole = SuperHelper.Db.GetList(mixturename + ".chem.i.mole");
            for (int i = 0; i < MixCount; i++)
            {
                dataBankInfo = new CompoundInfo();
                dataBankInfo.strCompoundFormula = SuperHelper.Db.GetDesc(mixturename + ".chem.o.form." + i, "");
                dataBankInfo.strCompoundName = SuperHelper.Db.GetDesc(mixturename + ".chem.o.name." + i, "");
                dataBankInfo.id = ReactionHelper.BankData.GetDataBankID(dataBankInfo.strCompoundName);
                // The bool result is ignored; with no databank match, MW and NBP come back as 0
                // and UFL and LFL keep the new CompoundInfo's default of 0.
                GetDataBankEntry(dataBankInfo.id, ref dataBankInfo.dblCompoundMW, ref dataBankInfo.dblCompoundNBP, ref dataBankInfo.dblCompoundUFL, ref dataBankInfo.dblCompoundLFL);
                // Mass and mole are stored as fractions; GenerateReport multiplies them by 100 for
                // display.
                dataBankInfo.dblCompoundMass = lstMass[i];
                dataBankInfo.dblCompoundMole = lstMole[i];
                mixInfo.lstCompoundInfo.Add(dataBankInfo);
            }
            return mixInfo;
        }

        /// <summary>
        /// Scans the bank list for the first entry whose DatabankIndex.ID equals id. MW and NBP
        /// come from that entry, while the flammability limits come from the CompoundBankManager
        /// compound at the same id. With no match, it returns false, mw and nbp are 0, and ufl and
        /// lfl are left as passed in.
        /// </summary>
        public static bool GetDataBankEntry(int id, ref double mw, ref double nbp, ref double ufl, ref double lfl)
        {
            mw = 0;
            nbp = 0;
            bool found = false;
            foreach (ReactionHelper.BankData data in ReactionHelper.BankData.GetBankDataList())
            {
                if (data.DatabankIndex.ID == id)
                {
                    mw = data.MW;
                    nbp = data.NBP;
                    Compound cmpd = new CompoundBankManager().CompoundAt(id);
                    ufl = cmpd.Pcp[Compound.Upper_Flammability_Limit].Val;
                    lfl = cmpd.Pcp[Compound.Lower_Flammability_Limit].Val;
                    found = true;
                    break;
                }
            }
            return found;
        }

        public Section GenerateReport(MixtureInfo mixInfo)
        { 
            ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            Dictionary<string, string> dict = new Dictionary<string, string>();
           
            Section sec = flowDoc.GetElementByName<Section>("sec_data");
            TableRowGroup trg = sec.FindName("trg_data") as TableRowGroup;

            TableRowGroup trgHeader = sec.FindName("trg_header") as TableRowGroup;
            trgHeader.WireUnit();          
         
            // The first template row is saved as XAML before the group is cleared, so the group
            // ends up holding only the filled rows and each compound gets its own parsed copy.
            string rowTemplate = XamlWriter.Save(trg.Rows[0]);
            trg.Rows.Clear();

            for (int i = 0; i < mixInfo.lstCompoundInfo.Count(); i++)
            {
                dict.Add("@Name", mixInfo.lstCompoundInfo[i].strCompoundName);
                dict.Add("@Formula", mixInfo.lstCompoundInfo[i].strCompoundFormula);             
                // This format gives at least two decimals and a group separator, e.g. 1234.5
                // becomes "1,234.50" under a culture that uses commas and dots.
                dict.Add("@MW", string.Format("{0:#,0.00}", mixInfo.lstCompoundInfo[i].dblCompoundMW));
                dict.Add("@Mass", string.Format("{0:#,0.00}", mixInfo.lstCompoundInfo[i].dblCompoundMass * 100)); // value in %
                dict.Add("@Mole", string.Format("{0:#,0.00}", mixInfo.lstCompoundInfo[i].dblCompoundMole * 100));
                double nbp = mixInfo.lstCompoundInfo[i].dblCompoundNBP;
                // The stored boiling point is converted to the display temperature unit of the
                // unit system set at the top of this method.
                nbp = UnitTool.ToTemp(nbp);                
                dict.Add("@NBP", string.Format("{0:#,0.00}", nbp));   
                dict.Add("@UFL", string.Format("{0:#,0.00}", mixInfo.lstCompoundInfo[i].dblCompoundUFL));
                dict.Add("@LFL", string.Format("{0:#,0.00}", mixInfo.lstCompoundInfo[i].dblCompoundLFL));
               
                TableRow rowData = XamlReader.Parse(rowTemplate) as TableRow;
                rowData.WireDict(dict);
                trg.Rows.Add(rowData);
                // The dictionary is reused for each row, and Add throws on an existing key, so it
                // must be cleared before the next compound.
                dict.Clear();
            }
            return sec;
        }

        //For report section - distinct mixtures 
        public Table FillHeader()
        {   
            // Assumes the document's first block is a Table; any other block makes the as-cast
            // give null.
            Table tblMixList = (flowDoc.Blocks.FirstBlock) as Table;
            
            Dictionary<string, string> dict1 = new Dictionary<string, string>();
            tblMixList.WireDict(dict1);
           
            ImageHelper.AddMainLogoToCell(tblMixList.GetElementByName<TableCell>("logoCell"));
            return tblMixList;
        }

        //Report section of Mixture name and scenario name
        public Section FillNames(MixtureInfo mi)
        {
            Section secMixScenTable = flowDoc.GetElementByName<Section>("sec_scenario_list");
            TableRowGroup trg = secMixScenTable.FindName("trg_mix_name") as TableRowGroup;

            string strScenario = string.Empty;

            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("@MixtureName", mi.strMixtureName);
            // Each scenario name is followed by "; ", so ["S1", "S2"] becomes "S1; S2; ".
            foreach (string s in mi.strlstScenario)
            {
                strScenario = strScenario + s + "; ";
            }
            dict.Add("@Scenario", strScenario);
            trg.WireDict(dict);
            return secMixScenTable;
        }     


        /// <summary>
        /// Skips scenarios with no React entry or whose reaction is exactly "NO REACTION" or
        /// "DEFAULT" (the comparison is case-sensitive). Only the first scenario seen for each
        /// distinct reaction and mixture pair is kept. The shared list itself is returned, not a
        /// copy.
        /// </summary>
        public List<ReactMixScenario> GetList(List<Scenario> scList)
        {
            ReactMixScenario rxnMix = new ReactMixScenario();
            rxnMix.strScenarioName = string.Empty;
            rxnMix.strReactName = string.Empty;
            rxnMix.strMixture = string.Empty;

            foreach (Scenario sc in scList)
            {
                string chemrxnPath = sc.Name + ".scenario.i.React";
                string strRxName;

                if ((SuperHelper.Db.TryGetVarEntryDesc(chemrxnPath, out strRxName)) && 
                    (string.Compare(strRxName, "NO REACTION") != 0 ) && 
                    (string.Compare(strRxName, "DEFAULT") != 0))
                {
                    string strMixName = SuperHelper.Db.GetDesc(sc.Name + ".scenario.i.Mixture", "");

                    if (CanAddReaction(strRxName, strMixName))
                    {
                        rxnMix = new ReactMixScenario();
                        rxnMix.strReactName = strRxName;
                        rxnMix.strScenarioName = sc.Name;
                        rxnMix.strMixture = strMixName;
                        lstRxnMixSc.Add(rxnMix);
                    }
                }
            }
            return lstRxnMixSc;
        }

        /// <summary>
        /// Returns false when any stored entry has both the same reaction and the same mixture; a
        /// match on only one of the two still allows the add.
        /// </summary>
        public bool CanAddReaction(string strRxName, string strMixName)
        {
            bool blCanAdd = true;
           foreach(ReactMixScenario r in lstRxnMixSc)
           { 
               if ((string.Compare(r.strReactName, strRxName) == 0) && (string.Compare(r.strMixture, strMixName) == 0))
               {
                   blCanAdd = false;                   
               }
           }
            return blCanAdd;
        }
    } 

    public class LstReactMixScenario
    {
        public List<ReactMixScenario> reactScenario;
    }

    public class ReactMixScenario
    {
        public string strScenarioName;
        public string strReactName;
        public string strMixture;
    }

    /// <summary>
    /// strlstScenario may hold several scenario names, which FillNames joins into one cell.
    /// </summary>
    public class MixtureInfo
    {
        public string strMixtureName;
        public string strChemRXN;
        public List<string> strlstScenario = new List<string>();
        public List<CompoundInfo> lstCompoundInfo = new List<CompoundInfo>();
    }

    public class CompoundInfo
    {
        public int id;
        public string strCompoundName;
        public string strCompoundFormula;
        public double dblCompoundMass;
        public double dblCompoundMole;
        public double dblCompoundMW;
        public double dblCompoundNBP;
        public double dblCompoundUFL;
        public double dblCompoundLFL;
    }

    /// <summary>
    /// Turns the parallel lists of a NoiseSummarySection into user and fence tables, and marks each
    /// row by comparing the release duration with the allowed exposure time.
    /// </summary>
    public class NoiseSummarySectionHelper
    {
        NoiseSummarySection noiseSummarySection;

        public NoiseSummarySectionHelper(NoiseSummarySection noiseSummarySection)
        {
            this.noiseSummarySection = noiseSummarySection;
        }

        public Section CreateReport(Scenario scenario, ScModel model)
        {
            string durSuffix = null;
            Section noiseSummarySectionElement = null;

            // The input key for the duration depends on the model; any other ModelKey leaves the
            // suffix null, and the method returns null.
            if (model.ModelKey == "2pfjet")
                durSuffix = "td";
            else if (model.ModelKey == "gfjet")
                durSuffix = "dur";
            else if (model.ModelKey == "2pjet")
                durSuffix = "td";
            else if (model.ModelKey == "jetd")
                durSuffix = "Duration";
            if (!string.IsNullOrEmpty(durSuffix))
            {
                // The {0} placeholder uses the Scenario object's string form.
                string path = string.Format("{0}.scenario.{1}.i.{2}", scenario, model.ModelKey, durSuffix);
                double releaseDuration = SuperHelper.Db.GetVal(path, double.NaN);
                // The stored value is divided by 3600 before comparison, e.g. 7200 becomes 2. A
                // missing value stays NaN, every >= test against it is false, and rows then read
                // "OK".
                releaseDuration /= 3600;
                noiseSummarySectionElement = XamlHelper.Load<Section>("Others.NoiseSummarySection");

                // Assumes the noise table is the section's second block.
                Table tblNoiseSum = noiseSummarySectionElement.Blocks.FirstBlock.NextBlock as Table;
                TableRowGroup trgNoiseSumUserHdr = noiseSummarySectionElement.GetElementByName<TableRowGroup>("trgNoiseSumUserHdr");
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@uLen1", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                trgNoiseSumUserHdr.WireDict(dict);

                TableRowGroup trgNoiseSumUser = noiseSummarySectionElement.GetElementByName<TableRowGroup>("trgNoiseSumUser");
                string rowTemplate = XamlWriter.Save(trgNoiseSumUser.Rows[0]);
                trgNoiseSumUser.Rows.Clear();
                string strPath = string.Format("{0}.scenario.{1}.o.sound.user.dB", scenario, model.ModelKey);
                List<double> lstDb = SuperHelper.Db.GetList(strPath);
                // User rows are built only when the database holds dB values. The row count comes
                // from SndPresLvlUser, so DistUser and MaxAllowExpTimeUser must be at least as
                // long.
                if (lstDb != null && lstDb.Count > 0)
                {
                    trgNoiseSumUser.Rows.Clear();
                    for (int i = 0; i < noiseSummarySection.SndPresLvlUser.Count; i++)
                    {
                        TableRow rowData = XamlReader.Parse(rowTemplate) as TableRow;
                        dict = new Dictionary<string, string>();
                        dict.Add("@SndPresLvlUser", noiseSummarySection.SndPresLvlUser[i].ToString("#,0.####"));
                        // A distance of 1.0002 or less is shown as "Not exceeded" and gets "-" for
                        // duration, e.g. 1.0 gives "Not exceeded".
                        if (noiseSummarySection.DistUser[i] > 1.0002)
                        {
                            dict.Add("@DistUser", UnitTool.ToLen(noiseSummarySection.DistUser[i]).ToString("#,0.####"));
                        }
                        else
                        {
                            dict.Add("@DistUser", "Not exceeded");
                        }
                        if (noiseSummarySection.MaxAllowExpTimeUser != null)
                        {
                            // "#,0.####" keeps up to four decimals, e.g. 85.123456 becomes
                            // "85.1235".
                            dict.Add("@MaxAllowExpTimeUser", noiseSummarySection.MaxAllowExpTimeUser[i].ToString("#,0.####"));
                            if (noiseSummarySection.DistUser[i] > 1.0002)
                            {
                                if (releaseDuration >= noiseSummarySection.MaxAllowExpTimeUser[i])
                                    dict.Add("@DurationUser", "Exceeded");
                                else
                                    dict.Add("@DurationUser", "OK");
                            }
                            else
                            {
                                dict.Add("@DurationUser", "-");
                            }
                        }
                        else
                        {
                            // With no exposure-time list, the @MaxAllowExpTimeUser key is never
                            // added, and the duration reads "Undefined".
                            dict.Add("@DurationUser", "Undefined");
                        }
                        rowData.WireDict(dict);
                        trgNoiseSumUser.Rows.Add(rowData);
                    }
                    // Empties the wrapped object's list, so another call with the same
                    // NoiseSummarySection builds no user rows.
                    noiseSummarySection.SndPresLvlUser.Clear();
                }
                else
                {
                    // With no user data, both the header and the data row groups are removed, so
                    // no empty table part is left.
                    tblNoiseSum.RowGroups.Remove(trgNoiseSumUserHdr);
                    tblNoiseSum.RowGroups.Remove(trgNoiseSumUser);
                }

                TableRowGroup trgNoiseSumFenceHdr = noiseSummarySectionElement.GetElementByName<TableRowGroup>("trgNoiseSumFenceHdr");
                dict = new Dictionary<string, string>();
                dict.Add("@uLen1", UnitTool.GetCurrentUnitDisplay(UnitConverter.LENGTH));
                trgNoiseSumFenceHdr.WireDict(dict);

                TableRowGroup trgNoiseSumFence = noiseSummarySectionElement.GetElementByName<TableRowGroup>("trgNoiseSumFence");
                string rowTemplate1 = XamlWriter.Save(trgNoiseSumFence.Rows[0]);
                trgNoiseSumFence.Rows.Clear();

                string strPath1 = string.Format("{0}.scenario.{1}.o.sound.fence.dB", scenario, model.ModelKey);
                List<double> lstDb1 = SuperHelper.Db.GetList(strPath1);
                // Fence rows also require the first dB value to be above zero.
                if (lstDb1 != null && lstDb1.Count > 0 && lstDb1[0] > 0)
                {
                    // DWDistFence sets the row count; CwDistFence, ElevFence, SndPresLvlFence and
                    // MaxAllowExpTimeFence are read at the same index, and lengths go through
                    // UnitTool.ToLen.
                    for (int i = 0; i < noiseSummarySection.DWDistFence.Count; i++)
                    {
                        TableRow rowData = XamlReader.Parse(rowTemplate1) as TableRow;
                        dict = new Dictionary<string, string>();
                        dict.Add("@DWDistFence", UnitTool.ToLen(noiseSummarySection.DWDistFence[i]).ToString("#,0.####"));
                        dict.Add("@CwDistFence", UnitTool.ToLen(noiseSummarySection.CwDistFence[i]).ToString("#,0.####"));
                        dict.Add("@ElevFence", UnitTool.ToLen(noiseSummarySection.ElevFence[i]).ToString("#,0.####"));

                          dict.Add("@SndPresLvlFence", noiseSummarySection.SndPresLvlFence[i].ToString("#,0.####"));
                        if (noiseSummarySection.MaxAllowExpTimeFence != null)
                        {
                            dict.Add("@MaxAllowExpTimeFence", noiseSummarySection.MaxAllowExpTimeFence[i].ToString("#,0.####"));
                            // Unlike the user rows, fence rows have no distance gate, so every row
                            // with an exposure time is marked "Exceeded" or "OK".
                            if (releaseDuration >= noiseSummarySection.MaxAllowExpTimeFence[i])
                                dict.Add("@DurFence", "Exceeded");
                            else
                                dict.Add("@DurFence", "OK");
                        }
                        else
                        {
                            dict.Add("@DurFence", "Undefined");
                        }
                        rowData.WireDict(dict);
                        trgNoiseSumFence.Rows.Add(rowData);
                    }
                    noiseSummarySection.DWDistFence.Clear();
                }
                else
                {
                    tblNoiseSum.RowGroups.Remove(trgNoiseSumFenceHdr);
                    tblNoiseSum.RowGroups.Remove(trgNoiseSumFence);
                }
                // The section is discarded only when both source lists are null.
                if ((noiseSummarySection.SndPresLvlUser == null) && (noiseSummarySection.DWDistFence == null))
                { noiseSummarySectionElement = null; }
            }
            return noiseSummarySectionElement;
        }
    }
}
