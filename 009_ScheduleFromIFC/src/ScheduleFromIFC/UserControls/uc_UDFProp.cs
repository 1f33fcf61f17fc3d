using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Teamplan;

namespace ScheduleFromIFC.UserControls
{
    /// <summary>
    /// Fifth wizard page: each grid row maps a property to a User Defined Field on the bars or
    /// activities, with the way the values of an activity's products are combined; the rows are
    /// kept in Shared.PropertyUDFMap.
    /// </summary>
    public partial class uc_UDFProp : uc_Base
    {
        private List<UDFDef> mTaskUDFs = new List<UDFDef>();
        private List<UDFDef> mBarUDFs = new List<UDFDef>();

        public uc_UDFProp()
        {
            InitializeComponent();
            SetFormText();
            // The combo items are these localized texts, and CellValueChanged maps a picked text
            // back by comparing with the same texts. If two members give the same text, the later
            // member wins.
            foreach (UDFPropertMap.UDFDataType t in Enum.GetValues(typeof(UDFPropertMap.UDFDataType)))
                colDataType.Items.Add(DataTypeText(t));
            foreach (UDFPropertMap.UDFObjType t in Enum.GetValues(typeof(UDFPropertMap.UDFObjType)))
                colObjType.Items.Add(ObjTypeText(t));
        }

        public override void OnLoad()
        {
            // The map and the grid rows are not rebuilt on a revisit, so rows added earlier stay.
            if (Shared.PropertyUDFMap == null) Shared.PropertyUDFMap = new List<UDFPropertMap>();
            lsb_properties.Items.Clear();
            foreach (RankedName rn in TPF.ReadModelProperties(Shared.SelectedModels))
            {
                lsb_properties.Items.Add(rn.Name);
            }
            // Read on every visit; SetUDFNameChoices offers names from these two lists.
            mTaskUDFs = TPF.ListAvilableUDFSforType(Shared.tpPrj, ppObjectType.ppTask);
            mBarUDFs = TPF.ListAvilableUDFSforType(Shared.tpPrj, ppObjectType.ppBar);
            RescaleControlText(this);
            OnStatusChange();
        }

        #region Interface Methods Overrides
        public override bool CanGoNext()
        {
            // Next is never offered from this page; CanExecute decides whether the wizard can run.
            return false;
        }
        public override bool CanExecute()
        {
            return Shared.HierarchyLevels.Count > 0;
        }
        #endregion

        private void SetFormText()
        {
            lbl_UDFTitle.Text = Langs.GT("UDF_Title", "map properties to User Defined Fields");
            lbl_UDFSelection.Text = Langs.GT("UDFSelectionTitle", "Properties to map");
            colPropertyName.HeaderText = Langs.GT("UDFTable_PropertyName", "Property");
            colUDFName.HeaderText = Langs.GT("UDFTable_UDFName", "UDF name");
            colDataType.HeaderText = Langs.GT("UDFTable_DataType", "Data type");
            colObjType.HeaderText = Langs.GT("UDFTable_ObjType", "Object");
            toolTip1.SetToolTip(dgv_UDFMap, Langs.GT("UDF_TIP_Selected", "Each row maps a property to a User Defined Field"));
            toolTip1.SetToolTip(btn_test, Langs.GT("UDF_TEstConvert_TIP", "Test the conversion of the property values to the data type"));
            btn_add.ImageKey = "ArrowRight";
            btn_remove.ImageKey = "ArrowLeft";
            btn_test.ImageKey = "Details";
        }

        private static string DataTypeText(UDFPropertMap.UDFDataType t)
        {
            return Langs.GT("UDFGroupValType_" + t.ToString(), t.ToString());
        }

        private static string ObjTypeText(UDFPropertMap.UDFObjType t)
        {
            return Langs.GT("UDFObjType_" + t.ToString(), t.ToString());
        }

