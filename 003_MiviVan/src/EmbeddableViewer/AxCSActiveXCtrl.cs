/*
 * Declares the COM-visible contract of an embeddable model viewer control, together with the
 * events a host can sink and a Facing enum used for camera-cube placement. A host loads one or
 * more models from files, streams, byte arrays or cloud projects, each keyed by a modelID string.
 * It then addresses products by Guid to show, solidify, colour, texture, select, filter, split,
 * merge, place and measure them, and drives the camera, clipping planes, actions, growth
 * simulation and image or video export. Several multi-step features take no handle after their
 * first call (manual and freehand splitting, the compressor list and video frames, batched product
 * and growth changes). For those, the implementation keeps state between calls, and the calls are
 * meant to be made as a sequence.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows;
using Microsoft.Win32;

using MiviVan;
using MiviVan.IFC4;
using MiviVan.IFC4x3rc2;
using MiviVan.IFC4x3rc3;

using System.Drawing;
using Newtonsoft.Json;



// Create a namespace for our name
namespace EmbeddableViewer
{
	//---------------------------------------------------------------------
	// Define an interface which will the exposed ActiveX control type.
	//---------------------------------------------------------------------
	[Guid("4A9F3966-6709-4ECA-8D07-EFAF1EF6559A"),
	ComVisible(true)]
	public interface AxCSActiveXCtrl
	{
		/// <summary>
		/// The Guid attribute fixes this interface's COM id, and the default dual interface exposes
		/// members by vtable slot in declaration order. Inserting, removing or reordering members
		/// therefore changes the layout that early-bound clients were built against. COM has no
		/// overloading, so later overloads are exported with a numeric suffix, and their order
		/// decides which overload keeps the plain name.
		/// </summary>
		bool Visible { get; set; }

		bool Enabled { get; set; }

		/// <summary>
		/// ForeColor and BackColor are int, while the colour setters further down take uint. Moving
		/// a value between them needs an unchecked cast, and values of 0x80000000 and above read as
		/// negative here.
		/// </summary>
		int ForeColor { get; set; }

		int BackColor { get; set; }
		float FloatProperty { get; set; }

		/// <summary>
		/// The one-argument load takes only a file. The three-argument form also names the modelID
		/// and qbimFile, as LoadAdditionalModel does. Only LoadAdditionalModel reports success
		/// through its return value.
		/// </summary>
		void LoadIfcDocument(string ifcFile);
		void LoadIfcDocument(string ifcFile, string modelID, string qbimFile);
		bool LoadAdditionalModel(string ifcFile, string modelID, string qbimFile);
		/// <summary>
		/// UnloadModel takes the same kind of modelID string that the load calls accept, and so do
		/// ShowModel, the modelID overloads of SaveBIMQ/LoadBIMQ, alignment, measurements, grids
		/// and clipping-cap suppression.
		/// </summary>
		void UnloadModel(string modelID);
		void LoadBIMCloudProject(string modelID, string securityToken);
		void LoadAdditionalBIMCloudProject(string modelID, string securityToken);

		/// <summary>
		/// The BIMQ save and load members read or write a Stream handed in by the caller, but only
		/// the saves return a success flag. LoadBIMQFromBytes takes the same content as a byte
		/// array instead.
		/// </summary>
		bool SaveBIMQ(System.IO.Stream ifcStream);
		bool SaveBIMQ(Stream ifcStream, string modelID);
		void LoadBIMQ(System.IO.Stream ifcStream);
		void LoadBIMQ(System.IO.Stream ifcStream, string modelID);
		void LoadAdditionalBIMQ(System.IO.Stream ifcStream, string modelID);
		void LoadBIMQFromBytes(Byte[] ifcBytes);
		void LoadBIMQFromBytes(Byte[] ifcBytes, string modelID);

		bool SaveAsO2C(string fileName);

		bool SaveAsSTL(string fileName);

		void GetProductVisibility(Guid guid, out bool visible, out bool solid);
		/// <summary>
		/// Show and solidify each come in Guid[], encoded string[] and type-name forms, and the
		/// bool selects both directions, so hiding and showing use one member.
		/// </summary>
		void ShowProducts(Guid[] guids, bool show);
		void ShowProducts(string[] encodedGuids, bool show);
		void ShowProductsOfType(string ifcType, bool show);
		void SolidifyProducts(Guid[] guids, bool solid);
		void SolidifyProducts(string[] encodedGuids, bool solid);
		void SolidifyProductsOfType(string ifcType, bool solid);
		void ShowDebugText(bool show);
		void ShowBackFaces(bool show);

		void ShowModel(string modelID, bool show);

		/// <summary>
		/// EncodeGuids and DecodeGuids convert between Guid values and the string form that the
		/// encodedGuids overloads accept.
		/// </summary>
		Guid[] DecodeGuids(string[] encodedGuids);
		string[] EncodeGuids(Guid[] guids);
		void GetTypeStrings(Guid product, out string ifcType, out string PreferredType);
		Guid[] GetAllProducts();
		Guid[] GetProductsOfType(string[] ifcTypes, bool exact);

		// Filters return products
		// Each function returns an array of product guids matching the
		// filter, formed from all or some of the products passed in.
		Guid[] FilterUnion(Guid[] productGuids, Guid[] moreGuids);
		Guid[] FilterIntersection(Guid[] productGuids, Guid[] moreGuids);
		Guid[] FilterMinus(Guid[] productGuids, Guid[] unwantedGuids);
		Guid[] FilterByExactTypes(Guid[] productGuids, 
								  string[] typeNames, string[] preferredTypeNames);
		Guid[] FilterByContainment(Guid[] productGuids, Guid[] containerGuids);
		Guid[] FilterByDomains(Guid[] productGuids, string[] domainNames);
		Guid[] FilterBySelectedness(Guid[] productGuids, bool selected);
		Guid[] FilterByVisibility(Guid[] productGuids, bool wantHidden, 
								  bool wantTransparent, bool wantSolid);
		Guid[] FilterByProject(Guid[] productGuids, Guid modelGuid, bool want);

		int SelectProducts(Guid[] guids);
		Guid[] GetSelectedProducts();
		int SelectProducts(string[] encodedGuids);
		void SelectProductsOfType(string ifcType);
		void SelectProductsOfType(string[] ifcTypes, bool exact);
		/// <summary>
		/// The callback is given as an owner object plus a method name string, so a misspelt name
		/// compiles and can only show up at run time. AlterSelectionChangedEventHandling takes a
		/// typed EventHandler instead, with add choosing subscribe or remove.
		/// </summary>
		void SetSelectionChangedCallback([In] object callbackOwner, 
			[In] string callbackFnName);
		void AlterSelectionChangedEventHandling(
										System.EventHandler eventHandler, bool add);
		void SetSelectionMode(bool multiSelect);
		
		void SetColourByType(string ifcType, string ifcPredefinedType, uint colour);
		void SetTypeColour(string ifcType, string ifcPredefinedType, 
						   uint colour,
						   bool resetOverrides);
		/// <summary>
		/// Opacity is a byte, so its range is 0 to 255. resetOverrides appears on both the type
		/// colour and type opacity setters.
		/// </summary>
		void SetTypeOpacity(string ifcType, string ifcPredefinedType, 
							byte opacity, bool resetOverrides);
		void SetColourByExample(string encodedGuid, uint colour);
		void SetColourByExample(Guid guid, uint colour);
		void SetOverrideColour(Guid[] guids, uint colour);
		void SetOverrideOpacity(Guid[] guids, byte opacity);
		uint GetOverrideColour(Guid guid);
		/// <summary>
		/// Type colour and override colour come back separately, so a caller can tell a per-type
		/// colour from one set by SetOverrideColour. ClearOverrideColour and
		/// ClearAllOverrideColours remove only the latter kind.
		/// </summary>
		void GetProductColours(Guid guid, out uint typeColour, out uint overrideColour);
		void GetProductOpacities(Guid productID, out byte typeOpacity, out byte overrideOpacity);
		void SetBackgroundColour(uint colour);
		void SetGradientColour(uint colour);
		void ClearOverrideColour(Guid guid);
		void ClearAllOverrideColours();
		void ClearColourByType(string ifcType, string ifcPredefinedType);
		void ClearAllTypeColours();

		// Texture management
		void SetTexture(string ifcType, string ifcPredefinedType, 
						string fileName, 
						float xRepeatMetres, float yRepeatMetres);
		/// <summary>
		/// Texture and normal-map repeats are given in metres along x and y. The ByExample forms
		/// pick the target by an encoded product id rather than a type and predefined type pair.
		/// </summary>
		void SetTextureByExample(string encodedGuid, string fileName, 
								 float xRepeatMetres, float yRepeatMetres);
		void ClearTexture(string ifcType, string ifcPredefinedType);
		void ClearAllTextures();

		// Normal Map management
		void SetNormalMap(string ifcType, string ifcPredefinedType, 
						  string fileName, 
						  float xRepeatMetres, float yRepeatMetres);
		void SetNormalMapByExample(string encodedGuid, string fileName, 
								   float xRepeatMetres, float yRepeatMetres);
		void ClearNormalMap(string ifcType, string ifcPredefinedType);
		void ClearAllNormalMaps();

		// Camera
		void SetPerspective(bool perspective);
		bool GetPerspective();
		/// <summary>
		/// Position has float overloads here and double overloads further down, together with an
		/// avoidCrossSection variant.
		/// </summary>
		void SetCameraPosition(float x, float y, float z);
		void GetCameraPosition(out float x, out float y, out float z);
		void SetCameraAngles(float roll, float pitch, float yaw);
		void GetCameraAngles(out float roll, out float pitch, out float yaw);
		float GetZoom();
		void SetZoom(float scale);
		void RotateCameraToLookAt(string encodedGuid);
		void RotateCameraToLookAt(Guid guid);
		void ZoomInside(string encodedGuid);
		void ZoomInside(Guid guid);
		void ResetCameraPosition();
		void InvertOrbitControls(bool invertX, bool invertY);
		void InvertPerspectiveSlideMouse(bool invertX, bool invertY);
		void InvertPerspectiveSlideKeys(bool invertX, bool invertY);
		void SetRotationSpeed(float speed);
		void SetMouseButtonMode(bool perspective, string button, 
								string mode);

		void EnableMenu(bool enable);
		/// <summary>
		/// Like the selection callback, the menu callback is located by a method name string on the
		/// owner object.
		/// </summary>
		void SetShowMenuCallback(
			[In] object callbackOwner, 
			[In] string callbackFnName);
		void AlterShowMenuEventHandling(object eventOwner, 
										string eventHandler, bool add);

		void ClearModel();
		bool EnoughDirectXComponentsInstalled();
		bool SaveImage(string fileName);
		System.Drawing.Image GetImage();
		/// <summary>
		/// System.Drawing.Image implements IDisposable, so a caller that keeps many captures should
		/// dispose them.
		/// </summary>
		System.Drawing.Image GetImage(int pixelsWide, int pixelsHigh);

		float GetAmbientShadowQuality();
		void SetAmbientShadowQuality(float quality);
		int GetMultiSamplingQuality();
		void SetMultiSamplingQuality(int quality);

		/// <summary>
		/// The refresh rate is a byte, which caps it at 255 frames per second.
		/// </summary>
		void SetRefreshRate(byte framesPerSecond);

		void SetFocusDotSize(float radiusMultiplier);

		void EnableStatsGeneration();

		void GetVolumes(Guid productID, out float grossVolumeM3, out float netVolumeM3);

		// Splitting
		bool ClearSplits();
		/// <summary>
		/// SplitProduct and SplitProductLocal take either whole part counts (int) or fraction
		/// arrays (float[]) for two split directions, given as axis ints or as x/y/z components.
		/// Each returns the Guids of the resulting pieces. GetProductSplits and
		/// GetParentOfSplitProduct map between a piece and its source.
		/// </summary>
		Guid[] GetProductSplits(Guid product);
		Guid GetParentOfSplitProduct(Guid split);
		Guid[] SplitProductLocal(Guid product, 
			double[] cutCoordinates, int split1Axis, int split2Axis);
		Guid[] SplitProduct(Guid product, 
			int split1Parts, int split2Parts, int split1Axis, int split2Axis);
		Guid[] SplitProduct(Guid product, 
			float[] split1Fractions, float[] split2Fractions, 
			int split1Axis, int split2Axis);
		Guid[] SplitProductLocal(Guid product, 
			float[] split1Fractions, float[] split2Fractions);
		Guid[] SplitProductLocal(Guid product, 
			int split1Parts, int split2Parts, int split1Axis, int split2Axis);
		Guid[] SplitProductLocal(Guid product, 
			float[] split1Fractions, float[] split2Fractions, 
			int split1Axis, int split2Axis);
		Guid[] SplitProductLocal(Guid product, 
			int split1Parts, int split2Parts);
		Guid[] SplitProduct(Guid product, 
			float[] split1Fractions, float[] split2Fractions,
			float split1X, float split1Y, float split1Z,
			float split2X, float split2Y, float split2Z);
		Guid[] SplitProductWithProducts(Guid product, Guid[] products, byte cutType);
		bool UndoSplitProduct(Guid subProduct, out Guid unifiedProduct);

		/// <summary>
		/// CanMergeProducts lets a caller test a set before calling MergeSplitProducts, which
		/// reports failure through its bool and hands back the merged id through out.
		/// </summary>
		bool CanMergeProducts(Guid[] products);
		bool MergeSplitProducts(Guid[] subProducts, out Guid mergedProduct);
		Guid[] UnmergeProduct(Guid mergedProduct);

		void ManualSplit(Guid product);
		/// <summary>
		/// The fraction and part setters and ApplyManualSplit take no product. They act on the
		/// product last passed to ManualSplit, and Apply or Cancel ends that sequence.
		/// </summary>
		void SetManualSplitFractions(float[] split1Fractions, 
									 float[] split2Fractions);
		void SetManualSplitParts(int split1Parts, int split2Parts);
		Guid[] ApplyManualSplit();
		void CancelManualSplit();

		// Exporting animation - low level version.
		int CreateCompressorList();
		/// <summary>
		/// CreateCompressorList returns an int, and GetCompressorInfo and UseCompressor take an
		/// index into the list it builds. DeleteCompressorList takes no argument, so the list lives
		/// inside the implementation between these calls. parentWindow is a native window handle.
		/// </summary>
		void ShowCompressorConfigurationDialog(IntPtr parentWindow);
		bool GetCompressorInfo(int index, out string name, 
							   out int flags,
							   out int keyFrameRate, out int PFramesPerKey, 
							   out double quality, out bool hasDialog);
		bool UseCompressor(int index, int keyFrameRate, int PFramesPerKey, double quality);
		void DeleteCompressorList();
		/// <summary>
		/// MarshalAs LPWStr passes the file name to native code as a null-terminated UTF-16
		/// pointer. CueStill does the same.
		/// </summary>
		int BeginVideo([MarshalAs(UnmanagedType.LPWStr)] string filename, 
					   int width, int height, int millisecondsPerFrame);
		/// <summary>
		/// BeginFrame and the other frame calls take no video handle and rely on the video opened
		/// by BeginVideo. The IntPtr that BeginFrame returns is the only value handed back.
		/// </summary>
		IntPtr BeginFrame();
		/// <summary>
		/// AddModelToFrame takes another viewer control and a rectangle, so one frame can combine
		/// the views of several controls.
		/// </summary>
		void AddModelToFrame(EmbeddableViewerControl viewer,
							 int left, int top, int width, int height);
		void DrawControl(IntPtr hdc,  IntPtr hWndControl, int left, int top);
		void CueStill([MarshalAs(UnmanagedType.LPWStr)] string filename);
		void EndFrame();
		void EndVideo();

		// Inspection and camera utilities
		void SetCameraPosition(double x, double y, double z);
		void GetCameraPosition(out double x, out double y, out double z);
		void RotateCameraToLookAt(double x, double y, double z);
		int GetSceneVisibilityFrom(
			double x, double y, double z,
			float roll, float pitch, float yaw,
			bool perspective, float orthoZoom);
		/// <summary>
		/// This overload also returns a suggested camera position and ortho zoom through out
		/// parameters, alongside the int that both overloads return.
		/// </summary>
		int GetSceneVisibilityFrom(
			double x, double y, double z,
			float roll, float pitch, float yaw,
			bool perspective, float orthoZoom,
			out double suggestedX, out double suggestedY, out double suggestedZ,
			out float suggestedOrthoZoom);
		bool SaveImage(string fileName, int pixelsWide, int pixelsHigh);
		float GetQuantity(Guid productID, string name);
		int CountQuantities(Guid productID);
		int GetQuantities(Guid productID, out string[] names, out float[] values,
						  out int[] dimensions, out bool[] inherited);

		void FreehandSplit(Guid[] productGuids);
		void FreehandSetCompletion(bool extend);
		void AlignFreehandSplitWithCamera();
		/// <summary>
		/// unroll defaults to false, which COM clients see as an optional parameter.
		/// </summary>
		void AlignFreehandSplitWithSurface(bool unroll = false);
		Guid[] ApplyInteractiveSplit();
		void CancelInteractiveSplit();

		/// <summary>
		/// Adds an aggregate flag to the earlier GetQuantities overload. CountQuantities gives the
		/// int for a product without fetching the arrays.
		/// </summary>
		int GetQuantities(Guid productID, bool aggregate, out string[] names,
						  out float[] values,
						  out int[] dimensions, out bool[] inherited);
		void EnableQuantityCalculations(bool grossQuantities, bool netQuantities,
										bool boundingBoxQuantities,
										bool largeAggregateQuantities);
		Guid GetParent(Guid productGuid);
		bool AggregateAndNonAggregate(Guid productID);

		void SetMouseButtonMode(bool perspective, string behaviour,
			string button, string modifier);

		// Alignment
		bool SetModelAlignment(string modelID, double x, double y, double z, double angle);
		bool GetModelAlignment(string modelID, out double x, out double y, 
							   out double z, out double angle);
		bool GetProductPlacement(Guid productID, out Guid a, out Guid b, out Guid c);
		void SetProductPlacement(Guid productID, Guid a, Guid b, Guid c);
		bool GetProductScaling(Guid productID, out float x, out float y, out float z);
		void SetProductScaling(Guid productID, float x, float y, float z);
		void SetProductSnap(bool snapToGround);
		void ScaleByComplexity();

		// Alignment is done on a batch-by-batch basis because we usually cannot align until
		// we have all the products inside a model. But it can be tricky knowing in all cases
		// when we can do that! So let the client say when all the changes are 
		// being made at once.
		void BatchProductStateChanges(bool start);

		// Allows us to find out if we have a consistent set of products.
		bool GetAmbiguousProductIDs(out string[] modelIDs,
									out Guid[] ambiguousProductIDs);
		/// <summary>
		/// GetAmbiguousProductIDs returns model ids and product ids as separate arrays.
		/// ReplaceProductID takes one model and one old id, so each ambiguous id is renamed within
		/// a single model.
		/// </summary>
		void ReplaceProductID(string modelID, Guid oldProductID, Guid newProductID);

		// Facilities for manipulating the whole model, e.g. copying or deleting.
		// In some cases, we need to open up the model into constituent products and then resolve
		// any ambiguities, so there's extra code for discovering which products may confuse.
		Guid[] GetProductsExpansion(Guid[] productIDs);
		Guid[] GetProductsCollapse(Guid[] productIDs, bool containers);
		bool DuplicateModel(string originalModelID, string newModelID,
								out Guid[] ambiguousProductIDs);
		/// <summary>
		/// The Duplicate members take the new Guid from the caller. DuplicateModel instead reports
		/// clashing ids through ambiguousProductIDs.
		/// </summary>
		bool DuplicateProduct(Guid originalProductID, Guid newProductID);
		void DeleteProducts(Guid[] productIDs);
		bool DuplicateProductInModel(Guid originalProductID, Guid newProductID, string modelID);
		void AutoPlaceProduct(Guid productID);
		void ClearModels();
		void OffsetProduct(Guid productID, Apex.StackDirection direction, float additionalGapMetres);

		bool ProductFaceOn(Guid productID);

		void EnableSelectionChanges(bool enable);

		/// <summary>
		/// FreehandSplitNonInteractive takes the cut points directly. The interactive path uses
		/// FreehandSplit, the alignment and completion calls, then ApplyInteractiveSplit or
		/// CancelInteractiveSplit, none of which after the first call take the products again.
		/// </summary>
		void FreehandSplitNonInteractive(Guid[] productGuids, Apex.WideVector2[] cutPoints, bool extend);
		void SetCameraPosition(double x, double y, double z, bool avoidCrossSection);
		void GroupForSelection(Guid productID, bool group);
		bool IsProductGrouped(Guid productID);
		Guid GetProductGroup(Guid productID);
		Guid GetModelRootProduct(string modelID);
		Guid[] GetSelectionGroupContents(Guid productID);
		Guid[] GetProductGroups(Guid[] productIDs);
		void AutoPlaceModel(string modelID);
		void DebugCamera();

		void GenerateNoQuantities();
		void GenerateAllQuantities(bool individuate);
		void GenerateRecommendedQuantities();

		void GetPossibleProductTypes(out string[] names);
		/// <summary>
		/// GetPossibleProductTypes supplies the type names accepted here. GenerateNoQuantities,
		/// GenerateAllQuantities and GenerateRecommendedQuantities are whole-model alternatives to
		/// these per-type switches.
		/// </summary>
		bool EnablePerProductTypeQuantities(string productType,
			bool gross, bool net, bool boundingBoxes);
		void GetQuantityTimingNames(out string[] names);
		void GetQuantityTimingsSummary(out Int64[] msecs);
		bool GetQuantityTimings(string productTypeOrNull, out Int64[] msecs);

		bool EnableGeometryForProductType(string productType, bool build);

		void SetOIT(bool set);

		Guid GetRelativeProduct(Guid product);

		void EnableGrowthSimulation(bool enable, float time);
		/// <summary>
		/// The direction is passed with in, as a read-only reference, while the combined direction
		/// overloads below take Apex.Vector3 by value.
		/// </summary>
		void SetProductGrowthDirection(Guid[] guids,
			in Apex.Vector3 direction, bool globalAxes);
		void SetProductGrowthAmount(Guid[] guids, float fractionComplete);
		void SetProductGrowthTiming(Guid[] productIDs,
			float tStart, float tEnd);
		void SetProductGrowthDirectionAndAmount(Guid[] productIDs,
			Apex.Vector3 direction, bool globalAxes, float fractionComplete);
		void SetProductGrowthDirectionAndTiming(Guid[] productIDs,
			Apex.Vector3 direction, bool globalAxes, float tStart, float tEnd);
		/// <summary>
		/// A single bool marks both ends of a batch, as BatchProductStateChanges does for product
		/// state.
		/// </summary>
		void BatchGrowthSimulationChanges(bool start);

		void ActionUseCurrentPosition(Guid siteObjectID, bool bSetStart);
		void CreateAction(Guid siteObjectID, out Guid actionID);

		/// <summary>
		/// The two LoadAction forms give start and end positions either as two Apex.WideMatrix43
		/// values or as six Guids, three for each. The three GetActionDetails overloads read an
		/// action back as doubles, matrices or Guids.
		/// </summary>
		void LoadAction(in Guid actionID,
						Guid siteObjectID, string name,
						Apex.WideMatrix43 startPosSolar, Apex.WideMatrix43 endPosSolar);
		void LoadAction(in Guid actionID,
						Guid siteObjectID, string name,
						Guid asID, Guid bsID, Guid csID, Guid aeID, Guid beID, Guid ceID);

		bool GetActionDetails(Guid actionID, out Guid siteObjectID, out string name,
							  out double xst, out double yst, out double zst,
							  out double xstang, out double ystang, out double zstang,
							  out double xen, out double yen, out double zen,
							  out double xenang, out double yenang, out double zenang);
		bool GetActionDetails(Guid actionID, out Guid siteObjectID, out string name,
							  out Apex.WideMatrix43 stPos, out Apex.WideMatrix43 endPos);
		bool GetActionDetails(Guid actionID, out Guid siteObjectID, out string name,
							  out Guid asID, out Guid bsID, out Guid csID,
							  out Guid aeID, out Guid beID, out Guid ceID);

		void GetAppliedActions(out Guid[] actionIDs, out Guid[] productIDs,
							   out string[] names);
		void GetAppliedActionsForObject(in Guid productID, out Guid[] actionIDs,
				out string[] names);

		void PreviewAction(Guid actionID);
		void PreviewActionMultiSync(Guid[] actionIDs);
		void RenameAction(Guid actionID, string name);
		void GoToStartAction(Guid actionID, bool bToStart);

		void MoveProduct(Guid[] productIDs, float fractionComplete, 
						 Guid actionID);

		void ShowMeasurementButtons(bool showAddButtons, bool showClearButton);
		bool SaveModelMeasurementsToStream(Stream stream, string modelID);
		bool LoadModelMeasurementsFromStream(Stream stream, string modelID);
		/// <summary>
		/// Returns an int along with several out arrays for the given model's measurements.
		/// </summary>
		int GetModelMeasurements(string modelID, out Guid[] id, out string[] label,
								 out double[] distance, out byte[] dimensions);
		void DeleteMeasurement(Guid id);
		void SetMeasurementLabel(Guid id, string label);
		void ClearAllMeasurements();
		void RemoveModelSeparations();

		void ShowClippingPlaneButtons(bool show);
		void EnableClippingPlanes(bool planeEditingUI, bool colourClippedProductEdges);
		void SetCartoonMode(bool showShapeDiscontinuities, bool showProductDiscontinuities);
		void ZoomToMeasurement(Guid id, bool preferOriginalAngle);
		void ShowMeasurements(Guid[] ids, bool show);
		int GetGrids(string modelID, out Guid[] gridGuids, out string[] names);
		void ShowGrid(Guid gridGuid, bool show);
		int GetAlignments(string modelID, out Guid[] alignmentGuids);
		void ShowAbstractProduct(Guid guid, bool show);
		void SetTranslator(EmbeddableViewerControl.Translator translator);
		void SetStackRetrieverFn(EmbeddableViewerControl.StackRetrieverFn fn);
		bool CreateClippingPlaneFromClick(EmbeddableViewerControl.PlaneType style);
		/// <summary>
		/// a, b, c and d are the same four coefficients that SetClippingPlaneEquation and
		/// GetClippingPlaneInfo use. The colour is a UInt32, like the other colours.
		/// </summary>
		bool DefineClippingPlane(Guid id, double a, double b, double c, double d,
			UInt32 colour, bool visibleManipulator);
		void DeleteClippingPlanes(Guid[] ids);
		void DeleteClippingPlane(Guid id);
		bool ActivateClippingPlane(Guid id, bool activate);
		bool SetClippingPlaneEquation(Guid id, double a, double b, double c, double d);
		int GetClippingPlanes(out Guid[] planeIDs, bool activeOnly);
		bool GetClippingPlaneInfo(Guid id, out double a, out double b, out double c, out double d,
			out UInt32 colour, out bool visibleManipulator, out bool active, out bool hasCap);
		void SetClippingPlaneInfo(Guid id, UInt32 colour, bool visibleManipulator);
		void GenerateClippingPlaneCap(Guid id);
		void InvertClippingPlane(Guid id);
		void SuppressClippingPlaneCapForModel(string modelID);

		void EnableCSG(bool enable);

		void GetCameraCubePlacement(
			Facing face, out double x, out double yUpwards, out double z, 
			out float roll, out float pitch, out float yaw, out float orthoZoom);

		void SetHighlightColour(UInt32 colour);
		void StartMeasurement(bool constrainToHorizontal, bool constrainToVertical);
		void SetMeasurementDimension(int dimension);

		void SetMouseWheelMode(bool perspective, string behaviour);
		void UseModelColours(bool use);

		void CancelCursorMode();
		Apex.CursorMode GetCurrentCursorMode();

		bool StartSlantingClippingPlane(Guid id);
		bool StartTurningClippingPlane(Guid id);
		bool StartPullingClippingPlane(Guid id);
		void RemoveClippingPlaneCap(Guid id);

		bool LoadSky(string directory);

		void SetPatternMode(PatternMode mode);
		void SetPatternScale(PatternMode mode, float scale);
		float GetPatternScale(PatternMode mode);

		void SetProductTypePattern(string ifcType, string ifcPredefinedType,
			int iPattern, bool resetOverrides, bool apply);
		int GetProductTypePattern(string ifcType, string ifcPredefinedType);

		void SetProductPattern(Guid[] products, int iPattern, bool apply);
		int GetProductPattern(Guid product);

		void SetProductTypeColour(string ifcType, string ifcPredefinedType,
			uint colour, bool resetOverrides, Apex.ColourUse purpose, bool apply);
		uint GetProductTypeColour(string ifcType, string ifcPredefinedType, Apex.ColourUse purpose);
		void SetProductColour(Guid[] products, uint colour, Apex.ColourUse purpose, bool apply);
		uint GetProductColour(Guid product, Apex.ColourUse purpose);

		/// <summary>
		/// cloudModelID defaults to null, which COM clients see as an optional parameter.
		/// </summary>
		void GetProductsInfo(out Apex.ProductInfo[] productInfos, string cloudModelID = null);

		// This version of the save function merely saves the model visible in the viewer. 
		// The user may have chosen to align it before exporting.
		bool SaveAsGLB(string fileName, string modelID);

		void QuitUnity();

		// The most likely option is that the caller can save the first time a project
		// is loaded.
		// If changes are made then the caller may want to save again. But since they
		// are no longer available, it will be necessary for the client to say that
		// the model is now unlocked.
		// Cloud projects will have a GUID generated for them the first time they
		// are opened, and that ID will be used for save and load operations after
		// that. Note that the ID might not be returned as a result of the LoadBIMCloud
		// function because that call might have been there because the project doesn't
		// exist on the cloud.
		bool SaveSplitsForModel(Guid cloudProjectID);
		/// <summary>
		/// Besides the bool result, resaveRecommended reports through out whether the loaded splits
		/// should be written again with SaveSplitsForModel.
		/// </summary>
		bool LoadSplitsForModel(Guid cloudProjectID, out bool resaveRecommended);
		void SaveSplitsToStream(Stream stream, Guid cloudProjectID);
		bool LoadSplitsFromStream(Stream stream, Guid cloudProjectID);

		bool IsUnityViewer();
		void PauseRedraws(bool pause);
		void Hibernate(bool hibernate);

		float GetArea(Guid productID);
		void GetProductVolumesAndAreas(Guid[] productIDs,
			out float[] netVolumesM3, out float[] netAreasM2);
		void SetGeoPosition(double latitudeNorth, double longitudeEast,
			double elevationMetres, double extraAzimuthDegreesClockwise);
		void SetSimulationTime(DateTime localDateTime);
		void ShowShadows(bool show);

		void GetModelUnits(string modelID,
			out double lengthUnitInMetres, out double areaUnitInM2, out double volumeUnitInM3);
	}

	/// <summary>
	/// Values are implicit, from Front = 0 to Right = 5. Reordering the members changes the numbers
	/// that COM clients pass to GetCameraCubePlacement.
	/// </summary>
	public enum Facing
	{
		Front,
		Back,
		Top,
		Bottom,
		Left,
		Right
	}

	//---------------------------------------------------------------------
	// Define an interface with help of which we'll tell .NET how the COM 
	// object that implements this interface should react to window events 
	// exposed by OCX control type.
	// General rules:
	//     * When defining methods that will handle window events use variant 
	//       (in Managed - object) type for parameters.
	//     * Default in In&Out parameter passing attributes [In ] so in many 
	//       cases thay can be omitted
	//---------------------------------------------------------------------
	[Guid("ACCD67E8-EEF7-442B-BCD4-2079D76A2030"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface AxCSActiveXCtrlEvents
	{
		/// <summary>
		/// DispIds identify the events to late-bound sinks, so renumbering them silently detaches
		/// handlers that were bound by number.
		/// </summary>
		[DispId(1)]
		void  Click();
		
		/// <summary>
		/// Cancel is passed by ref, so whatever a handler writes into it is seen by the code
		/// raising the event.
		/// </summary>
		[DispId(2)]
		void FloatPropertyChanging(float NewValue, ref bool Cancel);
	}
} // namespace EmbeddableViewer
