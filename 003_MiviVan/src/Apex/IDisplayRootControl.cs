namespace Apex
{
	/// <summary>
	/// A control that shows loaded documents: the main window, or a view embedded in another program.
	/// Plan.View.LoadIfcDocument hands the loaded document to it.
	/// </summary>
	public interface IDisplayRootControl
	{
		AppRootForm RootForm { get; }

		void SetLoadedDoc(Document doc, string path, string fileName, Plan.View planView, Plan plan);
	}
}