        /// <summary>
        /// The names a row may pick: a new field, or an existing field of the row's object type
        /// that can hold its data type.
        /// </summary>
        private void SetUDFNameChoices(DataGridViewRow row)
        {
            // Every row gets its map as Tag in btn_add_Click, before any cell value is set.
            UDFPropertMap map = (UDFPropertMap)row.Tag;
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)row.Cells[colUDFName.Index];
            cell.Items.Clear();
            cell.Items.Add(Langs.GT("UDFNAME_AddNew", "[Add New]"));
            List<UDFDef> udfs = null;
            // For object types other than Activity and Bar, only the new-field entry is offered.
            if (map.UDFObjectType == UDFPropertMap.UDFObjType.Activity) udfs = mTaskUDFs;
            if (map.UDFObjectType == UDFPropertMap.UDFObjType.Bar) udfs = mBarUDFs;
            if (udfs != null)
            {
                cell.Items.AddRange(UDFDef.ListQualifyingNames(udfs, UDFPropertMap.FieldTypeForUDFDataType(map.DataType)));
            }
            // After a data type or object type change, a name no longer offered falls back to the
            // new-field entry.
            if (!cell.Items.Contains(map.UDFName))
            {
                map.UDFName = Langs.GT("UDFNAME_AddNew", "[Add New]");
            }
            // The value is always one of the cell's items. Setting it raises CellValueChanged,
            // where the name already equals map.UDFName, so the handler does nothing.
            cell.Value = map.UDFName;
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            if (lsb_properties.SelectedItem == null) return;
            string prop = lsb_properties.SelectedItem.ToString();
            // Each property is mapped by at most one row.
            if (UDFPropertMap.CollectionContainsPropertyName(Shared.PropertyUDFMap, prop))
            {
                Shared.LG.AddMsg(Langs.GT("DuplicateUDFPropertyName", "The property is already mapped to a UDF"), prop, MessageType.eWarning);
                return;
            }
            UDFPropertMap map = new UDFPropertMap(prop);
            Shared.PropertyUDFMap.Add(map);
            DataGridViewRow row = dgv_UDFMap.Rows[dgv_UDFMap.Rows.Add()];
            // Tag goes on before the cells are filled, because each value set raises
            // CellValueChanged, which skips rows without a map.
            row.Tag = map;
            row.Cells[colPropertyName.Index].Value = prop;
            row.Cells[colDataType.Index].Value = DataTypeText(map.DataType);
            row.Cells[colObjType.Index].Value = ObjTypeText(map.UDFObjectType);
            SetUDFNameChoices(row);
        }

        private void btn_remove_Click(object sender, EventArgs e)
        {
            if (dgv_UDFMap.CurrentRow == null) return;
            Shared.PropertyUDFMap.Remove((UDFPropertMap)dgv_UDFMap.CurrentRow.Tag);
            dgv_UDFMap.Rows.Remove(dgv_UDFMap.CurrentRow);
        }

        /// <summary>
        /// A combo box choice is committed at once, so the map follows each pick.
        /// </summary>
        private void dgv_UDFMap_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgv_UDFMap.IsCurrentCellDirty)
            {
                // Committing here raises CellValueChanged on the pick itself, not when the cell is
                // left.
                dgv_UDFMap.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgv_UDFMap_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative index is the header row.
            if (e.RowIndex < 0) return;
            DataGridViewRow row = dgv_UDFMap.Rows[e.RowIndex];
            UDFPropertMap map = row.Tag as UDFPropertMap;
            if (map == null) return;
            string text = row.Cells[e.ColumnIndex].Value as string;
            if (e.ColumnIndex == colDataType.Index)
            {
                foreach (UDFPropertMap.UDFDataType t in Enum.GetValues(typeof(UDFPropertMap.UDFDataType)))
                    if (DataTypeText(t) == text) map.DataType = t;
                SetUDFNameChoices(row);
            }
            else if (e.ColumnIndex == colObjType.Index)
            {
                foreach (UDFPropertMap.UDFObjType t in Enum.GetValues(typeof(UDFPropertMap.UDFObjType)))
                    if (ObjTypeText(t) == text) map.UDFObjectType = t;
                SetUDFNameChoices(row);
            }
            else if (e.ColumnIndex == colUDFName.Index && text != null && text != map.UDFName)
            {
                // This row still holds its old name, so only other rows are matched. A duplicate
                // is only warned about and is still assigned.
                if (UDFPropertMap.CollectionContainsUDFName(Shared.PropertyUDFMap, text))
                {
                    Shared.LG.AddMsg(Langs.GT("DuplicateUDFName", "Duplicate assignment to UDF Name"), text, MessageType.eWarning);
                }
                map.UDFName = text;
            }
        }

        /// <summary>
        /// Lists each distinct value of the current row's property and whether it converts to the
        /// row's data type.
        /// </summary>
        private void btn_test_Click(object sender, EventArgs e)
        {
            if (dgv_UDFMap.CurrentRow == null) return;
            UDFPropertMap map = (UDFPropertMap)dgv_UDFMap.CurrentRow.Tag;
            Dictionary<string, bool> results = TPF.TestConvertDistinctEntriesForProperty(map.PropertyName, UDFPropertMap.FieldTypeForUDFDataType(map.DataType));
            int fails = 0;
            foreach (bool ok in results.Values) if (!ok) fails++;
            lsv_Test.Items.Clear();
            // Both formats get the fail count and the total, e.g. 3 failing of 10 distinct values
            // gives "3 of 10 values cannot be converted".
            if (fails == 0)
                lsv_Test.Items.Add(string.Format(Langs.GT("ShowingXofYPass", "All {1} values can be converted"), fails, results.Count));
            else
                lsv_Test.Items.Add(string.Format(Langs.GT("ShowingXofYFail", "{0} of {1} values cannot be converted"), fails, results.Count));
            // One line per distinct value with its pass or fail.
            foreach (string val in results.Keys)
            {
                ListViewItem lvi = new ListViewItem(val);
                lvi.SubItems.Add(Langs.BoolToPassFail(results[val]));
                lsv_Test.Items.Add(lvi);
            }
        }
    }
}
