/*
 * Shows the selected task's properties in a one-column TableLayoutPanel as pairs of rows: a
 * caption label, then a value control. PopulateTaskPropertiesLayoutTable must run first; it builds
 * the pairs from the project's value definitions and records the value controls, in display order,
 * in ValueControls. DisplayTaskbaseData then matches the task's displayed slots to those controls
 * by position, and DisplayTaskdataForControl fills each one according to its result type. Fill
 * boxes keep their definition index in Tag and redraw on Resize through
 * ReDisplayTaskdataForControl, which reads the slot at that index from
 * InterfaceManager.SelectedTask.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Teamplan;

namespace PowerNet3
{
    public class DynamicTaskPropertiesPanelController
    {
        /// <summary>
        /// Holds only the value controls, in the same order as the displayed definitions; the
        /// position in this list is the only link between a control and a data slot.
        /// </summary>
        List<Control> ValueControls = new List<Control>();
        TableLayoutPanel TaskPropertiesTable = null;
        /// <summary>
        /// This reference is taken once, when the controller is constructed, so a later change of
        /// CurrentViewImageCollection is not seen here.
        /// </summary>
        DisplayImageCollection LoadedImages = Managers.ViewManager.CurrentViewImageCollection;
        /// <summary>
        /// This font is used only for the description text drawn into fill swatches.
        /// </summary>
        Font Textfont = new Font("Arial", 8);

        public DynamicTaskPropertiesPanelController(TableLayoutPanel TLP)
        {
            TaskPropertiesTable = TLP;
        }

        /// <summary>
        /// Physically new controls have to be created when a new project is loaded.
        /// Once they exist the displayed values can be updated as the selected task changes.
        /// </summary>
        /// <param name="TBD"></param>
        public void DisplayTaskbaseData(TaskBaseData TBD)
        {
            // A null task clears every value control instead of showing stale values.
            if (TBD == null)
            {
                ShowBlankProperties();
                return;
            }

               // The counter advances only for slots that are shown. For example, slots [A shown,
               // B hidden, C shown] put A in ValueControls[0] and C in ValueControls[1], so this
               // filter must match the one used when the controls were built.
               int ControlCounter = 0;
               for (int DataItemIndex = 0; DataItemIndex < TBD.DataSlots.Count; DataItemIndex++)
               {
                  TaskPropertyQueryResult DSItem = TBD.DataSlots[DataItemIndex];
                  if (DSItem==null)continue;

                  if (!DSItem.DisplayInSummary) continue;
                  // If there are more displayed slots than controls, for example before the table
                  // is populated, the indexer throws. The error is logged, and the loop still
                  // advances the counter and continues.
                  try
                  {
                     Control CurrentPropertyValueControl = ValueControls[ControlCounter];
                     DisplayTaskdataForControl(DSItem, CurrentPropertyValueControl);
                  }
                  catch (Exception Blam)
                  {
                     Logging.Msg(Logging.MessageType.EXCEPTION,
                                        Blam.Message,
                                        "Error displaying task data",
                                        "DynamicTaskPropertiesPanelController.DisplayTaskbaseData");
                  }

                    ControlCounter++;
               }
        }

        /// <summary>
        /// TaskdataIndex indexes the full DataSlots list, hidden slots included, not the
        /// displayed-only position. Nothing happens when there is no interface manager or no
        /// selected task.
        /// </summary>
        public void ReDisplayTaskdataForControl(int TaskdataIndex, Control SlotControl)
        {
            if (Managers.InterfaceManager == null) return;
            if (Managers.InterfaceManager.SelectedTask == null) return;

            TaskPropertyQueryResult TaskDataSlot = Managers.InterfaceManager.SelectedTask.DataSlots[TaskdataIndex];
            DisplayTaskdataForControl(TaskDataSlot, SlotControl);
        }

        /// <summary>
        /// Every failure here, including a control of the wrong kind or a null cast result, is
        /// logged and swallowed, so one bad slot leaves its control unchanged without stopping the
        /// others.
        /// </summary>
        void DisplayTaskdataForControl(TaskPropertyQueryResult DS,Control SlotControl)
	{
		try 
		{
			switch (DS.ResultType)
            {
			    case TaskPropertyQueryResult.QueryResultType.Text:
				    // The runtime type name is compared exactly, so a class derived from Label
				    // fails this check.
				    if (SlotControl.GetType().Name != "Label") throw new Exception("Wrong control type for slot. ");                    

                    Label LabelControl = SlotControl as Label;
				    TaskPropertyQueryResult_Text DSText = DS as TaskPropertyQueryResult_Text;
					LabelControl.Text = DSText.Value;
				break;


			    case TaskPropertyQueryResult.QueryResultType.Cost:
				    if (SlotControl.GetType().Name != "Label") throw new Exception("Wrong control type for slot. ");
                    Label CostControl = SlotControl as Label;
				    TaskPropertyQueryResult_Cost DSCost = DS as TaskPropertyQueryResult_Cost;					
				    CostControl.Text = DSCost.ValSymPair.LongDisplayValue;
				break;

			    case TaskPropertyQueryResult.QueryResultType.Colour:

				    if (SlotControl.GetType().Name != "PictureBox") throw new Exception("Wrong control type for slot. ");
                    PictureBox ColourBox = SlotControl as PictureBox;
                    // The old bitmap is detached before it is disposed, so the box never holds a
                    // disposed image. Each redraw makes a new bitmap the size of the client area;
                    // a zero width or height makes the Bitmap constructor throw ArgumentException,
                    // which is logged.
                    Image OldFill = ColourBox.BackgroundImage;
                    ColourBox.BackgroundImage = null;
                    if (OldFill != null) OldFill.Dispose();
                    Bitmap FillBMP = new Bitmap(ColourBox.ClientRectangle.Width, ColourBox.ClientRectangle.Height);
                    ColourBox.BackgroundImage = FillBMP;

				    TaskPropertyQueryResult_Fill DSF = DS as TaskPropertyQueryResult_Fill;
                    Graphics g = Graphics.FromImage(FillBMP);
                    // The background and the description are drawn first, and the colour swatch is
                    // painted over the right end.
                    g.FillRectangle(SystemBrushes.Control, ColourBox.ClientRectangle);
                    g.DrawString(DSF.Description, Textfont, SystemBrushes.ControlText, 0, 0);
                    Rectangle r = ColourBox.ClientRectangle;
                    Rectangle Textout = new Rectangle(0, 0, r.Width - r.Height, r.Height);
                    // The swatch is a square on the right edge with sides equal to the height. A
                    // 145×20 box gives a 20×20 swatch at x = 125.
                    Rectangle Boxout = new Rectangle(r.Width - r.Height, 0, r.Height, r.Height);
                    // CLEAR and NULL patterns leave only the text. SOLID paints with DSF.Brush,
                    // and any other pattern paints with DSF.Fill.
                    if (DSF.FillType == ppPattern.ppCLEAR)
                    {
                        /* Do Nothing, no colour box is drawn. */
                    }
                    else if (DSF.FillType == ppPattern.ppNULL)
                    { /* Not a reason to draw a rectangle at all */}
                    else if (DSF.FillType == ppPattern.ppSOLID)
                    {
                        g.FillRectangle(DSF.Brush, Boxout);
                    }
                    else
                    {
                        g.FillRectangle(DSF.Fill, Boxout);
                    }
                    g.Dispose();


				break;
			    
			    
			    case TaskPropertyQueryResult.QueryResultType.Image:
				    if (SlotControl.GetType().Name != "PictureBox") throw new Exception("Wrong control type for slot. ");
                    PictureBox ImageControl = SlotControl as PictureBox;
				    TaskPropertyQueryResult_Image DSI = DS as TaskPropertyQueryResult_Image;
                    ImageControl.BackgroundImage = LoadedImages.GetImageByindex(DSI.ImageNo);
				break;


			    case TaskPropertyQueryResult.QueryResultType.Shape:
				    if (SlotControl.GetType().Name != "Label") throw new Exception("Wrong control type for slot. ");
                    Label ShapeControl = SlotControl as Label;
				    TaskPropertyQueryResult_Shape DSS = DS as TaskPropertyQueryResult_Shape;
                    int ShapeNumber = DSS.ShapeNumber;
                    // Shape numbers below 1 are shown as 1. A shape number of 0 displays as the
                    // ShapeNumber text followed by 1.
                    if (ShapeNumber < 1) ShapeNumber = 1;
				    string ShapeText = Langs.GT("ShapeNumber")   + " " + ShapeNumber.ToString();
					ShapeControl.Text = ShapeText;
				break;

			    // Only Unknown is treated as an error; any result type not listed in this switch
			    // leaves the control unchanged.
			    case TaskPropertyQueryResult.QueryResultType.Unknown:
				    throw new Exception("Unknown data type for slot. ");
		        }
		}
		catch (Exception Blam)
		{
            Logging.Msg(Logging.MessageType.EXCEPTION,
                               Blam.Message,
                               "Error displaying task data",
                               "DynamicTaskPropertiesPanelController.DisplayTaskdataForControl");
		}
	}

        /// <summary>
        /// Clears text and background images by exact type name, then refreshes the table so the
        /// blank state paints at once.
        /// </summary>
        void ShowBlankProperties()
        {
            foreach (Control SlotControl in ValueControls)
            {
                switch (SlotControl.GetType().Name)
		        {			        
                    case "Label":
                    Label LabelControl = SlotControl as Label;      
					LabelControl.Text = string.Empty;
			        break;
			        case "PictureBox":
                    PictureBox ImageControl = SlotControl as PictureBox;                    
                    ImageControl.BackgroundImage = null;
			        break;                   
		        }                
            }
            TaskPropertiesTable.Refresh();
        }

        /// <summary>
        /// Talk to the task manager that had loaded the UI specs from the database 
        ///  and make some dynamic controls to match.
        /// </summary>
        /// <param name="DataSlotsCollection"></param>
        internal void PopulateTaskPropertiesLayoutTable(ProjectValueDefinitionCollection DataSlotsCollection)
        {
            // Existing controls are removed first, so loading another project does not stack a
            // second set of rows.
            if (TaskPropertiesTable == null) throw new Exception("No valid control for Task properties panel");
            if (TaskPropertiesTable.Controls.Count > 0) RemoveOldControls();

            int RowCount = 0;
            foreach (ProjectValueDefinition PVD in DataSlotsCollection.DataSlots)
            {
                if (PVD.DispalyInSummary) RowCount++;
            }
            // Each displayed definition needs two rows, a caption and a value, so 3 displayed
            // definitions give 6 rows. With none displayed, the table keeps 1 row.
            RowCount = RowCount * 2;
            if (RowCount == 0) RowCount = 1;
            TaskPropertiesTable.RowCount = RowCount;
            TaskPropertiesTable.ColumnCount = 1;
            TaskPropertiesTable.CellBorderStyle = TableLayoutPanelCellBorderStyle.OutsetPartial;
            Size PropertyDataBoxSize = new Size(145, 16);
            int TablePos = 0;
            int PVDPos = 0;


            // Layout is suspended while rows are added and resumed after the loop, so the table
            // lays out once.
            TaskPropertiesTable.SuspendLayout();

            for (PVDPos = 0; PVDPos < DataSlotsCollection.DataSlots.Count; PVDPos++)
            {
                ProjectValueDefinition PVD = DataSlotsCollection.DataSlots[PVDPos];
                // This filter must select the same slots as the DisplayInSummary check in
                // DisplayTaskbaseData; otherwise values land in the wrong controls.
                if (!PVD.DispalyInSummary) continue;

                Label DataTypeLabel = new Label();
                DataTypeLabel.Text = SmartName(PVD);
                DataTypeLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                DataTypeLabel.AutoEllipsis = true;
                DataTypeLabel.AutoSize = true;
                DataTypeLabel.BackColor = SystemColors.ControlLight;
                // TablePos advances once per control, so captions occupy even rows and values
                // occupy odd rows.
                TaskPropertiesTable.Controls.Add(DataTypeLabel, 0, TablePos);
                TablePos++;  

                Control PropertyValueControl = null;
                //Add a dynamically configured control to the table.
                switch (PVD.Drives)
                {
                    case ProjectValueDefinition.TaskValueDrives.CONTENT:
                         PropertyValueControl = AddPropertyValueControlForLabel();                              
                    break;

                    case ProjectValueDefinition.TaskValueDrives.IMAGE:
                         PropertyValueControl = AddPropertyValueControlForImage();
                    break;

                    case ProjectValueDefinition.TaskValueDrives.SHAPE:
                         PropertyValueControl = AddPropertyValueControlForLabel();
                    break;

                    case ProjectValueDefinition.TaskValueDrives.FILL:
                        // PVDPos counts every definition, hidden ones included, and is later used
                        // as the index into SelectedTask.DataSlots.
                        PropertyValueControl = AddPropertyValueControlForFill(PVDPos);
                    break;

                    default:
                       // An unrecognised Drives value ends population with an exception to the
                       // caller.
                       throw new Exception("Unknown enumeration for ProjectValueDefinition.TaskValueDrives in DynamicTaskPropertiesPanelController.PopulateTaskPropertiesLayoutTable();");
                       
                }
                TaskPropertiesTable.Controls.Add(PropertyValueControl, 0, TablePos);
                // Value controls are recorded in display order; DisplayTaskbaseData depends on
                // this order.
                ValueControls.Add (PropertyValueControl);
                TablePos++;
            }

            TaskPropertiesTable.ResumeLayout();
        }

        void RemoveOldControls()
        {
            TaskPropertiesTable.SuspendLayout();
            // The loop walks backwards so that removing a control does not shift the indexes still
            // to be visited.
            for (int count = TaskPropertiesTable.Controls.Count - 1; count >= 0; count--)
            {
                Control ToDispose = TaskPropertiesTable.Controls[count];
                if (ToDispose.GetType().Name == "PictureBox")
                {
                    // Only fill boxes subscribe to Resize. Removing the handler from an image box
                    // that never subscribed does nothing.
                    ToDispose.Resize -= DTControll_Resize;
                }

                ToDispose.Dispose();
                TaskPropertiesTable.Controls.Remove(ToDispose);    
            }
            TaskPropertiesTable.ResumeLayout();
            // Clearing the list restarts positional matching at 0 for the next layout.
            ValueControls.Clear();
        }

        Label AddPropertyValueControlForLabel()
        {
            Label PropertyContentLabel = new Label();
            PropertyContentLabel.AutoEllipsis = true;
            PropertyContentLabel.AutoSize = true;
            PropertyContentLabel.TextAlign = ContentAlignment.MiddleLeft;
            PropertyContentLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            return PropertyContentLabel;
        }

        PictureBox AddPropertyValueControlForImage()
        {
            PictureBox PropertyImageBox = new PictureBox();
            PropertyImageBox.Height = 20;
            PropertyImageBox.Width = 145;
            PropertyImageBox.BackColor = SystemColors.Control;
            PropertyImageBox.BackgroundImageLayout = ImageLayout.Zoom;
            return PropertyImageBox;
        }

        PictureBox AddPropertyValueControlForFill(int DataItemNo)
        {
            PictureBox PropertyImageBox = new PictureBox();            
            // The box is anchored Left only, so the cell does not stretch it. Its Tag holds the
            // definition index, and Resize redraws it because its bitmap is sized to the client
            // area.
            PropertyImageBox.Anchor = AnchorStyles.Left;
            PropertyImageBox.Height = 20;
            PropertyImageBox.Width = 145;
            PropertyImageBox.BackColor = SystemColors.Control;
            PropertyImageBox.Tag = DataItemNo;
            PropertyImageBox.BackgroundImageLayout = ImageLayout.Zoom;
            PropertyImageBox.Resize += DTControll_Resize;
            return PropertyImageBox;
        }



        /// <summary>
        /// A display name the designer changed is used as it is. Otherwise some monikers get
        /// Paramater appended: Simple "Cost" with Paramater "Labour" gives "Cost Labour". NetCost
        /// and NetIncome use localised text instead, and other monikers fall back to
        /// UserDisplayName.
        /// </summary>
        string SmartName(ProjectValueDefinition PVD)
        {
            if (PVD.UserDisplayName != PVD.SimpleDisplayName) return PVD.UserDisplayName;

            //In the event that the project designer did not choose a dispaly name we add the parameter and/or symbol used in the DB query
            switch (PVD.Moniker)
            {
                case ProjectValueDefinition.TaskValueName.Code:
                    return PVD.SimpleDisplayName + " " + PVD.Paramater;

                case ProjectValueDefinition.TaskValueName.Cost:
                    return PVD.SimpleDisplayName + " " + PVD.Paramater;

                case ProjectValueDefinition.TaskValueName.Income:
                    return PVD.SimpleDisplayName + " " + PVD.Paramater;

                case ProjectValueDefinition.TaskValueName.NetCost:
                    return Langs.GT("TaskValueName_NetCost") + " " + PVD.Paramater;

                case ProjectValueDefinition.TaskValueName.NetIncome:
                    return Langs.GT("TaskValueName_NetIncome") + " " + PVD.Paramater;
            }
            return PVD.UserDisplayName;
        }

        internal void ResizeControls(Size Dimensions)
        {
             // Controls are made 12 pixels narrower than the given size, so a width of 200 gives
             // 188. Every control's minimum height becomes the full given height.
             Size C = new Size(Dimensions.Width-12, Dimensions.Height);
             TaskPropertiesTable.SuspendLayout();
             foreach (Control TaskPropControl in TaskPropertiesTable.Controls)
             {
                 TaskPropControl.MinimumSize = C;
                 TaskPropControl.Width = C.Width;
             }

             // Changing the width of a fill box raises Resize, which redraws its swatch at the new
             // size.
             foreach (Control ValueCtrl in ValueControls)
             {
                 ValueCtrl.MinimumSize = C;
                 ValueCtrl.Width = C.Width;
             }
             TaskPropertiesTable.ResumeLayout();
        }

        void DTControll_Resize(object sender, EventArgs e)
        {
            Control C = sender as Control;
            if (C == null) return;

            // Only fill boxes are subscribed, and each one stores its definition index as an int
            // in Tag, so this cast relies on that setup.
            ReDisplayTaskdataForControl((int)C.Tag, C);
        }
    }
}
