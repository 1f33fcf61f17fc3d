/*
 * Lets the user edit an ordered list of task-value definitions in a modal dialog, then writes them
 * back only if the user accepts. SetDefinitions clones the caller's definitions into
 * UncommitedDefinitions, binds them to the list box and shows the form. Load builds the rule table
 * (ParamaterOptionsMatrix) and the field-type combo, then selects the first entry. Each selection
 * rebuilds the option combos from the rule table and loads the entry's stored values. The edit
 * handlers write straight into the selected clone, and f_SuppressEvents keeps those handlers from
 * firing while the code itself fills the controls. On Apply the clones are validated against the
 * connected project; on acceptance SetDefinitions replaces the caller's slots with fresh clones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PowerNet3
{
    public partial class frmTaskProperties : Form
    {

        #region PrivateVAriables

        /// <summary>
        /// One entry in the Source, Member and Drives combos. GenericEnum holds the enum value as
        /// an int, so one item type serves all three enums; enabled is read by HomeDrawCombo to
        /// grey the item out and by the commit handlers to undo the choice of a greyed item.
        /// </summary>
        private class CustComboItem
        {
            public string Text { get; set; }
            public string UKText { get; set; }
            public bool enabled { get; set; }
            public int GenericEnum { get; set; }
            
            /// <summary>
            /// TextCode is the translation key. UKText keeps the key as given and Text holds
            /// Langs.GT's result for it. Every item starts enabled; only SetComboDisabledFlags
            /// clears the flag, and only on Drives items.
            /// </summary>
            public CustComboItem(string TextCode, int EnumValue)
            {
                UKText = TextCode;
                Text = Langs.GT(TextCode);
                enabled = true;
                GenericEnum = EnumValue;
            }
        }

        /// <summary>
        /// One entry in the field-type combo (cbo_properties), pairing a TaskValueName with its
        /// translated caption and a numeric ID used as the combo's ValueMember.
        /// </summary>
        private class ComboDisplayListItem : IComparable<ComboDisplayListItem>
        {
            private string _DispalyName;
            private ProjectValueDefinition.TaskValueName _Paramater;
            public string Description { get { return _DispalyName; } }
            public int ID { get; set; }
            internal ProjectValueDefinition.TaskValueName Paramater { get { return _Paramater; } }


            /// <summary>
            /// IDnumber is a shared counter passed by ref. It is incremented before being stored,
            /// so a loop that starts the counter at 0 gives IDs 1, 2, 3 and so on, each unique
            /// within one build of the list.
            /// </summary>
            internal ComboDisplayListItem(ProjectValueDefinition.TaskValueName Param, ref int IDnumber)
            {
                IDnumber += 1;
                ID = IDnumber;
                _Paramater = Param;
                _DispalyName = Langs.GT("TaskValueName_" + _Paramater.ToString());
            }

            /// <summary>
            /// Compares by translated caption, so Sort orders the combo alphabetically in the
            /// user's language rather than in enum order.
            /// </summary>
            public int CompareTo(ComboDisplayListItem other)
            {
                return _DispalyName.CompareTo(other._DispalyName);
            }
        }

        /// <summary>
        /// One row of the rule table: for one field type, which sources, members, drive targets and
        /// display options may be offered. SetAllowedOptionValues and
        /// SetAllowedCheckOptionsforDrivesParameter build and enable controls from these flags.
        /// </summary>
        private class AllowedProjectValueCombinations
        {
            /// <summary>
            /// Arguments are positional in this order: bar source, task source, short-name member,
            /// sort-order member, fill member and fill drive, named parameter, shape drive, image
            /// drive. CanBeInCell and CanBeInSummary are not arguments; they start true and are
            /// cleared after construction where needed.
            /// </summary>
            public AllowedProjectValueCombinations(ProjectValueDefinition.TaskValueName Prop, Boolean Bar, Boolean Task, Boolean ShortName, Boolean Sort, Boolean fill, Boolean named, Boolean shape, Boolean Image)
            {
                Property = Prop;
                PropertyDispalyName = Langs.GT("TaskValueName_" + Prop.ToString());
                CanUseBarValue = Bar;
                CanUseTaskValue = Task;
                ValueCanBeShortName = ShortName;
                ValueCanBeSortOrder = Sort;
                ValueCanBeFill = fill;
                NamedItem = named;
                ValueCanBeShapeNo = shape;
                ValueCanBeImageNo = Image;
                CanBeInCell = true;
                CanBeInSummary = true;
            }

            public ProjectValueDefinition.TaskValueName Property { get; set; }
            public string PropertyDispalyName { get; set; }

            public Boolean CanUseBarValue { get; set; }
            public Boolean CanUseTaskValue { get; set; }

            public Boolean ValueCanBeShortName { get; set; }
            public Boolean ValueCanBeSortOrder { get; set; }
            public Boolean ValueCanBeFill { get; set; }
            public Boolean NamedItem { get; set; }
            public Boolean ValueCanBeShapeNo { get; set; }
            public Boolean ValueCanBeImageNo { get; set; }

            public Boolean CanBeInCell { get; set; }
            public Boolean CanBeInSummary { get; set; }
        }

        /// <summary>
        /// Backing list for cbo_properties, one item per TaskValueName value, sorted by caption.
        /// </summary>
        private List<ComboDisplayListItem> PropertiesSelector = null;
        /// <summary>
        /// Working clones of the caller's definitions, bound to lst_ChoosenProperties. List index
        /// and Rank are kept equal: Add, Remove and the move buttons renumber or swap Rank and then
        /// re-sort.
        /// </summary>
        private List<ProjectValueDefinition> UncommitedDefinitions = null;
        /// <summary>
        /// Rule table built by PopulateCombinationsList on Load; stays null until then, and
        /// GetAllowedOptionsForParamater returns null while it is null.
        /// </summary>
        private List<AllowedProjectValueCombinations> ParamaterOptionsMatrix = null;
        /// <summary>
        /// Field type the option combos were last built for. It lets SetAllowedOptionValues skip
        /// rebuilding when the next selected entry has the same type, as long as the panel is still
        /// enabled.
        /// </summary>
        private ProjectValueDefinition.TaskValueName CurrentOptionType=ProjectValueDefinition.TaskValueName.BLANK;

        private Font ComboFont = new Font("Microsoft Sans Serif", 8.0F, FontStyle.Regular);

        /// <summary>
        /// Both minimums are re-read from the controls' MinimumSize on every form resize and used
        /// to share out the spare width.
        /// </summary>
        private Size f_MinPanelSize = new Size(0,0);
        private int f_MinPropertiesWidth = 0;

        /// <summary>
        /// When true, the change handlers return without touching the selected definition. Methods
        /// that fill controls save the old value, set it, and restore it afterwards so nested calls
        /// keep the outer setting.
        /// </summary>
        private Boolean f_SuppressEvents = false;
        /// <summary>
        /// Project used to check and pick code libraries, cost centres and UDFs. When null, those
        /// parameters fail validation.
        /// </summary>
        private Teamplan.Project f_viewProject = null;

        #endregion

        #region Initialisation

        public frmTaskProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the rule table must exist before any selection, because selecting an
        /// entry looks its type up in the table. SetDefinitions has already bound the list, since
        /// it calls ShowDialog, which raises this event.
        /// </summary>
        private void frmTaskProperties_Load(object sender, EventArgs e)
        {
            // Passes the form to the view manager's scaling of fonts and images before any layout
            // is worked out.
            Managers.ViewManager.ScaleFontAndImages(this, null);
            PopulateCombinationsList();
            PopulateTextFields();
            
            // Clearing the selection first hides the overlay combo and disables the edit panel, so
            // the form starts in the "nothing selected" state even when the list is empty.
            lst_ChoosenProperties.SelectedIndex = (-1);
            
            // sets the drop down list as a child control of the listbox and gives it the appearence of being in situ
            lst_ChoosenProperties.Controls.Add(cbo_properties);
            
            // Selecting index 0 raises SelectedIndexChanged, which positions the overlay combo and
            // loads the first entry into the panel.
            if (lst_ChoosenProperties.Items.Count > 0) lst_ChoosenProperties.SelectedIndex = 0;

            // Runs the layout once by hand so the controls are placed for the current client size
            // before the form is shown.
            frmTaskProperties_Resize(null, null);
        }


        /// <summary>
        /// Sets the form icon and fills the field-type combo; the combo fill returns early if it
        /// already has items.
        /// </summary>
        private void PopulateTextFields()
        {
            this.Icon = Properties.Resources.POB_x16;
            
            PopulateAvaialablePropertyCombo();
        }
        
        #endregion

        #region Event Handlers

        /// <summary>
        /// Cancel makes SetDefinitions return false and leaves the caller's definitions untouched.
        /// </summary>
        private void Btn_Close_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

       
        
        /// <summary>
        /// If validation fails, the message ends with the translated text for ReturnandFix. Yes
        /// keeps the dialog open so the entries can be corrected; No closes with OK and commits the
        /// entries as they are.
        /// </summary>
        private void btn_Apply_Click(object sender, EventArgs e)
        {
            string IssueMessage = string.Empty;

            if (!SelectedValuesAreValid(out IssueMessage))
            {
                DialogResult Rc = MessageBox.Show(this, IssueMessage, Langs.GT("InvalidPropertyValueSelected"), MessageBoxButtons.YesNo);
                if (Rc == System.Windows.Forms.DialogResult.Yes) return;
            }

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Checks every working definition, not just the selected one, and joins each failing
        /// entry's text on its own line. It returns false if any entry fails.
        /// </summary>
        private Boolean SelectedValuesAreValid(out string issueMessage)
        {
            Boolean result = true;
            string SubMessage = string.Empty;
            issueMessage = string.Empty;


            foreach (ProjectValueDefinition PVD in UncommitedDefinitions)
            {
                if (!ValidateProjectValueDefinition(PVD, out SubMessage))
                {
                    result = false;
                    issueMessage += SubMessage + "\n";
                }
            }

            // Add the 'Solution'
            if (!result) issueMessage += "\n \n" + Langs.GT("ReturnandFix");

            return result;
        }

        /// <summary>
        /// Only Code, the four cost/income types, UDF and FIXEDITEM carry a parameter that is
        /// checked here; all other types always pass. SubMessage gathers the text of every failed
        /// check for this entry.
        /// </summary>
        private Boolean ValidateProjectValueDefinition(ProjectValueDefinition PVD, out string SubMessage)
        {
            Boolean result = true;
            SubMessage = string.Empty;

            if (PVD.Moniker == ProjectValueDefinition.TaskValueName.Code)
            {
                if (!ValidateCodeLibraryParameter(PVD, ref SubMessage, result)) result = false;
            }

            if (isCostTypeValueName(PVD.Moniker))
            {
                if (!ValidateCostCentreParameter(PVD, ref SubMessage, result)) result = false;
            }

            if (PVD.Moniker == ProjectValueDefinition.TaskValueName.UDF)
            {
                if (!ValidateUDFParameter(PVD, ref SubMessage)) result = false;
            }

            // A FIXEDITEM that drives an image or a shape needs a parameter that parses as an
            // integer, for example "3"; text such as "abc" or an empty string fails. When it
            // drives content, the parameter is not checked.
            if (PVD.Moniker == ProjectValueDefinition.TaskValueName.FIXEDITEM)
            {
                int numberCheck;
                Boolean numOK = int.TryParse(PVD.Paramater, out numberCheck);
                if ((PVD.Drives == ProjectValueDefinition.TaskValueDrives.IMAGE || PVD.Drives == ProjectValueDefinition.TaskValueDrives.SHAPE)
                    && !numOK)
                {
                    result = false;
                    SubMessage += string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName);
                }
            }



            return result;
        }

        /// <summary>
        /// True for Cost, NetCost, Income and NetIncome, the four types whose parameter names a
        /// cost centre.
        /// </summary>
        private Boolean isCostTypeValueName(ProjectValueDefinition.TaskValueName Name)
        {
            switch (Name)
            {
                case ProjectValueDefinition.TaskValueName.Cost:
                case ProjectValueDefinition.TaskValueName.NetCost:
                    return true;
                case ProjectValueDefinition.TaskValueName.Income:
                case ProjectValueDefinition.TaskValueName.NetIncome:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A blank or whitespace-only parameter fails at once. Otherwise the name must appear in
        /// the connected project's UDF list for the chosen source, bar or task.
        /// </summary>
        private Boolean ValidateUDFParameter(ProjectValueDefinition PVD, ref string SubMessage)
        {
            if (PVD.Paramater.Trim() == string.Empty)
            {
                SubMessage += string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName);
                Logging.Msg(Logging.MessageType.WARNING, string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName), "FrmTaskproperties.ValidateUDFParameter",0);
                return false;
            }


            if (f_viewProject == null)
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("NotconnectedCantShowUDF"), "FrmTaskproperties.ValidateProjectValueDefinition", SubMessage);
                return false;
            }

            try
            {
               string UDFList = string.Empty;

               // For any other source, UDFList stays empty and the split yields one empty entry,
               // so a non-blank parameter is not found.
               if (PVD.Source == ProjectValueDefinition.TaskValueSource.BAR)
                 {
                  UDFList = f_viewProject.ListOfUDFsAsCommaSeparatedString(Teamplan.ppObjectType.ppBar);
                 }

               if (PVD.Source == ProjectValueDefinition.TaskValueSource.TASK)
                 {
                  UDFList = f_viewProject.ListOfUDFsAsCommaSeparatedString(Teamplan.ppObjectType.ppTask);
                 }

               // The list is comma separated and only the even positions are compared. For
               // "A,x,B,y" the loop checks "A" and "B" and skips "x" and "y".
               string[] Params = UDFList.Split(new char[] { ',' });

               for (int ctr = 0; ctr <= Params.GetUpperBound(0); ctr = ctr + 2)
                 {
                    if (Params[ctr] == PVD.Paramater) return true;
                 }

               SubMessage += string.Format(Langs.GT("ParameterNotFound"), PVD.Paramater);
               Logging.Msg(Logging.MessageType.WARNING, string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName), string.Format(Langs.GT("ParameterNotFound"), PVD.Paramater), "FrmTaskproperties.ValidateCostCentreParameter");
               return false;
            }
            catch (Exception err)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), err.Message, "FrmTaskproperties.ValidateCodeLibraryParameter");
                return false;
            }

        }

        /// <summary>
        /// A blank or whitespace-only parameter fails. Otherwise the parameter must match the Name
        /// of one of the project's code libraries exactly (case-sensitive).
        /// </summary>
        private Boolean ValidateCodeLibraryParameter(ProjectValueDefinition PVD, ref string SubMessage, Boolean Result)
        {
            if (PVD.Paramater.Trim() == string.Empty)
            {
                SubMessage += string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName);
                Logging.Msg(Logging.MessageType.WARNING, string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName), "FrmTaskproperties.ValidateCodeLibraryParameter",0);
                return false;
            }


            if (f_viewProject == null)
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("NotconnectedCantShowCodes"), "FrmTaskproperties.ValidateProjectValueDefinition", SubMessage);
                return false;
            }

            try
            {
                foreach (Teamplan.ICodeLibrary CL in f_viewProject.AllCodeLibrarys)
                {
                    if (CL.Name == PVD.Paramater) return true;
                }

                SubMessage += string.Format(Langs.GT("ParameterNotFound"), PVD.Paramater);
                Logging.Msg(Logging.MessageType.WARNING, string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName), string.Format(Langs.GT("ParameterNotFound"), PVD.Paramater), "FrmTaskproperties.ValidateCodeLibraryParameter");
                return false;
            }
            catch (Exception err)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), err.Message, "FrmTaskproperties.ValidateCodeLibraryParameter");
                return false;
            }

        }

        /// <summary>
        /// Unlike the code and UDF checks, a blank parameter is accepted here: the definition's
        /// parameter is set to the translated root-node name. The translated root name itself is
        /// also accepted without asking the project.
        /// </summary>
        private Boolean ValidateCostCentreParameter(ProjectValueDefinition PVD, ref string SubMessage, Boolean Result)
        {
            if (PVD.Paramater.Trim() == string.Empty)
            {
                PVD.Paramater = Langs.GT("CostCentresRootNode");
                return true;
            }

            if (PVD.Paramater == Langs.GT("CostCentresRootNode")) return true;


            if (f_viewProject == null)
            {
                Logging.Msg(Logging.MessageType.WARNING, Langs.GT("NotconnectedCantShowCosts"), "FrmTaskproperties.ValidateCostCentreParameter", SubMessage);
                return false;
            }

            try
            {
                foreach (Teamplan.CostCentre CL in f_viewProject.AllCostCentres)
                {
                    if (CL.Name == PVD.Paramater) return true;
                }

                SubMessage += string.Format(Langs.GT("ParameterNotFound"), PVD.Paramater);
                Logging.Msg(Logging.MessageType.WARNING, string.Format(Langs.GT("MissingParameter"), PVD.SimpleDisplayName), string.Format(Langs.GT("ParameterNotFound"), PVD.Paramater), "FrmTaskproperties.ValidateCostCentreParameter");
                return false;
            }
            catch (Exception err)
            {
                Logging.Msg(Logging.MessageType.EXCEPTION, Langs.GT("UnexpectedError"), err.Message, "FrmTaskproperties.ValidateCostCentreParameter");
                return false;
            }

        }

        /// <summary>
        /// Works on clones, so nothing reaches LiveDataSlots unless the dialog ends with OK. Blocks
        /// in ShowDialog; afterwards the caller's slot list is cleared and refilled with fresh
        /// clones in the working order. Returns true only in that case.
        /// </summary>
        public bool SetDefinitions(ProjectValueDefinitionCollection LiveDataSlots, Teamplan.Project ViewProj)
        {
            UncommitedDefinitions = new List<ProjectValueDefinition>();
            f_viewProject = ViewProj;

            foreach (ProjectValueDefinition PVD in LiveDataSlots.DataSlots)
            {
                UncommitedDefinitions.Add((ProjectValueDefinition)PVD.Clone());
            }

            // Sorted with ProjectValueDefinition's own comparison before binding, so the list
            // shows the order the move buttons work with.
            UncommitedDefinitions.Sort();

            lst_ChoosenProperties.DataSource = UncommitedDefinitions;
            lst_ChoosenProperties.DisplayMember = "SimpleDisplayName";
            lst_ChoosenProperties.ValueMember = "Rank";

            // Closing from the title bar of a modal form also ends with Cancel and so takes the
            // false branch.
            ShowDialog();
            
            if (DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                return false;
            }
            else
            {
                LiveDataSlots.DataSlots.Clear();
                foreach (ProjectValueDefinition PVD in UncommitedDefinitions)
                {
                    LiveDataSlots.DataSlots.Add((ProjectValueDefinition)PVD.Clone());
                }
                return true;
            }

        }

        /// <summary>
        /// Builds the combo once: if it already has items it is left as is. The counter starts at
        /// 0, so the IDs run from 1 up to the number of enum values.
        /// </summary>
        private void PopulateAvaialablePropertyCombo()
        {
            if (cbo_properties.Items.Count > 0) return;

            int PID = 0;
            
            if (PropertiesSelector != null) PropertiesSelector.Clear();
            PropertiesSelector = null;
            PropertiesSelector = new List<ComboDisplayListItem>();

            foreach (ProjectValueDefinition.TaskValueName PDVNAme in (ProjectValueDefinition.TaskValueName[])Enum.GetValues(typeof(ProjectValueDefinition.TaskValueName)))
            {
                PropertiesSelector.Add(new ComboDisplayListItem(PDVNAme, ref PID));
            }

            PropertiesSelector.Sort();

            cbo_properties.Items.Clear();
            cbo_properties.DataSource = PropertiesSelector;
            cbo_properties.DisplayMember = "Description";
            cbo_properties.ValueMember = "ID";
        }

        /// <summary>
        /// Runs on user selection and is also called directly by Remove and by the list's Resize
        /// handler. It floats cbo_properties over the selected row so the field type can be edited
        /// in place. Skipped while f_SuppressEvents is set.
        /// </summary>
        private void lst_ChoosenProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            if (lst_ChoosenProperties.SelectedIndex == -1)
            {
                ShowNoItemSelected();
                return;
            }

            Rectangle ItemRectangle = lst_ChoosenProperties.GetItemRectangle(lst_ChoosenProperties.SelectedIndex);

            // The combo's visible text is set to the selected definition's ToString.
            cbo_properties.Text = lst_ChoosenProperties.SelectedItem.ToString();
            
            // Coordinates are relative to the list box because the combo was added to the list's
            // own Controls on Load. The 2-pixel raise lines the combo up over the row.
            cbo_properties.Location = new Point(ItemRectangle.Left, ItemRectangle.Top - 2);
            cbo_properties.Size = new Size(ItemRectangle.Width, ItemRectangle.Height);

            cbo_properties.Visible = true;
            EnableEditButtons(true);

            // Loads the panel with f_SuppressEvents set, so the combos the code selects don't
            // write defaults back over the entry's stored values.
            SeleltedItemOrBasTypeChanged();
        }

        /// <summary>
        /// Never removes the last remaining entry. After removing, Ranks are renumbered 0..n-1 so
        /// they keep matching list positions, and the panel is cleared, which forces the option
        /// combos to be rebuilt for the next selection.
        /// </summary>
        private void btn_PropertOrder_Remove_Click(object sender, EventArgs e)
        {
            int Sel = lst_ChoosenProperties.SelectedIndex;

            if (Sel < 0) return;
            if (lst_ChoosenProperties.Items.Count == 1) return;
            if (Sel >= lst_ChoosenProperties.Items.Count) return;

            UncommitedDefinitions.RemoveAt(Sel);
            for (int i = 0; i < UncommitedDefinitions.Count; i++) UncommitedDefinitions[i].Rank = i;
            ShowNoItemSelected();
            ResetChoosenPropertiesDatabinding();
            
            // Selection moves to the entry above: removing index 3 selects 2. Removing index 0
            // keeps index 0, which may already be selected after rebinding and so raise no event;
            // the handler is then called directly.
            int newSel = Sel;
            if (Sel > 0) newSel -= 1;
            if (lst_ChoosenProperties.Items.Count > 0) lst_ChoosenProperties.SelectedIndex = newSel;

            // if 0 items - this above wont fire to cause a refresh so cause it otherwise blank prop entrys will remain on 
            if (newSel == Sel) lst_ChoosenProperties_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// New entries are BLANK, not shown in summary, and ranked at the end: with 4 entries the
        /// new one gets Rank 4, keeping Rank equal to its index. Selecting it raises
        /// SelectedIndexChanged, which loads the panel.
        /// </summary>
        private void btn_PropertOrder_Add_Click(object sender, EventArgs e)
        {
            ProjectValueDefinition AddedPvd = new ProjectValueDefinition();

            AddedPvd.Moniker = ProjectValueDefinition.TaskValueName.BLANK;
            AddedPvd.Rank = UncommitedDefinitions.Count;
            AddedPvd.DispalyInSummary = false;
            
            UncommitedDefinitions.Add(AddedPvd);

            ResetChoosenPropertiesDatabinding();

            lst_ChoosenProperties.SelectedIndex = (lst_ChoosenProperties.Items.Count - 1);



        }

        /// <summary>
        /// Swaps Rank with the entry above and re-sorts, so the two entries trade places. Does
        /// nothing for the first entry or when nothing is selected.
        /// </summary>
        private void btn_PropertOrder_UP_Click(object sender, EventArgs e)
        {
            int Curr = lst_ChoosenProperties.SelectedIndex;

            if (!(Curr > 0)) return;

            UncommitedDefinitions[Curr].Rank = Curr-1;
            UncommitedDefinitions[Curr-1].Rank = Curr;
                        
            UncommitedDefinitions.Sort();
            
            // Rebinding resets scrolling, so the old TopIndex is saved and restored; if the moved
            // entry is now above the top row, the list scrolls up to show it.
            int topIndex  = lst_ChoosenProperties.TopIndex;
            Curr -= 1;
            ResetChoosenPropertiesDatabinding();
            
            lst_ChoosenProperties.SelectedIndex = Curr;

            if (topIndex > Curr) lst_ChoosenProperties.TopIndex = Curr;
            else lst_ChoosenProperties.TopIndex = topIndex;
            
        }

        /// <summary>
        /// Swaps Rank with the next entry and re-sorts, mirroring the Up button.
        /// </summary>
        private void btn_PropertOrder_Down_Click(object sender, EventArgs e)
        {

            int Curr = lst_ChoosenProperties.SelectedIndex;

            if (!(Curr < lst_ChoosenProperties.Items.Count)) return;

            UncommitedDefinitions[Curr].Rank = Curr + 1;
            UncommitedDefinitions[Curr + 1].Rank = Curr;

            UncommitedDefinitions.Sort();

            int topIndex = lst_ChoosenProperties.TopIndex;
            // Measured before rebinding so the new position can be compared with the rows that
            // were visible.
            int lastVisibleItem = LastVisibleItem(lst_ChoosenProperties);
            
            Curr += 1;
            ResetChoosenPropertiesDatabinding();

            // Keeps the moved entry in view. For example, with rows 4 to 10 visible and the entry
            // moving from 10 to 11, TopIndex rises by 1; inside the visible range the old scroll
            // position is kept.
            if (Curr < topIndex ) lst_ChoosenProperties.TopIndex = Curr;
            else if (Curr > lastVisibleItem) lst_ChoosenProperties.TopIndex += Curr - lastVisibleItem;
            else lst_ChoosenProperties.TopIndex = topIndex;

            lst_ChoosenProperties.SelectedIndex = Curr;
            
        }
        
        /// <summary>
        /// Index of the last row that fits in the list's client area. For example, height 100 and
        /// item height 13 give 7 whole rows (integer division); with TopIndex 4 the result is 10.
        /// </summary>
        private int LastVisibleItem(ListBox LB)
        {
            int itemsInVIsibleRange = LB.ClientRectangle.Height / LB.ItemHeight ;
            return LB.TopIndex + itemsInVIsibleRange - 1;
        }
        
        /// <summary>
        /// Raised only by a user choice in the overlay combo. A different field type resets the
        /// entry's display name, parameter and drive target, because values set for the old type
        /// may not apply to the new one.
        /// </summary>
        private void cbo_properties_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;

            if (Pvd == null) return;

            ComboDisplayListItem CDLI = cbo_properties.SelectedItem as ComboDisplayListItem;

            if (CDLI == null) return;

            if (CDLI.Paramater == Pvd.Moniker) return;
            
            Pvd.Moniker = CDLI.Paramater;
            Pvd.UserDisplayName = "";
            Pvd.Paramater = "";
            Pvd.Drives = ProjectValueDefinition.TaskValueDrives.CONTENT;
            // Events are not suppressed here, so the defaults that SetAllowedOptionValues selects
            // in the rebuilt combos are written into the entry through the commit handlers.
            SetAllowedOptionValues(Pvd);
            SetStoredParametervalues(Pvd);

        }

        /// <summary>
        /// Loads the combos for the selected entry without letting the commit handlers write the
        /// combos' defaults into it; the entry's stored values are shown afterwards.
        /// </summary>
        private void SeleltedItemOrBasTypeChanged()
        {
            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;
            ComboDisplayListItem CDLI = cbo_properties.SelectedItem as ComboDisplayListItem;
            if (CDLI == null) return;


            Boolean SaveEvents = f_SuppressEvents;
            f_SuppressEvents = true;

            SetAllowedOptionValues(Pvd);
            SetStoredParametervalues(Pvd);

            f_SuppressEvents = SaveEvents;
        }

        /// <summary>
        /// Setting DataSource to null and back forces the list to re-read the re-sorted or resized
        /// working list. Suppression keeps the selection changes this causes from reloading the
        /// panel part-way through.
        /// </summary>
        private void ResetChoosenPropertiesDatabinding()
        {
            Boolean SaveEvents = f_SuppressEvents;
            f_SuppressEvents = true;

            lst_ChoosenProperties.DataSource = null;
            lst_ChoosenProperties.DataSource = UncommitedDefinitions;

            f_SuppressEvents = SaveEvents;
        }

        /// <summary>
        /// Fills the Source, Member and Drives combos and enables the parameter controls and check
        /// boxes for the entry's type, following the rule-table row. Each single-option combo is
        /// disabled and its only value committed.
        /// </summary>
        private void SetAllowedOptionValues(ProjectValueDefinition PVD)
        {
            if (PVD == null) return;
            // The option combos are rebuilt only when the field type changes or the panel was
            // cleared. Two entries of the
            // same type in a row reuse the existing lists, and SetStoredParametervalues then loads
            // each entry's own values.
            if (CurrentOptionType == PVD.Moniker && pnl_parameterProperties.Enabled) return;

            CurrentOptionType = PVD.Moniker;

            // A type with no row in the table (or a table not yet built) leaves the panel cleared
            // and disabled.
            AllowedProjectValueCombinations AllowedForThisMoniker = GetAllowedOptionsForParamater(PVD.Moniker);

            if (AllowedForThisMoniker == null)
            {
                ShowNoItemSelected();
                return;
            }
            
            pnl_parameterProperties.Enabled = true;

            // SOURCE
            //======
            cbo_Source.Items.Clear();
            if (AllowedForThisMoniker.CanUseBarValue)  cbo_Source.Items.Add(new CustComboItem("TaskValueSource_Bar"    , (int)ProjectValueDefinition.TaskValueSource.BAR ));
            if (AllowedForThisMoniker.CanUseTaskValue) cbo_Source.Items.Add(new CustComboItem("TaskValueSource_Task"   , (int)ProjectValueDefinition.TaskValueSource.TASK));

            // Name alone also offers "bar and task" and "auto" sources on top of those allowed by
            // its row.
            if (PVD.Moniker == ProjectValueDefinition.TaskValueName.Name)
            {
                cbo_Source.Items.Add(new CustComboItem("TaskValueSource_BarAndTask" , (int)ProjectValueDefinition.TaskValueSource.BARANDTASK));
                cbo_Source.Items.Add(new CustComboItem("TaskValueSource_Auto", (int)ProjectValueDefinition.TaskValueSource.AUTO));
            }



            // The first source is committed; when events are suppressed the commit returns early
            // and the entry keeps its stored source.
            if (cbo_Source.Items.Count > 0)
            {
                cbo_Source.SelectedIndex = 0;
                Source_SelectionChangeCommitted(cbo_Source);            
            }

            // With one or no source option the combo is disabled and the source is fixed. For
            // example, Critical allows only the task source, so it ends up FIXEDVALUE, as does
            // FIXEDITEM, which allows none.
            if (cbo_Source.Items.Count > 1) cbo_Source.Enabled = true;
            else
            {
                cbo_Source.Enabled = false;
                PVD.Source = ProjectValueDefinition.TaskValueSource.FIXEDVALUE;
            }


            // MEMBER
            //======
            cbo_Member.Items.Clear();
            // VALUE is always offered first; the other members follow only where the type's row
            // allows them.
            cbo_Member.Items.Add(new CustComboItem("TaskValueMember_Value", (int)ProjectValueDefinition.TaskValueMember.VALUE));            
            if (AllowedForThisMoniker.ValueCanBeSortOrder)   cbo_Member.Items.Add(new CustComboItem("TaskValueMember_SortOrder" , (int)ProjectValueDefinition.TaskValueMember.SORTORDER));
            if (AllowedForThisMoniker.ValueCanBeFill)        cbo_Member.Items.Add(new CustComboItem("TaskValueMember_Fill"      , (int)ProjectValueDefinition.TaskValueMember.FILL ));
            if (AllowedForThisMoniker.ValueCanBeShortName)   cbo_Member.Items.Add(new CustComboItem("TaskValueMember_ShortName" , (int)ProjectValueDefinition.TaskValueMember.SHORTNAME ));



            // When VALUE is the only member it is selected and committed, which also recomputes
            // the drive flags and default.
            if (cbo_Member.Items.Count == 1) // Should only be the Value Option
            {
                cbo_Member.SelectedIndex = 0;
                cbo_Member_SelectionChangeCommitted(cbo_Member,null);
            }
            
            if (cbo_Member.Items.Count > 1) cbo_Member.Enabled = true;
            else cbo_Member.Enabled = false;




            // PARAMATER
            //==========

            if (AllowedForThisMoniker.NamedItem)
            {
                // Named types get the picker button; only FIXEDITEM lets the parameter be typed
                // directly.
                btn_SelectSpecificParamater.Enabled = true;
                txt_Paramater.Enabled = (PVD.Moniker == ProjectValueDefinition.TaskValueName.FIXEDITEM);
            }
            else
            {
                txt_Paramater.Text = "";
                txt_Paramater.Enabled = false;
                btn_SelectSpecificParamater.Enabled = false;
            }


            


            // DRIVES
            //======

            cbo_Drives.Items.Clear();
            // CONTENT is always offered. The fill drive is captioned with the fill member's text
            // key but stores the FILL drive value.
            cbo_Drives.Items.Add(new CustComboItem("TaskValueDrives_Content", (int)ProjectValueDefinition.TaskValueDrives.CONTENT ));
            if (AllowedForThisMoniker.ValueCanBeShapeNo) cbo_Drives.Items.Add(new CustComboItem("TaskValueDrives_Shape", (int)ProjectValueDefinition.TaskValueDrives.SHAPE ));
            if (AllowedForThisMoniker.ValueCanBeImageNo) cbo_Drives.Items.Add(new CustComboItem("TaskValueDrives_Image", (int)ProjectValueDefinition.TaskValueDrives.IMAGE));
            if (AllowedForThisMoniker.ValueCanBeFill)    cbo_Drives.Items.Add(new CustComboItem("TaskValueMember_Fill" , (int)ProjectValueDefinition.TaskValueDrives.FILL  ));

            // A lone CONTENT option is selected and committed the same way as a lone member.
            if (cbo_Drives.Items.Count == 1) // Should only be the Value Option
            {
                cbo_Drives.SelectedIndex = 0;
                cbo_Drives_SelectionChangeCommitted(cbo_Drives, null);
            }

            if (cbo_Drives.Items.Count > 1) cbo_Drives.Enabled = true;
            else cbo_Drives.Enabled = false;


            SetAllowedCheckOptionsforDrivesParameter(PVD, AllowedForThisMoniker);
        }

        /// <summary>
        /// Sets the two check boxes from the type's row. A shape drive always clears and disables
        /// "show in cell" and sets DisplayInCell false on the entry. Setting Checked false raises
        /// CheckedChanged, so unless events are suppressed the entry's flag is cleared too.
        /// </summary>
        private void SetAllowedCheckOptionsforDrivesParameter(ProjectValueDefinition PVD, AllowedProjectValueCombinations AllowedForThisMoniker)
        {
            if (AllowedForThisMoniker.CanBeInSummary) chk_ShowInProperties.Enabled = true;
            else
            {
                chk_ShowInProperties.Checked = false;
                chk_ShowInProperties.Enabled=false;
            }

            if (PVD.Drives == ProjectValueDefinition.TaskValueDrives.SHAPE)
            {
                chk_showInCell.Enabled = false;
                chk_showInCell.Checked = false;
                PVD.DisplayInCell = false;
            }
            else
            {
                if (AllowedForThisMoniker.CanBeInCell) chk_showInCell.Enabled = true;
                else
                {
                    chk_showInCell.Checked = false;
                    chk_showInCell.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Shows one entry's stored values in the panel; does nothing while the panel is disabled.
        /// Combo text is set from the same translation key prefixes the combo items were built
        /// with.
        /// </summary>
        private void SetStoredParametervalues(ProjectValueDefinition PVD)
        {
            if (!pnl_parameterProperties.Enabled) return;

            txt_legendNameOverride.Text = PVD.UserDisplayName;
            cbo_Source.Text = Langs.GT("TaskValueSource_" + PVD.Source.ToString());
            cbo_Member.Text = Langs.GT("TaskValueMember_" + PVD.Member.ToString());
            txt_Paramater.Text = PVD.Paramater;

            // Chooses the picker button's image by field type; FIXEDITEM has no picker because its
            // parameter is typed.
            switch (PVD.Moniker){
                
                case ProjectValueDefinition.TaskValueName.Code:
                    btn_SelectSpecificParamater.Image = Managers.ViewManager.GetImageForScale("CodeLib");
                    btn_SelectSpecificParamater.Enabled = true;
                    break;
                
                case ProjectValueDefinition.TaskValueName.Cost:
                case ProjectValueDefinition.TaskValueName.Income:
                case ProjectValueDefinition.TaskValueName.NetCost:
                case ProjectValueDefinition.TaskValueName.NetIncome:
                    btn_SelectSpecificParamater.Image = Managers.ViewManager.GetImageForScale("Cost_Centre");
                    btn_SelectSpecificParamater.Enabled = true;
                    break;
                
                case ProjectValueDefinition.TaskValueName.UDF:
                    btn_SelectSpecificParamater.Image = Managers.ViewManager.GetImageForScale("DatabaseRecord");
                    btn_SelectSpecificParamater.Enabled = true;
                    break;
                
                
                case ProjectValueDefinition.TaskValueName.FIXEDITEM:
                    btn_SelectSpecificParamater.Image = null;
                    btn_SelectSpecificParamater.Enabled = false;
                    break;
                
                default:
                    btn_SelectSpecificParamater.Image = null;
                    break;

            }
            
            // Drive flags are recomputed before the stored drive is shown, and SetDefaults then
            // moves the selection off a drive that is now disabled.
            SetComboDisabledFlags(PVD);
            cbo_Drives.Text = Langs.GT("TaskValueDrives_" + PVD.Drives.ToString());
            SetDefaults(cbo_Drives);

            chk_showInCell.Checked = PVD.DisplayInCell;
            chk_ShowInProperties.Checked = PVD.DispalyInSummary;

        }

        /// <summary>
        /// Linear search returning the first row whose Property matches; null when the table is not
        /// built or has no row for the type.
        /// </summary>
        private AllowedProjectValueCombinations GetAllowedOptionsForParamater(ProjectValueDefinition.TaskValueName Moniker)
        {
            if (ParamaterOptionsMatrix == null) return null;

            foreach (AllowedProjectValueCombinations APVC in ParamaterOptionsMatrix)
            {
                if (APVC.Property == Moniker) return APVC;
            }

            return null;
        }

        /// <summary>
        /// With false, all three list edit buttons are disabled. With true, Remove is enabled, and
        /// Up and Down only where a move is possible: Up is off on the first row, Down on the last.
        /// </summary>
        private void EnableEditButtons(Boolean  drivingState)
        {
            btn_PropertOrder_Remove.Enabled = drivingState;


            if (!drivingState) {
                btn_PropertOrder_Down.Enabled = false;
                btn_PropertOrder_UP.Enabled = false;
                return;
            }

                if (lst_ChoosenProperties.SelectedIndex == (lst_ChoosenProperties.Items.Count-1) )
                    btn_PropertOrder_Down.Enabled = false;
                else
                    btn_PropertOrder_Down.Enabled = true;

                if (lst_ChoosenProperties.SelectedIndex == 0)
                    btn_PropertOrder_UP.Enabled = false;
                else
                    btn_PropertOrder_UP.Enabled = true;

        }

        /// <summary>
        /// Owner-drawn rows, each drawn as its item's ToString in black. Index -1 is raised when
        /// there are no items, so only the background is drawn.
        /// </summary>
        private void lst_ChoosenProperties_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Brush myBrush = Brushes.Black;

            if (e.Index < 0) return;

            e.Graphics.DrawString(lst_ChoosenProperties.Items[e.Index].ToString(),
                e.Font, myBrush, e.Bounds, StringFormat.GenericDefault);

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Disabling the panel also makes the next SetAllowedOptionValues call rebuild the combos,
        /// even for the same field type.
        /// </summary>
        private void ShowNoItemSelected()
        {
            cbo_properties.Visible = false;
            EnableEditButtons(false);
            txt_legendNameOverride.Text = "";
            pnl_parameterProperties.Enabled = false;
            cbo_Source.Items.Clear();
            cbo_Drives.Items.Clear();
            cbo_Member.Items.Clear();
            txt_Paramater.Text = "";
            btn_SelectSpecificParamater.Enabled = false;

        }

        /// <summary>
        /// A resize moves the rows, so the overlay combo is placed again over the selected row.
        /// </summary>
        private void lst_ChoosenProperties_Resize(object sender, EventArgs e)
        {
            lst_ChoosenProperties_SelectedIndexChanged(null, null);
        }

        #endregion

        #region Surveillance Rules TABLES
        
        /// <summary>
        /// Rule table with one row per supported field type. Positional flags, in order: bar
        /// source, task source, short-name member, sort-order member, fill, named parameter, shape
        /// drive, image drive. For example, Code allows all of them, while UDF allows both sources,
        /// a named parameter, and shape and image drives.
        /// </summary>
        private void PopulateCombinationsList()
        {
            // Cleared and refilled on each call, so running Load again does not leave duplicate
            // rows.
            if (ParamaterOptionsMatrix != null) ParamaterOptionsMatrix.Clear();
            else ParamaterOptionsMatrix = new List<AllowedProjectValueCombinations>();

            /* BLANK */
            AllowedProjectValueCombinations Blank = new AllowedProjectValueCombinations(ProjectValueDefinition.TaskValueName.BLANK, false, false, false, false, false, false, false, false);
            // A BLANK entry can't be shown in the summary; its check box is cleared and disabled.
            Blank.CanBeInSummary = false;
            ParamaterOptionsMatrix.Add(Blank);

            /* CODE */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Code,          true,  true, true, true, true, true ,true, true));

            /* COST */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Cost,             true,  true , false, false, false, true,false, false));

            /* CRITICAL */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Critical,           false,  true, false , false , false , false, false, false));

            /* DURATION */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Duration,           true, true , false, false, false, false,false, false));

            /* EARLYEND */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.EarlyEnd,           false,  true, false, false, false, false, false, false));

            /* EARLYSTART */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.EarlyStart,           false,  true, false, false, false, false, false, false));

            /* ENDDATE */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.EndDate,           false,  true, false, false, false, false, false, false));

            /* FIXEDITEM */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.FIXEDITEM,        false, false, false, false, false, true,  true,    true));

            /* FREEEND */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.FreeEnd,           false, true, false, false, false , false, false, false));

            /* FREEFLOAT */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.FreeFloat,         false, true, false, false, false, false, false, false));

            /* FREESTART */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.FreeStart,         false, true, false, false, false, false, false, false));

            /* ID */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.ID,                true,  true, false, false, false,false, false, false));

            /* INCOME */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Income,            true,  true, false, false, false,true, false, false));

            /* LOGICALPRECEDENCE */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.LogicalPrecedence, false,  true, false , false, false, false, false, false));

            /* LATESTART */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.LateStart,         false,  true, false , false, false, false, false, false));

            /* LATEEND */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.LateEnd,           false,  true, false, false, false, false, false, false));
            

            /* NAME */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Name,              true,  true, false, false, false, false, false, false));

            /* NETCOST */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.NetCost,           true,  true , false, false, false, true,false, false));

            /* NETINCOME */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.NetIncome,         true,  true , false, false, false, true, false, false));
            
            /* NOTES */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Notes,             false, true, false, false, false, false, false, false));
            
            /* PARENTTASKNAME */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.ParentTaskName,    false, true, false, false, false, false, false, false));
            
            /* PATHNAME */

            AllowedProjectValueCombinations pathName = new AllowedProjectValueCombinations(ProjectValueDefinition.TaskValueName.Pathname, false, true, false, false, false, false, false, false);
            // Pathname can't be shown in a cell; its check box is cleared and disabled.
            pathName.CanBeInCell = false;
            ParamaterOptionsMatrix.Add(pathName);

            /* OBJECT TYPE */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.ObjectType,        false, true, false, false, false, false, true, true));
            
            /* PLACEMENT */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Placement,         false, true, false, false, false, false, false, false));

            /* PROGRESS */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.Progress,          true, true, false, false, false, false, false, false));
            
            /* PROGRESSOPC */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.ProgressOPC,       true, true, false, false, false, false, false, false));

            /* STARTDATE */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.StartDate,         false,  true, false, false, false, false, false, false));

            /* TOTALDURATION */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations(ProjectValueDefinition.TaskValueName.TotalDuration,      true,  true, false, false, false, false, false, false));

            /* TOTALFLOAT */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.TotalFloat,         false, true, false, false, false, false, false, false));

            /* UDF */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.UDF,               true, true, false, false, false, true, true, true));

            /* UNIQUEID */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.UniqueId,          false, true, false, false, false, false, false, false));

            /* WBNCODE */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.WBNCode,           false,  true, false, false, false, false, false, false));

            /* WBNPATHNAME */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.WBNPathname,     false,  true, false, false, false, false, false, false));

            /* WBSCODE */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.WBSCode,           false,  true, false, false, false, false, false, false));

            /* WBSName */
            ParamaterOptionsMatrix.Add(new AllowedProjectValueCombinations( ProjectValueDefinition.TaskValueName.WBSName,          false,  true, false, false, false, false, false, false));

            
        }
        #endregion

        #region Properties Changes

        /// <summary>
        /// Only non-blank text is stored, trimmed. Clearing the box leaves the entry's previous
        /// display name in place.
        /// </summary>
        private void txt_legendNameOverride_TextChanged(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;
            
            string TXTValue = txt_legendNameOverride.Text.Trim();
            if (TXTValue.Length > 0) Pvd.UserDisplayName = TXTValue;
        }

        /// <summary>
        /// Thin wrapper so SetAllowedOptionValues can commit a source without an event sender.
        /// </summary>
        private void cbo_Source_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cbo = (ComboBox)sender;
            Source_SelectionChangeCommitted(cbo);
        }

        /// <summary>
        /// Writes the chosen source into the selected entry. A disabled item is swapped for the
        /// enabled item matching the entry's current source before it is read.
        /// </summary>
        private void Source_SelectionChangeCommitted(ComboBox cbo)
        {
            if (f_SuppressEvents) return;

            CustComboItem CbItem = (CustComboItem)cbo.SelectedItem;
            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;

            if (!CbItem.enabled)            {
                cbo.SelectedItem = FindItemByEnumValue(cbo, (int)Pvd.Source);
            }

            CustComboItem EffectiveItem = (CustComboItem)cbo.SelectedItem;
            Pvd.Source = (ProjectValueDefinition.TaskValueSource)EffectiveItem.GenericEnum;
        }

        /// <summary>
        /// Picks the first enabled item in cbo_Drives as the default. If nothing is selected, or
        /// the selection is disabled, the default is selected. Returns the effective item's enum
        /// value, or 0 when no Drives item is enabled.
        /// </summary>
        private int SetDefaults(ComboBox cbo)
        {
            CustComboItem CbItemDefault = null;

            foreach (CustComboItem CCI in cbo_Drives.Items)
            {
                if (CCI.enabled)
                {
                    CbItemDefault = CCI;
                    break;
                }
            }

            if (CbItemDefault == null) return 0;

            if (cbo.SelectedItem == null)
            {
                cbo.SelectedItem = CbItemDefault;
                return CbItemDefault.GenericEnum;
            }

            CustComboItem CbItem = (CustComboItem)cbo.SelectedItem;


            if (!CbItem.enabled)
            {
                cbo.SelectedItem = CbItemDefault;
                return CbItemDefault.GenericEnum;
            }
            else
            {
                return CbItem.GenericEnum;
            }

        }

        /// <summary>
        /// Greys out drive targets that don't fit the entry's current settings; only Code and UDF
        /// entries are restricted. Each Drives item is enabled exactly when its value is in the
        /// legal list.
        /// </summary>
        private void SetComboDisabledFlags(ProjectValueDefinition PVD)
        {
            ProjectValueDefinition.TaskValueDrives[] LegalValues = null;
            if (PVD.Moniker == ProjectValueDefinition.TaskValueName.Code) LegalValues = ReturnLegal_Memeber_Driven_CominationsForCodesMoniker(PVD);
            if (PVD.Moniker == ProjectValueDefinition.TaskValueName.UDF)  LegalValues = ReturnLegal_dataType_DrivenCombinationsForUDFMonker(PVD);
            if (LegalValues == null) return;

            foreach (CustComboItem CCI in cbo_Drives.Items)
            {
                Boolean isLegal = false;

                foreach (ProjectValueDefinition.TaskValueDrives LegalValue in LegalValues)
                {
                    if (CCI.GenericEnum == (int)LegalValue) isLegal = true;
                }

                if (isLegal)
                {
                    CCI.enabled = true;
                }
                else
                {
                    CCI.enabled = false;
                }
            }
        }

        /// <summary>
        /// A UDF whose data type is not integer or float gets a one-element array holding the
        /// enum's default value. Integer and float UDFs may drive content, image or shape.
        /// </summary>
        private ProjectValueDefinition.TaskValueDrives[] ReturnLegal_dataType_DrivenCombinationsForUDFMonker(ProjectValueDefinition PVD)
        {
            if (PVD.SubDataType != ProjectValueDefinition.TaskValueDataType.isInteger && PVD.SubDataType != ProjectValueDefinition.TaskValueDataType.isFloat)  return new ProjectValueDefinition.TaskValueDrives[1];
            ProjectValueDefinition.TaskValueDrives[] LegalValues = new ProjectValueDefinition.TaskValueDrives[] { ProjectValueDefinition.TaskValueDrives.CONTENT, ProjectValueDefinition.TaskValueDrives.IMAGE, ProjectValueDefinition.TaskValueDrives.SHAPE };
            return LegalValues;

        }

        /// <summary>
        /// Legal drives for a Code entry depend on its member. FILL allows only the fill drive, and
        /// SORTORDER allows content, image and shape. VALUE and SHORTNAME get a one-element array
        /// holding the enum's default value. Other members return null, which leaves the flags
        /// unchanged.
        /// </summary>
        private ProjectValueDefinition.TaskValueDrives[] ReturnLegal_Memeber_Driven_CominationsForCodesMoniker(ProjectValueDefinition PVD)
        {
            switch (PVD.Member)
            {
                case ProjectValueDefinition.TaskValueMember.VALUE:
                    return new ProjectValueDefinition.TaskValueDrives[1];

                case ProjectValueDefinition.TaskValueMember.FILL:
                    return new ProjectValueDefinition.TaskValueDrives[] { ProjectValueDefinition.TaskValueDrives.FILL};

                case ProjectValueDefinition.TaskValueMember.SHORTNAME:
                    return new ProjectValueDefinition.TaskValueDrives[1];

                case ProjectValueDefinition.TaskValueMember.SORTORDER:
                    return new ProjectValueDefinition.TaskValueDrives[] 
                    { ProjectValueDefinition.TaskValueDrives.CONTENT,
                      ProjectValueDefinition.TaskValueDrives.IMAGE,
                      ProjectValueDefinition.TaskValueDrives.SHAPE };

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the first enabled item with the given enum value, or null if there is none.
        /// </summary>
        private CustComboItem FindItemByEnumValue(ComboBox cbo, int EnumVal)
        {
            foreach (CustComboItem CCI in cbo.Items)
            {
                if ((CCI.GenericEnum == EnumVal)&& CCI.enabled) return CCI;
            }
            return null;
        }

        /// <summary>
        /// Stores the chosen member, then recomputes which drives are legal for it and sets the
        /// entry's drive to the resulting default. For example, a Code entry switched to FILL ends
        /// with Drives set to FILL.
        /// </summary>
        private void cbo_Member_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            ComboBox cbo = (ComboBox)sender;

            CustComboItem CbItem = (CustComboItem)cbo.SelectedItem;
            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;

            if (!CbItem.enabled)
            {
                cbo.SelectedItem = FindItemByEnumValue(cbo, (int)Pvd.Source);
            }

            CustComboItem EffectiveItem = (CustComboItem)cbo.SelectedItem;
            Pvd.Member = (ProjectValueDefinition.TaskValueMember)EffectiveItem.GenericEnum;
            
            SetComboDisabledFlags(Pvd);
            Pvd.Drives = (ProjectValueDefinition.TaskValueDrives)SetDefaults(cbo_Drives);
        }

        /// <summary>
        /// Stores the raw text, untrimmed, on every keystroke and also when the picker sets the
        /// box. Drive flags and the default are recomputed because the legal drives can depend on
        /// the parameter.
        /// </summary>
        private void txt_Paramater_TextChanged(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;

            Pvd.Paramater = txt_Paramater.Text;
            SetComboDisabledFlags(Pvd);
            Pvd.Drives = (ProjectValueDefinition.TaskValueDrives)SetDefaults(cbo_Drives);


        }

        /// <summary>
        /// Stores the chosen drive target. A disabled pick is swapped for the enabled item matching
        /// the current drive; if none matches, the entry is left unchanged. Choosing a shape then
        /// clears and disables "show in cell".
        /// </summary>
        private void cbo_Drives_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            ComboBox cbo = (ComboBox)sender;

            CustComboItem CbItem = (CustComboItem)cbo.SelectedItem;
            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;

            if (!CbItem.enabled)
            {
                cbo.SelectedItem = FindItemByEnumValue(cbo, (int)Pvd.Drives);
            }

            CustComboItem EffectiveItem = (CustComboItem)cbo.SelectedItem;
            if (EffectiveItem == null) return;

            Pvd.Drives = (ProjectValueDefinition.TaskValueDrives)EffectiveItem.GenericEnum;

            AllowedProjectValueCombinations AllowedForThisMoniker = GetAllowedOptionsForParamater(Pvd.Moniker);
            SetAllowedCheckOptionsforDrivesParameter(Pvd, AllowedForThisMoniker);
        }

        /// <summary>
        /// Copies the box straight into the selected entry unless the code itself is setting it.
        /// </summary>
        private void chk_showInCell_CheckedChanged(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;
            
            Pvd.DisplayInCell = chk_showInCell.Checked;

        }

        /// <summary>
        /// Copies the box into the entry's summary flag unless the code itself is setting it.
        /// </summary>
        private void chk_ShowInProperties_CheckedChanged(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;

            Pvd.DispalyInSummary = chk_ShowInProperties.Checked;
        }

        /// <summary>
        /// Opens the picker that matches the field type, passing the current parameter. The result
        /// goes into txt_Paramater, and its TextChanged handler stores it on the entry and
        /// recomputes the drive flags.
        /// </summary>
        private void btn_SelectSpecificParamater_Click(object sender, EventArgs e)
        {
            if (f_SuppressEvents) return;

            ProjectValueDefinition Pvd = lst_ChoosenProperties.SelectedItem as ProjectValueDefinition;
            if (Pvd == null) return;

            frm_itemSelector FIS = new frm_itemSelector();
            
            switch (Pvd.Moniker)
            {
                case ProjectValueDefinition.TaskValueName.Code:
                    txt_Paramater.Text = FIS.GetCodeLibraryAsString(Pvd.Paramater, this, f_viewProject);
                    break;

                case ProjectValueDefinition.TaskValueName.Cost:
                case ProjectValueDefinition.TaskValueName.Income:
                case ProjectValueDefinition.TaskValueName.NetCost:
                case ProjectValueDefinition.TaskValueName.NetIncome:

                    txt_Paramater.Text = FIS.GetCostCentreAsString(Pvd.Paramater, this, f_viewProject);
                    break;

                case ProjectValueDefinition.TaskValueName.UDF:
                    // The UDF list offered depends on whether the entry reads from the bar; any
                    // other source is treated as not bar.
                    Boolean IsBar = (Pvd.Source == ProjectValueDefinition.TaskValueSource.BAR);
                    ProjectValueDefinition.TaskValueDataType Dt;
                    Teamplan.ppObjectType OT;

                    string SelectedUDF = FIS.GetUDFAsString(Pvd.Paramater, this, f_viewProject,IsBar,out Dt,out OT);

                    ((ProjectValueDefinition)lst_ChoosenProperties.SelectedItem).SubDataType = Dt;
                    ((ProjectValueDefinition)lst_ChoosenProperties.SelectedItem).SubudfType = OT;


                    // Set after the data type and object type are stored on the entry, so the
                    // drive check that TextChanged runs sees the picked UDF's type.
                    txt_Paramater.Text = SelectedUDF;
                    break;
                case ProjectValueDefinition.TaskValueName.FIXEDITEM:
                    break;

                default:
                    Logging.Msg(Logging.MessageType.ERROR, Langs.GT("UnexpectedError"), "Parameter type is not supported for this Base Type " + Pvd.SimpleDisplayName, "btn_SelectSpecificParamater_Click");
                    break;
            }
            }

        #endregion

        #region extended custom comobo code

        private void cbo_Member_DrawItem(object sender, DrawItemEventArgs e)
        {
            HomeDrawCombo(sender, e);
        }

        private void cbo_Source_DrawItem(object sender, DrawItemEventArgs e)
        {
            HomeDrawCombo(sender, e);
        }
        
        private void cbo_Drives_DrawItem(object sender, DrawItemEventArgs e)
        {
            HomeDrawCombo(sender, e);
        }

        /// <summary>
        /// Shared owner draw for the three option combos. A selected row is highlighted only while
        /// the list is dropped down, so the closed box shows plain text. Disabled items are drawn
        /// light grey on the window colour. Drawing errors are ignored.
        /// </summary>
        private void HomeDrawCombo(object sender, DrawItemEventArgs e)
        {

            try
            {
                if (e.Index < 0)
                {
                    e.DrawBackground();
                    return;
                }

                ComboBox comboBox = (ComboBox)sender;
                Brush Fore = SystemBrushes.WindowText;
                Brush Back = SystemBrushes.Window;

                CustComboItem CCI = (CustComboItem)comboBox.Items[e.Index];

                if (((e.State & DrawItemState.Selected) == DrawItemState.Selected) && comboBox.DroppedDown)
                {
                    Back = SystemBrushes.Highlight;
                    Fore = SystemBrushes.HighlightText;
                }

                if (!CCI.enabled)
                {
                    Fore = Brushes.LightGray;
                    Back = SystemBrushes.Window;
                }

                if (Back != null) e.Graphics.FillRectangle(Back, e.Bounds);
                
                e.Graphics.DrawString(CCI.Text,comboBox.Font, Fore, e.Bounds);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region End of Life Stuff

        /// <summary>
        /// Releases the form's ComboFont when the form closes.
        /// </summary>
        private void frmTaskProperties_FormClosing(object sender, FormClosingEventArgs e)
        {
            ComboFont.Dispose();
        }
        #endregion

        private void cbo_properties_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the translated help address with the shell and marks the help request handled.
        /// </summary>
        private void frmTaskProperties_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            System.Diagnostics.Process.Start(Langs.GT("HelpURL_TaskProperties"));
            hlpevent.Handled = true;
        }

        /// <summary>
        /// Lays out the form by hand. All buttons take Btn_Close's size, and the Down button's left
        /// edge from the designer becomes the margin. Two button rows sit at the bottom, and the
        /// list and panel share the width above them.
        /// </summary>
        private void frmTaskProperties_Resize(object sender, EventArgs e)
        {
            SuspendLayout();

            Size buttonSize = Btn_Close.Size;

            btn_Apply.Size              = buttonSize;
            btn_PropertOrder_Add.Size   = buttonSize;
            btn_PropertOrder_Down.Size  = buttonSize;
            btn_PropertOrder_Remove.Size= buttonSize;
            btn_PropertOrder_UP.Size    = buttonSize;

            int clientWidth = this.ClientRectangle.Width;
            int clientHeight = this.ClientRectangle.Height;

            int panelPaddingMARGIN = btn_PropertOrder_Down.Left;
            int buttonWidthwithMargin = buttonSize.Width + panelPaddingMARGIN;
            int buttonRowHeight = buttonSize.Height + panelPaddingMARGIN;
            int twoButtonRows = 2 * buttonRowHeight;

            btn_PropertOrder_Remove.Left = panelPaddingMARGIN + buttonWidthwithMargin;
            btn_PropertOrder_Add.Left = panelPaddingMARGIN + buttonWidthwithMargin;

            btn_Apply.Left = clientWidth - 2 * buttonWidthwithMargin;
                            
            btn_PropertOrder_UP.Top         = clientHeight - twoButtonRows;
            btn_PropertOrder_Add.Top        = clientHeight - twoButtonRows;
            lbl_caption_showFields.Top      = clientHeight - (lbl_caption_showFields.Height + twoButtonRows);


            btn_PropertOrder_Down.Top       = clientHeight - buttonRowHeight;
            btn_PropertOrder_Remove.Top     = clientHeight - buttonRowHeight;
            btn_Apply.Top                   = clientHeight - buttonRowHeight;
            Btn_Close.Top                   = clientHeight - buttonRowHeight;

            f_MinPanelSize = pnl_parameterProperties.MinimumSize;
            f_MinPropertiesWidth = lst_ChoosenProperties.MinimumSize.Width;

            // Half of the width left over after the margins and both minimum widths goes to each
            // side. For example, width 600, margin 8, panel minimum 300 and list minimum 150 give
            // 126 spare, padding 55, list width 205 and panel width 355. If there is too little
            // room, the padding is 0 and both keep their minimum widths.
            float preferedSpace = (float)(clientWidth - (3 * panelPaddingMARGIN + f_MinPanelSize.Width + f_MinPropertiesWidth));
            int  padding = (int)(preferedSpace * (float)0.5) - panelPaddingMARGIN;
            if (padding < 0) padding = 0;

            lst_ChoosenProperties.Left = panelPaddingMARGIN;
            lst_ChoosenProperties.Top = panelPaddingMARGIN;
            // List and panel share the same height, ending three button rows (caption line plus
            // two button rows) above the bottom.
            lst_ChoosenProperties.Height = clientHeight - (3 * buttonRowHeight);
            lst_ChoosenProperties.Width = f_MinPropertiesWidth + padding;

            pnl_parameterProperties.Top  = panelPaddingMARGIN;
            pnl_parameterProperties.Height = clientHeight - (3 * buttonRowHeight);
            pnl_parameterProperties.Left = lst_ChoosenProperties.Right + panelPaddingMARGIN;
            pnl_parameterProperties.Width = f_MinPanelSize.Width + padding;
                       
            ResumeLayout();
        }

        /// <summary>
        /// Estimates the smallest panel that fits its contents. Width is three margins plus the
        /// "show in cell" box, plus the "show in properties" box and one more margin. Height is
        /// seven margins plus six control heights. The margin is the "show in cell" box's left
        /// offset after taking the form's font.
        /// </summary>
        private Size FindMinimumPorpertiesPanelContentSize()
        {
            Size result;
            result = new Size();

            chk_showInCell.Font = this.Font;
            int margining = chk_showInCell.Left;
            int panel2Width = 3 * margining + chk_showInCell.Width;
            int panel3Width = chk_ShowInProperties.Width + margining;

            result.Width = panel2Width + panel3Width;
            result.Height = (7 * margining + txt_legendNameOverride.Height + cbo_Source.Height + cbo_Member.Height + txt_Paramater.Height + cbo_Drives.Height + chk_ShowInProperties.Height);


            return result;
        }

        /// <summary>
        /// Stretches the panel's input controls to the panel width, keeping the legend label's left
        /// offset as the right margin and never going below 140 pixels. For example, client width
        /// 400, box left 120 and padding 10 give 270.
        /// </summary>
        private void pnl_parameterProperties_Resize(object sender, EventArgs e)
        {
            pnl_parameterProperties.SuspendLayout();
            int MinTxtWidth = 140;
            int panelpadding = lbl_legendName.Left;

            int txtWidth = pnl_parameterProperties.ClientRectangle.Width - (txt_legendNameOverride.Left + panelpadding );
            if (txtWidth < MinTxtWidth) txtWidth = MinTxtWidth;
            
            txt_legendNameOverride.Width = txtWidth;
            
            cbo_Source.Width = txtWidth;
            
            cbo_Member.Width = txtWidth;

            // The parameter box is narrowed by the picker button's width and the button is placed
            // right after it, so the pair spans the same width as the combos.
            txt_Paramater.Width = txtWidth - btn_SelectSpecificParamater.Width;

            btn_SelectSpecificParamater.Left = txt_Paramater.Right;
            
            cbo_Drives.Width = txtWidth;

            pnl_parameterProperties.ResumeLayout();
        }
    }
}
