/*
 * Drives a view where the user picks a relief valve model and reads its back-pressure curve. The
 * constructor loads the model and curve tables through Functions.library and builds a manufacturer
 * list. Setting SelectedManufacturer tells bindings to re-read ModelsList, which filters Models by
 * manufacturer ID. Setting SelectedModelIndex tells them to re-read CurvesList, whose getter maps
 * the index to a model and refills the curve lists. SimpleCommand wraps delegates as an ICommand.
 */
using zalneTec.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;

using System.Windows.Input;

namespace zalneTec.App
{
    public class ImportPRVBackPVM: ViewModelBase
    {
        double ms = 0;
        /// <summary>
        /// Fracs and Percents run in parallel: entry i of each comes from the same curve row. Both
        /// are replaced on every CurvesList read with a valid index.
        /// </summary>
        public List<double> Fracs { get; set; }
        public List<double> Percents { get; set; }
        public string CurvesSource { get; set; }
        public string Stats
        {
            get
            {
                return "";
            }
        }
        public DataTable Manufacturers { get; set; }
        public DataTable Curves { get; set; }
        public DataTable Models { get; set; }
        public DataTable ModelsList
        {
            get
            {
                // A chosen manufacturer (ID above 0) filters the models; otherwise all are listed.
                if (selectedManufacturer > 0)
                {
                    // Models.DefaultView is the table's one shared view, so this filter replaces
                    // whatever filter PRVModel left on it. ToTable copies the matching rows, so
                    // later filter changes do not touch the returned table.
                    DataView dv = Models.DefaultView;
                    dv.RowFilter = string.Format("Manufacturer = {0}", selectedManufacturer);
                    return dv.ToTable();
                }
                else
                    return Models;
            }
        }
        /// <summary>
        /// The getter changes state when the index is 0 or more: it sets SelectedModel (raising
        /// PRVModel), CurvesSource, Fracs and Percents. The index counts rows of ModelsList under
        /// the current manufacturer, so it only points at the intended model while that
        /// manufacturer is still selected. With index -1 it returns Models, not curve rows.
        /// </summary>
        public DataTable CurvesList
        {
            get
            {
                if (selectedModelIndex >= 0)
                {

                    SelectedModel = Convert.ToInt32(ModelsList.Rows[selectedModelIndex]["ID"].ToString());
                    CurvesSource = ModelsList.Rows[selectedModelIndex]["Source"].ToString();
                    DataView dv = Curves.DefaultView;
                    dv.RowFilter = string.Format("Model = {0}", SelectedModel);
                    Fracs = new List<double>();
                    Percents = new List<double>();
                    DataTable dt = dv.ToTable();
                    foreach (DataRow dr in dt.Rows)
                    {
                        Fracs.Add(Convert.ToDouble(dr["FractionOpen"].ToString()));
                        Percents.Add(Convert.ToDouble(dr["PercentBP"].ToString()));
                    }
                    return dt;
                }
                else
                    return Models;
            }
        }
        public string PRVModel
        {
            get
            {
                // Returns the Description of the model whose ID equals selectedModel, or "" when
                // none is chosen or none matches. The getter also leaves Models.DefaultView
                // filtered to that ID.
                if (SelectedModel > 0)
                {
                    DataView dv = Models.DefaultView;
                    dv.RowFilter = string.Format("ID={0}", selectedModel);
                    if (dv.ToTable().Rows.Count > 0)
                        return dv.ToTable().Rows[0]["Description"].ToString();
                }
                return "";
            }
        }
        int selectedModel;
        public int SelectedModel
        {
            get
            {
                return selectedModel;
            }
            set
            {
                selectedModel = value;
                OnPropertiesChanged("PRVModel");
            }
        }

        int selectedModelIndex = 0;
        int selectedManufacturer = 0;
        public int SelectedModelIndex {
            get { return selectedModelIndex; }
            set {
                selectedModelIndex = value;
                // Bindings re-read CurvesList after this notice, and that re-read is what updates
                // SelectedModel and the curve lists.
                OnPropertiesChanged("PRVModel", "CurvesList", "ModelSelected");
            }
        }
        public int SelectedManufacturer
        {
            get { return selectedManufacturer; }
            set {
                selectedManufacturer = value;
                OnPropertiesChanged("ManufacturerSelected", "ModelsList", "ModelSelected");
            }
        }
        public bool ManufacturerSelected
        {
            get { return selectedManufacturer > 0; }
        }
        public bool ModelSelected
        {
            get { return SelectedModelIndex >= 0; }
        }

        public ImportPRVBackPVM()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Manufacturers = new DataTable();
            Manufacturers.Columns.Add("ID");
            Manufacturers.Columns.Add("Name");
            // The ID -1 row heads the list as a placeholder. ModelsList treats only IDs above 0 as
            // a chosen manufacturer.
            DataRow dtr = Manufacturers.NewRow();
            dtr["ID"] = -1;
            dtr["Name"] = "--- Select Manufacturer ---";
            Manufacturers.Rows.Add(dtr);
            for (int i = 1; i <= 100; i++)
            {
                dtr = Manufacturers.NewRow();
                dtr["ID"] = i.ToString();
                dtr["Name"] = string.Format("Dummy Manufacturer {0}", i);
                Manufacturers.Rows.Add(dtr);
            }
            Models = Functions.library.GetPRVModels();
            Curves = Functions.library.GetPRVModelsBackP();
            // The field is set directly, so no notice fires. A value of -1 makes ModelsList return
            // every model; the property setter below then raises the CurvesList and PRVModel
            // notices.
            selectedManufacturer = -1;
            SelectedModelIndex = -1;
            sw.Stop();
            ms = sw.ElapsedMilliseconds;
            OnPropertiesChanged("Stats", "Manufacturers");
        }
    }
    /// <summary>
    /// Forwards ICommand calls to the delegates given at construction. Without a predicate,
    /// CanExecute always returns true.
    /// </summary>
    public class SimpleCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public SimpleCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }
        public bool CanExecute(object parameter)
        {
            return (_canExecute == null) || _canExecute(parameter);
        }
        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// Handlers are not stored, so this command never raises CanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
