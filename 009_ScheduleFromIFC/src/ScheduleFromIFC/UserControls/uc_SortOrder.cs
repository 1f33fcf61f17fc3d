/*
 * A wizard page that previews, as a tree, the summaries built from the shared hierarchy levels,
 * and lets the user reorder sibling summaries or rebuild the preview. The page's state lives in
 * Shared: UniqueValueCombinations holds the matrix from TPF.BuildPropertyMatrix, and
 * UniqueValueCombinationKeysSorted holds the ordered key list that the tree is drawn from. The
 * constructor draws the preview once, and OnLoad refreshes the up/down button states from the
 * current selection. Each move shifts a tree node among its siblings and then passes the two
 * affected keys to TPF.MoveItems along with the sorted key list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace ScheduleFromIFC.UserControls
{
    public partial class uc_SortOrder : uc_Base
    {
        public uc_SortOrder()
        {
            InitializeComponent();
            PopulateOptionsList();
            SetFormText();
            SetDefaultImages();
            RescaleControlText(this);
            // Called without override, so any matrix and key order already in Shared are reused
            // rather than rebuilt.
            ShowPreview();
        }


        public override void OnLoad()
        //------------------------
        {
            OnStatusChange();
            SetContextStates();
        }

        /// <summary>
        /// Override true forces the matrix to be rebuilt and the sorted keys cleared, which
        /// discards any order the user set with the move buttons.
        /// </summary>
        private void ShowPreview( Boolean Override = false)
            //-----------------------------------------------
        {
            Application.DoEvents();
            trv_Preview.Nodes.Clear();
            //Make sure there's data to populate the form
            //-------------------------------------------
            //Obtain a list of all combinations of the unique values in the properties supplied on the final screen
            if ( Override ||  (Shared.UniqueValueCombinations == null || Shared.UniqueValueCombinations.Count == 0))
                //-------------------------------------------------------------------
            {
                // Get a matrix of the structures produced
                //----------------------------------------
                Shared.UniqueValueCombinations = TPF.BuildPropertyMatrix(Shared.HierarchyLevels, Shared.DefaultNameText);
                // Clearing leaves Count at 0, so the count check below rebuilds and re-sorts the
                // keys whenever the new matrix is not empty.
                if (Shared.UniqueValueCombinationKeysSorted != null)
                    Shared.UniqueValueCombinationKeysSorted.Clear ( );
            }

            // Count is the only test here: a key list whose count matches the matrix is kept as it
            // is, so an earlier manual order survives when the page is shown again.
            if (Shared.UniqueValueCombinationKeysSorted == null || Shared.UniqueValueCombinationKeysSorted.Count != Shared.UniqueValueCombinations.Count)
            {
                Shared.UniqueValueCombinationKeysSorted = TPF.DictionaryToKeyList(Shared.UniqueValueCombinations);
                Sort_AlphaNumeric sortAlphaNumeric = new Sort_AlphaNumeric();
                // The alphanumeric comparer supplies the starting order before any manual moves.
                Shared.UniqueValueCombinationKeysSorted.Sort(sortAlphaNumeric);

            }

            TPF.PopulatePreviewTree(Shared.DefaultNameText, Shared.NameOverrideProperty, trv_Preview, Shared.UniqueValueCombinations, Shared.UniqueValueCombinationKeysSorted);
        }

        private void SetFormText()
        {
            lbl_SortFormCaption.Text = Langs.GT("SORT_Title", "Change the order of summary creation");
            toolTip1.SetToolTip(btn_up, Langs.GT("SORT_UP_TIP", "Move summary up one within this level"));
            toolTip1.SetToolTip(btn_down, Langs.GT("SORT_DOWN_TIP", "Move summary down one within this level"));
        }

        private void SetDefaultImages()
        {
            btn_up.ImageKey = "ArrowUp";
            btn_down.ImageKey = "ArrowDown";
            btn_reset.ImageKey = "Refresh";
        }



        private void PopulateOptionsList()
        {

        }


        /// <summary>
        /// Stacks the controls vertically with 5-pixel gaps and lets the tree fill the space down
        /// to 20 pixels above the bottom. For example, if the caption's bottom is 17, the buttons
        /// start at 22; if their bottom is 52, the tree starts at 57, and with a client height of
        /// 317 the tree gets 317 - (57 + 20) = 240.
        /// </summary>
        private void ResizePanel()
        {
            this.SuspendLayout();
            int BottomPadding = 20;
            int VSpacing = 5;
            flp_SortOptionCombo.Top = lbl_SortFormCaption.Bottom + VSpacing;
            trv_Preview.Top = flp_SortOptionCombo.Bottom + VSpacing;
            trv_Preview.Height = ClientRectangle.Height - (trv_Preview.Top + BottomPadding);
            this.ResumeLayout();
        }


        public override void RescaleControlText(UserControl UC)
        {
            // The base is always given this control, whatever is passed in as UC, and the layout
            // is redone afterwards because rescaled text can change the caption's height.
            base.RescaleControlText(this);
            ResizePanel();
        }



        private void ResizePanel(object sender, EventArgs e)
        //-------------------------------------------------
        {
            ResizePanel();
        }

        private void btn_reset_Click(object sender, EventArgs e)
        //------------------------------------------------------
        {
            ShowPreview( true );
        }


        /// <summary>
        /// This page has no conditions, so navigation and execution are always allowed.
        /// </summary>
        public override Boolean CanGoBack()
        //--------------------------------
        {
            return true;
        }


        public override Boolean CanGoNext()
            //--------------------------------
        {
            return true;
        }


        public override Boolean CanExecute()
            //----------------------------------
        {
            return true;
        }




        /// <summary>
        /// Up is enabled only when there is a previous sibling and down only when there is a next
        /// one, so moves never cross to another level.
        /// </summary>
        private void SetContextStates()
            //-----------------------------
        {
            TreeNode SelectedNode = trv_Preview.SelectedNode;
            if (SelectedNode == null)
            {
                btn_up.Enabled = false;
                btn_down.Enabled = false;
                return;
            }
            btn_up.Enabled = SelectedNode.PrevNode != null;
            btn_down.Enabled = SelectedNode.NextNode != null;
        }
        private void trv_Preview_AfterSelect(object sender, TreeViewEventArgs e)
        //-----------------------------------------------------------------------
        {
            SetContextStates();
        }
        /// <summary>
        /// Relies on SetContextStates having disabled this button when there is no previous
        /// sibling, since PrevNode.Name is read without a check.
        /// </summary>
        private void btn_up_Click(object sender, EventArgs e)
        //---------------------------------------------------
        {
            TreeNode SelectedNode = trv_Preview.SelectedNode;
            if (SelectedNode == null)
            {
                return;
            }

            //Obtain the current values of the components that will be being changed.
            //-----------------------------------------------------------------------
            String CurrentKey = SelectedNode.Name;
            String UpperKey = SelectedNode.PrevNode.Name;
            TreeNode CurrentParent = SelectedNode.Parent;
            int CurrentSelectionIndex = SelectedNode.Index;

            SelectedNode.Remove();
            // After Remove, inserting at index - 1 puts the node ahead of its former previous
            // sibling; for example, a node at index 2 ends up at index 1.
            CurrentParent.Nodes.Insert(CurrentSelectionIndex - 1, SelectedNode);
            trv_Preview.SelectedNode = SelectedNode;

            TPF.MoveItems(CurrentKey, UpperKey, Shared.UniqueValueCombinationKeysSorted);
            return;
        }

        /// <summary>
        /// A move down is treated as moving the next sibling up: CurrentKey is the next node's key
        /// and UpperKey is the selected one, so the MoveItems call matches the one used by btn_up.
        /// </summary>
        private void btn_down_Click(object sender, EventArgs e)
        //---------------------------------------------------
        {
            TreeNode SelectedNode = trv_Preview.SelectedNode;
            if (SelectedNode == null)
            {
                return;
            }

            //Obtain the current values of the components that will be being changed.
            //-----------------------------------------------------------------------
            String CurrentKey = SelectedNode.NextNode.Name;
            String UpperKey = SelectedNode.Name;
            TreeNode CurrentParent = SelectedNode.Parent;
            int CurrentSelectionIndex = SelectedNode.Index;

            SelectedNode.Remove();
            // After Remove, the next sibling shifts into the old index, so inserting at index + 1
            // places the node just after it; for example, a node at index 1 ends up at index 2.
            CurrentParent.Nodes.Insert(CurrentSelectionIndex + 1, SelectedNode);
            trv_Preview.SelectedNode = SelectedNode;

            TPF.MoveItems(CurrentKey, UpperKey, Shared.UniqueValueCombinationKeysSorted);
            return;
        }
    }
}
