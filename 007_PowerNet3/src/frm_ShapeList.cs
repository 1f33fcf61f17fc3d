/*
 * Lets the user choose which shape library a view uses, browse the shapes in each library with a
 * scaled preview, and reorder those shapes. ShowForView must supply a shape manager and the
 * current view before the dialog is shown, since loading the library list dereferences the
 * manager. Choosing a library in the combo box fetches that library object and its shape list,
 * fills the list box and repaints the preview. The up and down buttons swap the selected shape
 * with its neighbour in the shape list, the library and the list box together. OK makes the chosen
 * library the manager's selected one and tells the render engine that the shape collection
 * changed.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using static PowerNet3.Managers;

namespace PowerNet3
{
	/// <summary>
	/// Picker for Mimic Shape library member
	/// </summary>
	public class Frm_ShapeList : System.Windows.Forms.Form
	{

		// Private state variables
		private System.Windows.Forms.Label lbl_ShapeManager_intro;
		/// <summary>
		/// DropDownList style, so its Text is one of the library names or empty, and that text is
		/// the key for every library and shape lookup.
		/// </summary>
		private System.Windows.Forms.ComboBox cbo_libraryNames;
		private System.Windows.Forms.ListBox lsb_Available_Shapes;
		private System.Windows.Forms.PictureBox     pb_preview;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.ImageList imgLstButtons;
		private System.Windows.Forms.Button btn_up;
		private System.Windows.Forms.Button btn_Down;
		private System.Windows.Forms.Label lbl_AvailablShapes;
		private System.Windows.Forms.Label lbl_preview;

		/// <summary>
		/// Set by ShowForView and used by every lookup afterwards, so it must not be null once the
		/// form loads.
		/// </summary>
		private PNShapeManager _shapeManagerRef = null;		//Reference to shape manager object
		private PowerNetViewDefinition	_CurrentViewRef = null;	//Ref current view, which must be referenced for changes!
	
		/// <summary>
		/// Updated only by the combo box handler from the combo's text.
		/// </summary>
		private string _NodeShapeLibraryName = "";							//name of current library that user has selected
		private DisplayNodeLibrary  _ActiveLibrary = null;		//The current library object
		/// <summary>
		/// Shape list of the selected library, edited directly by the up and down handlers.
		/// </summary>
		private List<NetShape>      _ActiveShapes  = null;			//List of shapes in current object

		// Standard Members
		/// <summary>
		/// Designer container
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	//==============================================================================================
	// Constructor & Destructor and their support
	//==============================================================================================
		/// <summary>
		/// Constructor
		/// </summary>
		public Frm_ShapeList()
		{
			InitializeComponent();
		}
	/// <summary>
	/// Prepare the form on load
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
		private void Frm_ShapeList_Load(object sender, System.EventArgs e)
		{
			// Fonts are scaled before the layout is computed, then the library list is built again
			// and the list handler is called to set the arrow buttons and the preview.
			ViewManager.ScaleFontAndImages(this);
			FormResizeControls_unpoulated();
			PopulateLibraryList();
			lsb_Available_Shapes_SelectedIndexChanged(null,null);
		}

		/// <summary>
		/// Values are passed as error numbers to Logging; the last two take 3 and 4 by counting on
		/// from 2.
		/// </summary>
		private enum LocalErrors :int
		{
			NULL_REFERENCE_SHAPEMANAGER = 1,
			NULL_REFERENCE_CURRENT_VIEW = 2,
			SHAPE_LIBRARY_NOT_LOADED,
			NO_DEFAULT_LIBRARY,
		}
	//==============================================================================================
	// Interface methods
	//==============================================================================================

		/// <summary>
		/// Load the form for testing only
		/// </summary>
		/// <param name="ShpMan">Ref shape manager</param>
		/// <param name="CurView">Current displayed view</param>
		private void ShowForTest(PNShapeManager ShpMan, PowerNetViewDefinition CurView)
		{
			// Stores both references without null checks and without filling or showing the form.
			_shapeManagerRef = ShpMan;
			_CurrentViewRef  = CurView;
		} // End of ShowForTest


		/// <summary>
		/// Load the library member picker form
		/// </summary>
		/// <param name="ShpMan">Ref shape manager</param>
		/// <param name="CurView">Current displayed view</param>
		internal DialogResult ShowForView(PNShapeManager ShpMan, PowerNetViewDefinition CurView)
		{
		  // Each null argument is logged and returns Abort without showing the dialog; the manager
		  // is stored before the view is checked, so a null view still leaves the manager
		  // reference set.
		  if (ShpMan == null)
		  {
			Logging.Msg(Logging.MessageType.ERROR,"Shape manager reference in frm_shapeList is null", "frm_shapeList.SetDependencies",(int) LocalErrors.NULL_REFERENCE_SHAPEMANAGER);
			return DialogResult.Abort;
		  }
		  _shapeManagerRef  = ShpMan;
		  if (CurView == null)
		  {
		    Logging.Msg(Logging.MessageType.ERROR,"Shape current view reference in frm_shapeList is null", "frm_shapeList.SetDependencies",(int) LocalErrors.NULL_REFERENCE_CURRENT_VIEW);
			return DialogResult.Abort;
		  }
		  _CurrentViewRef   = CurView;
		  // Filled before ShowDialog so the combo already holds the libraries when Load runs.
		  PopulateLibraryList();
		  return this.ShowDialog();
		} // End of ShowForView

		/// <summary>
		/// Load the list of shape library in cbo Current library
		/// </summary>
		private void PopulateLibraryList()
		{
			cbo_libraryNames.Items.Clear();

			List<string>  names = _shapeManagerRef.GetListNames();
			// ShapeIndex tracks the position of each name added; SelItem keeps the position of a
			// name equal to the view's library name, and if several names match, the last one
			// wins.
			short ShapeIndex = -1;
			short SelItem    = -1;
			if (names == null)
				Logging.Msg(Logging.MessageType.ERROR,"Shape library not loaded", "PopulateLibraryList", (int) LocalErrors.SHAPE_LIBRARY_NOT_LOADED);
			else
			{
				foreach (string name in names)
				{  // Setup drop down of names on combo box, and capture and select current view's name
					cbo_libraryNames.Items.Add(name);
					ShapeIndex ++;
					if (_CurrentViewRef != null)
					  if (name == _CurrentViewRef.NodeShapeLibraryName)
						SelItem = ShapeIndex;
				}
				// Falls back to the first library when none matches the view, and logs an error
				// only when the manager returned an empty list.
				if (SelItem > -1)
				{
					// After Clear the index is -1, so setting an index here raises
					// cbo_libraryNames_SelectedIndexChanged, which loads the shapes of that
					// library.
					cbo_libraryNames.SelectedIndex = SelItem;
				}
				else if (cbo_libraryNames.Items.Count > 0)
				   cbo_libraryNames.SelectedIndex = 0;
				else
				{
				  cbo_libraryNames.SelectedIndex = -1;
				  Logging.Msg(Logging.MessageType.ERROR,"Shape manager can find no default library", "frm_shapeList.PopulateLibraryList", (int) LocalErrors.NO_DEFAULT_LIBRARY);
				}
			}
		} // End of PopulateLibraryList


		/// <summary>
		/// Called when user selects a different library. Change contents of list view
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbo_libraryNames_SelectedIndexChanged(object sender, System.EventArgs e)
		{ //CBO_libraryNames
			_NodeShapeLibraryName = cbo_libraryNames.Text;

			// Both the library object and its shape list are fetched by the same name, so the list
			// box and the up and down moves work on the same library.
			_ActiveLibrary = _shapeManagerRef.GetLibraryByName(_NodeShapeLibraryName);
			_ActiveShapes  = _shapeManagerRef.GetShapesByLibraryName(_NodeShapeLibraryName);
			populateLibraryMemberList();
			lsb_Available_Shapes_SelectedIndexChanged(null,null);
		}


		/// <summary>
		/// Populate list box with list of members of current library (_ActiveShapes)
		/// </summary>
		private void populateLibraryMemberList()
		{
			// A null shape list returns before the list box is cleared, so the shapes of the
			// previous library stay listed.
			if (_ActiveShapes == null) return;
			lsb_Available_Shapes.Items.Clear();
			foreach( NetShape _shape in _ActiveShapes)
			  lsb_Available_Shapes.Items.Add(_shape);
		}

		/// <summary>
		/// Log message helper for this module end classes. Maps Might/Error to online display warning/error
		/// </summary>
		/// <param name="MT"></param>
		/// <param name="Message"></param>
		/// <param name="ProcName"></param>
		/// <param name="ErrNo"></param>
		private void Ilog(Logging.MessageType MT, string Message, string ProcName, int ErrNo=0)
		{
			// A non-zero error number uses the Logging overload that takes a number; otherwise an
			// empty detail string and the procedure name are passed.
			if (ErrNo != 0)
				Logging.Msg(MT,Message,ProcName,ErrNo);
			else 
				Logging.Msg(MT,Message, string.Empty,ProcName);
		}


		/// <summary>
		/// Refresh the preview picture box so the selected shape is redrawn
		/// </summary>
		private void PreviewShape()
		{
			// Refresh invalidates and repaints at once, which runs pb_preview_Paint with the
			// current selection.
			pb_preview.Refresh();
			
		} // End of PreviewShape

		/// <summary>
		/// Paint the PB_Preview event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pb_preview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			
			if (pb_preview == null) return;
			// The shape is looked up by the combo text and the list box text; when the lookup
			// finds nothing, the box is just filled with the background colour.
			NetShape shape = _shapeManagerRef.GetShapeByName(cbo_libraryNames.Text,lsb_Available_Shapes.Text);
			if (shape == null)
			{
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.ControlLight,pb_preview.ClientRectangle);
				return;
			}
			Size  ShapeSize = new Size(shape.ShapeWidth,shape.ShapeHeight);

			float Scale    = CalculateOptimalDisplayScale(pb_preview.Size,ShapeSize);
			Point StartPnt = CentreShapeInWindow(pb_preview.Size, ShapeSize, Scale);
			shape.Draw(e.Graphics,StartPnt,new TaskBaseData(),SystemFonts.CaptionFont,Scale);
		}

		/// <summary>
		/// Get scale for newly shape selected
		/// </summary>
		/// <param name="WindowSize">Size of image in window</param>
		/// <param name="ShapeSize">Size of shape</param>
		private float CalculateOptimalDisplayScale(Size WindowSize, Size ShapeSize)
		{
			// IconsizeValue/16 is integer division before the float conversion, so 24 gives 1 and
			// 32 gives 2.
			float IconSizeRatio = ViewManager.IconsizeValue/16;
			// Both ratios are capped at IconSizeRatio and the smaller is returned so the shape
			// fits both ways: a 50x40 shape in a 200x100 box with ratio 1 gives 4 and 2.5, both
			// capped to 1; a 400x100 shape gives 0.5 and 1, so 0.5.
			float hRatio =  (WindowSize.Width) / (float)ShapeSize.Width;
			float vRatio =  (WindowSize.Height) / (float)ShapeSize.Height;

			// Make the display is never done at more that FrmshapeSize
			if (hRatio >= IconSizeRatio) hRatio = IconSizeRatio;
			if (vRatio >= IconSizeRatio) vRatio = IconSizeRatio;
			
			if (hRatio < vRatio)
				return hRatio;
			else
				return vRatio;
		}

		/// <summary>
		/// Get Point to start drawing control so it's centrered in frame
		/// </summary>
		/// <param name="WindowSize">Size of image in window</param>
		/// <param name="ShapeSize">Size of shape</param>
		/// <param name="Scale">Scale at which to draw the control</param>
		private Point CentreShapeInWindow(Size WindowSize, Size ShapeSize, float Scale)
		{
			Point ShapeOffset = new Point();
			// The shape size is scaled first so the offsets centre the drawn size: a shape scaled
			// to 100x20 in a 200x100 box starts at (50,40); a shape larger than the box gives
			// negative offsets.
			ShapeSize.Height = (int)( ShapeSize.Height * Scale);
			ShapeSize.Width  = (int)( ShapeSize.Width  * Scale);

			ShapeOffset.Y = (WindowSize.Height - ShapeSize.Height)/2;
			ShapeOffset.X = (WindowSize.Width  - ShapeSize.Width) /2;
			return ShapeOffset;
			
		}


		private void lsb_Available_Shapes_SelectedIndexChanged(object sender, System.EventArgs e)
		{ //lsb_Available_Shapes
			PreviewShape();

			// Up is enabled only when the selection is not the first item, and Down only when an
			// item is selected and it is not the last; with 3 items and index 2 selected, Up is on
			// and Down is off.
			if (lsb_Available_Shapes.SelectedIndex > 0)
				btn_up.Enabled = true;
			else
				btn_up.Enabled = false;

			if (lsb_Available_Shapes.SelectedIndex > -1  && lsb_Available_Shapes.SelectedIndex < lsb_Available_Shapes.Items.Count-1)
				btn_Down.Enabled = true;
			else
				btn_Down.Enabled = false;
		}

		private void Frm_ShapeList_ResizeEnd(object sender, System.EventArgs e)
		{ //Frm_ShapeList
			PreviewShape();	
		}

		/// <summary>
		/// Resize controls while still unpopulated - so no need for delayed setups
		/// </summary>
		private void FormResizeControls_unpoulated()
		{
			// Layout is held back until all positions and sizes are set, then applied once.
			this.SuspendLayout();
			//-----Hor column spacing--------------------------------------------------------
				int topMargin = lsb_Available_Shapes.Left;		// Use list box for margin to match right hand list box
				int AvailableWidth = this.ClientRectangle.Width;
				
				btn_Ok.Size = btn_Cancel.Size;
				int shapeWidth = btn_Ok.Width + topMargin + btn_Cancel.Width;
				int upDownShpWidth = topMargin + btn_up.Width + topMargin;
				// Whatever width is left after the margin, two button-pair widths and the arrow
				// column is split 70/30: a 600 pixel width, margin 10, buttons 80 and arrows 30
				// give shapeWidth 170, arrow column 50 and 200 remaining, so columns of 310 and
				// 230.
				float remainingWidth = AvailableWidth  - (topMargin + shapeWidth + shapeWidth + upDownShpWidth);

				
				int shapeColWidth = shapeWidth + (int)(remainingWidth*0.7);
				int previewWidth  = shapeWidth + (int)(remainingWidth*0.3);
		
			//-----Left columns ( bumps row down )---------------------------------------------
				lbl_ShapeManager_intro.Left	= topMargin;
				cbo_libraryNames.Left		= topMargin;
				cbo_libraryNames.Width		= shapeColWidth - topMargin; 
				
				lbl_AvailablShapes.Left     = topMargin;
				lsb_Available_Shapes.Left	= topMargin;
				lsb_Available_Shapes.Width	= shapeColWidth - topMargin; 

				btn_up.Left					= shapeColWidth    + topMargin;				
				btn_Down.Left				= shapeColWidth    + topMargin;				

				lbl_preview.Left			= shapeColWidth    + upDownShpWidth;	
				pb_preview.Left				= shapeColWidth    + upDownShpWidth;	
				pb_preview.Width			= previewWidth;

				// Cancel is right-aligned one margin from the edge and OK sits one margin to its
				// left; their vertical positions are not changed here.
				btn_Cancel.Left				= AvailableWidth - (btn_Cancel.Width +topMargin);
				btn_Ok.Left					= AvailableWidth - (btn_Ok.Width + topMargin + btn_Cancel.Width +topMargin);
				int AvailableHeight			= this.ClientRectangle.Height;
			
			
			// Rows stack down from the intro label: combo box, one margin, the two labels, then
			// the list box and preview side by side.
			int ShapeListTop = lbl_ShapeManager_intro.Bottom;
			cbo_libraryNames.Top	 = ShapeListTop;
			ShapeListTop			+= cbo_libraryNames.Height + topMargin;

			lbl_AvailablShapes.Top   = ShapeListTop;
			lbl_preview.Top			 = ShapeListTop;
			ShapeListTop			+= lbl_AvailablShapes.Height;

			lsb_Available_Shapes.Top = ShapeListTop;
			pb_preview.Top			 = ShapeListTop;

			// The list box reaches to one margin above the bottom, while the preview also leaves
			// room for the button height.
			lsb_Available_Shapes.Height					= AvailableHeight - ShapeListTop - topMargin;
			pb_preview.Height							= AvailableHeight - ShapeListTop - topMargin - btn_Cancel.Height;

			this.ResumeLayout();
		} // End of FormResizeControls_unpoulated


		private void btn_up_Click(object sender, System.EventArgs e)
		{ //btn_up
			if (lsb_Available_Shapes == null) return;
			// The button is enabled only when SelectedIndex is above 0, so SelectedItem-1 is a
			// valid index.
			short SelectedItem = (short)lsb_Available_Shapes.SelectedIndex;
			NetShape tempShape = _ActiveShapes[SelectedItem-1];
			_ActiveShapes[SelectedItem-1] = _ActiveShapes[SelectedItem];
			_ActiveShapes[SelectedItem]   =tempShape;
			// The shape list, the library and the list box are each swapped, and all three must
			// move the same way to keep their orders equal.
			_ActiveLibrary.MoveUP(SelectedItem);
			
			tempShape = lsb_Available_Shapes.Items[SelectedItem-1] as NetShape;
			lsb_Available_Shapes.Items[SelectedItem-1] = lsb_Available_Shapes.Items[SelectedItem];
			lsb_Available_Shapes.Items[SelectedItem]=tempShape;
			// Moving the selection with the item raises the list handler, which sets the buttons
			// again and repaints the preview.
			lsb_Available_Shapes.SelectedIndex = SelectedItem-1;
			lsb_Available_Shapes.Focus();
		}

		private void btn_Down_Click(object sender, System.EventArgs e)
		{ //btn_Down
			if (lsb_Available_Shapes == null) return;
			// The button is enabled only when the selection is not the last item, so
			// SelectedItem+1 is a valid index.
			short SelectedItem = (short)lsb_Available_Shapes.SelectedIndex;
			NetShape tempShape = _ActiveShapes[SelectedItem+1];
			_ActiveShapes[SelectedItem+1] = _ActiveShapes[SelectedItem];
			_ActiveShapes[SelectedItem]   =tempShape;
			// Same three swaps as btn_up_Click, in the other direction.
			_ActiveLibrary.MoveDown(SelectedItem);

			tempShape = lsb_Available_Shapes.Items[SelectedItem+1] as NetShape;
			lsb_Available_Shapes.Items[SelectedItem+1] = lsb_Available_Shapes.Items[SelectedItem];
			lsb_Available_Shapes.Items[SelectedItem]=tempShape;
			lsb_Available_Shapes.SelectedIndex = SelectedItem+1;
			lsb_Available_Shapes.Focus();
		}

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{ //btn_Ok
			// Moves made with the arrow buttons were already applied to the library as they
			// happened; OK only records the chosen library and notifies the renderer.
			_shapeManagerRef.SetSelectedShapeLibraryByName(cbo_libraryNames.Text);
			Managers.RenderEngine.ShapeCollectionChanged();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// Only sets the result and closes; reorderings made with the arrow buttons are not
			// reverted.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void Frm_ShapeList_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Opens the localised help address and marks the request handled so it is not passed
			// on.
			Process.Start(Langs.GT("HelpURL_ShapeManager"));
			hlpevent.Handled = true;
		}

		private void Frm_ShapeList_Resize(object sender, System.EventArgs e)
		{
			// The layout is computed again on every size change, not only when resizing ends.
			FormResizeControls_unpoulated();
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_ShapeList));
			this.lbl_ShapeManager_intro = new System.Windows.Forms.Label();
			this.cbo_libraryNames = new System.Windows.Forms.ComboBox();
			this.imgLstButtons = new System.Windows.Forms.ImageList(this.components);
			this.lsb_Available_Shapes = new System.Windows.Forms.ListBox();
			this.pb_preview = new System.Windows.Forms.PictureBox();
			this.btn_Ok = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_up = new System.Windows.Forms.Button();
			this.btn_Down = new System.Windows.Forms.Button();
			this.lbl_AvailablShapes = new System.Windows.Forms.Label();
			this.lbl_preview = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pb_preview)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_ShapeManager_intro
			// 
			resources.ApplyResources(this.lbl_ShapeManager_intro, "lbl_ShapeManager_intro");
			this.lbl_ShapeManager_intro.Name = "lbl_ShapeManager_intro";
			// 
			// cbo_libraryNames
			// 
			this.cbo_libraryNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbo_libraryNames.FormattingEnabled = true;
			resources.ApplyResources(this.cbo_libraryNames, "cbo_libraryNames");
			this.cbo_libraryNames.Name = "cbo_libraryNames";
			this.cbo_libraryNames.SelectedIndexChanged += new System.EventHandler(this.cbo_libraryNames_SelectedIndexChanged);
			// 
			// imgLstButtons
			// 
			this.imgLstButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstButtons.ImageStream")));
			this.imgLstButtons.TransparentColor = System.Drawing.Color.Transparent;
			this.imgLstButtons.Images.SetKeyName(0, "Blue Arrow Left 16 n p.png");
			this.imgLstButtons.Images.SetKeyName(1, "Blue Arrow Left 16 d p8.png");
			this.imgLstButtons.Images.SetKeyName(2, "Blue Arrow Right 16 n p8.png");
			this.imgLstButtons.Images.SetKeyName(3, "Blue Arrow Right 16 d g.gif");
			this.imgLstButtons.Images.SetKeyName(4, "Blue Arrow Down 16 d p.png");
			this.imgLstButtons.Images.SetKeyName(5, "Blue Arrow Down 16 n p.png");
			this.imgLstButtons.Images.SetKeyName(6, "Blue Arrow Up 16 d p.png");
			this.imgLstButtons.Images.SetKeyName(7, "Blue Arrow Up 16 n p.png");
			// 
			// lsb_Available_Shapes
			// 
			this.lsb_Available_Shapes.FormattingEnabled = true;
			resources.ApplyResources(this.lsb_Available_Shapes, "lsb_Available_Shapes");
			this.lsb_Available_Shapes.Name = "lsb_Available_Shapes";
			this.lsb_Available_Shapes.TabStop = false;
			this.lsb_Available_Shapes.SelectedIndexChanged += new System.EventHandler(this.lsb_Available_Shapes_SelectedIndexChanged);
			// 
			// pb_preview
			// 
			resources.ApplyResources(this.pb_preview, "pb_preview");
			this.pb_preview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pb_preview.Name = "pb_preview";
			this.pb_preview.TabStop = false;
			this.pb_preview.Paint += new System.Windows.Forms.PaintEventHandler(this.pb_preview_Paint);
			// 
			// btn_Ok
			// 
			resources.ApplyResources(this.btn_Ok, "btn_Ok");
			this.btn_Ok.Image = UI_Images.Checkmark16;
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Tag = "Checkmark";
			this.btn_Ok.UseVisualStyleBackColor = true;
			this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
			// 
			// btn_Cancel
			// 
			resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Image = UI_Images.Delete16;
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Tag = "Delete";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// btn_up
			// 
			resources.ApplyResources(this.btn_up, "btn_up");
			this.btn_up.Image = UI_Images.ArrowUpBlue16;
			this.btn_up.Name = "btn_up";
			this.btn_up.Tag = "ArrowUpBlue";
			this.btn_up.UseVisualStyleBackColor = true;
			this.btn_up.Click += new System.EventHandler(this.btn_up_Click);
			// 
			// btn_Down
			// 
			resources.ApplyResources(this.btn_Down, "btn_Down");
			this.btn_Down.Image = UI_Images.ArrowDownBlue16;
			this.btn_Down.Name = "btn_Down";
			this.btn_Down.Tag = "ArrowDownBlue";
			this.btn_Down.UseVisualStyleBackColor = true;
			this.btn_Down.Click += new System.EventHandler(this.btn_Down_Click);
			// 
			// lbl_AvailablShapes
			// 
			resources.ApplyResources(this.lbl_AvailablShapes, "lbl_AvailablShapes");
			this.lbl_AvailablShapes.Name = "lbl_AvailablShapes";
			// 
			// lbl_preview
			// 
			resources.ApplyResources(this.lbl_preview, "lbl_preview");
			this.lbl_preview.Name = "lbl_preview";
			// 
			// Frm_ShapeList
			// 
			this.AcceptButton = this.btn_Ok;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Cancel;
			this.Controls.Add(this.lbl_preview);
			this.Controls.Add(this.lbl_AvailablShapes);
			this.Controls.Add(this.btn_up);
			this.Controls.Add(this.btn_Down);
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.pb_preview);
			this.Controls.Add(this.lsb_Available_Shapes);
			this.Controls.Add(this.cbo_libraryNames);
			this.Controls.Add(this.lbl_ShapeManager_intro);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frm_ShapeList";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.Frm_ShapeList_Load);
			this.ResizeEnd += new System.EventHandler(this.Frm_ShapeList_ResizeEnd);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Frm_ShapeList_HelpRequested);
			this.Resize += new System.EventHandler(this.Frm_ShapeList_Resize);
			((System.ComponentModel.ISupportInitialize)(this.pb_preview)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	} // End of Frm_ShapeList
}
